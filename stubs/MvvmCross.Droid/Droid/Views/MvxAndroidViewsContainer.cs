// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): the views container of Android. GetIntentFor makes an Intent for
// the activity registered for the request's view model, with the request in its extras ("MvxLaunchData"); Load reads
// that request back when the activity is created and loads the view model through IMvxViewModelLoader (an Intent
// without a request gets the default request of the activity's own view model type).
using System;
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Droid.Views
{
    public class MvxAndroidViewsContainer : MvxViewsContainer, IMvxAndroidViewModelRequestTranslator, IMvxAndroidViewModelLoader
    {
        public const string ExtrasKey = "MvxLaunchData";

        private readonly Context _applicationContext;

        public MvxAndroidViewsContainer(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public virtual Intent GetIntentFor(MvxViewModelRequest request)
        {
            var viewType = GetViewType(request.ViewModelType);
            if (!typeof(Activity).IsAssignableFrom(viewType))
            {
                throw new MvxException("The view {0} of {1} is not an activity", viewType.Name, request.ViewModelType?.Name);
            }

            var intent = new Intent(_applicationContext, viewType);
            intent.PutExtra(ExtrasKey, MvxViewModelRequestSerializer.Serialize(request));
            intent.AddFlags(ActivityFlags.NewTask);
            return intent;
        }

        /// <summary>
        /// A null Intent with a type hint loads that type's default request in this stub, unlike
        /// MvvmCross, which traces an error and returns null.
        /// </summary>
        public virtual IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelTypeHint)
        {
            var text = intent?.GetStringExtra(ExtrasKey);
            MvxViewModelRequest request;
            if (text != null)
            {
                request = MvxViewModelRequestSerializer.Deserialize(text);
            }
            else if (viewModelTypeHint != null)
            {
                request = MvxViewModelRequest.GetDefaultRequest(viewModelTypeHint);
            }
            else
            {
                Mvx.Trace("No view model request in the intent and no view model type to load");
                return null;
            }

            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, savedState);
        }
    }
}
