// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): ShowViewModel, Close and ChangePresentation, which hand a
// request or a hint to the IMvxViewDispatcher. ShowViewModel turns the parameter object's simple properties
// into the request's string ParameterValues (a string dictionary is taken as it is).
using System;
using System.Collections.Generic;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected IMvxViewDispatcher ViewDispatcher
        {
            get
            {
                IMvxViewDispatcher dispatcher;
                // MvvmCross casts its main-thread dispatcher singleton to IMvxViewDispatcher; this
                // stub resolves IMvxViewDispatcher from the IoC container and gives null when none
                // is registered.
                return Mvx.TryResolve(out dispatcher) ? dispatcher : null;
            }
        }

        protected bool ChangePresentation(MvxPresentationHint hint)
        {
            var dispatcher = ViewDispatcher;
            if (dispatcher == null)
            {
                Mvx.Warning("No view dispatcher: cannot change the presentation with {0}", hint?.GetType().Name);
                return false;
            }

            return dispatcher.ChangePresentation(hint);
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            return ChangePresentation(new MvxClosePresentationHint(viewModel));
        }

        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null,
            MvxRequestedBy requestedBy = null) where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), parameterValuesObject, presentationBundle, requestedBy);
        }

        protected bool ShowViewModel<TViewModel>(IDictionary<string, string> parameterValues, IMvxBundle presentationBundle = null,
            MvxRequestedBy requestedBy = null) where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), parameterValues, presentationBundle, requestedBy);
        }

        protected bool ShowViewModel(Type viewModelType, object parameterValuesObject = null, IMvxBundle presentationBundle = null,
            MvxRequestedBy requestedBy = null)
        {
            var parameterBundle = new MvxBundle(MvxBundleMethods.ToSimplePropertyDictionary(parameterValuesObject));
            var request = new MvxViewModelRequest(viewModelType, parameterBundle, presentationBundle, requestedBy ?? MvxRequestedBy.UserAction);
            var dispatcher = ViewDispatcher;
            if (dispatcher == null)
            {
                Mvx.Warning("No view dispatcher: cannot show {0}", viewModelType.Name);
                return false;
            }

            return dispatcher.ShowViewModel(request);
        }
    }
}
