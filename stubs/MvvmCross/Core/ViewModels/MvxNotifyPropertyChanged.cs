// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): INotifyPropertyChanged with SetProperty and
// RaisePropertyChanged. As in MvvmCross, PropertyChanged is raised through the main-thread dispatcher unless
// ShouldAlwaysRaiseInpcOnUserInterfaceThread(false) is set.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.WeakSubscription;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
    {
        private bool _shouldAlwaysRaiseInpcOnUserInterfaceThread = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread()
        {
            return _shouldAlwaysRaiseInpcOnUserInterfaceThread;
        }

        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value)
        {
            _shouldAlwaysRaiseInpcOnUserInterfaceThread = value;
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(MvxWeakSubscriptionExtensionMethods.PropertyNameOf(property));
        }

        protected void RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }

        protected void RaiseAllPropertiesChanged()
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        public virtual void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            if (_shouldAlwaysRaiseInpcOnUserInterfaceThread)
            {
                InvokeOnMainThread(() => PropertyChanged?.Invoke(this, changedArgs));
            }
            else
            {
                PropertyChanged?.Invoke(this, changedArgs);
            }
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
