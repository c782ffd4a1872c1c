// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): INotifyPropertyChanged with SetProperty and
// RaisePropertyChanged. As in MvvmCross (by default), PropertyChanged is raised through the main-thread dispatcher.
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
        public event PropertyChangedEventHandler PropertyChanged;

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
            // Always dispatched here, unlike MvvmCross, where
            // ShouldAlwaysRaiseInpcOnUserInterfaceThread(false) raises it directly on the calling
            // thread.
            InvokeOnMainThread(() => PropertyChanged?.Invoke(this, changedArgs));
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
