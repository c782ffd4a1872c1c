// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): the activity presenter. Show starts the activity of the request
// (CreateIntentForRequest, through IMvxAndroidViewModelRequestTranslator) from the top activity; a close hint finishes
// the top activity when it shows that view model.
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Droid.Views
{
    public class MvxAndroidViewPresenter : MvxViewPresenter, IMvxAndroidViewPresenter
    {
        public virtual Activity Activity
        {
            get
            {
                IMvxAndroidCurrentTopActivity topActivity;
                return Mvx.TryResolve(out topActivity) ? topActivity.Activity : null;
            }
        }

        public override void Show(MvxViewModelRequest request)
        {
            Show(CreateIntentForRequest(request));
        }

        protected virtual void Show(Intent intent)
        {
            var activity = Activity;
            // With no top activity, this stub starts the activity from the application context as
            // a new task, unlike MvvmCross 4.x, which logs a warning and starts nothing.
            if (activity == null)
            {
                Mvx.Warning("No top activity: starting {0} from the application", intent);
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
                return;
            }

            activity.StartActivity(intent);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            return Mvx.Resolve<IMvxAndroidViewModelRequestTranslator>().GetIntentFor(request);
        }

        public override void ChangePresentation(MvxPresentationHint hint)
        {
            var closeHint = hint as MvxClosePresentationHint;
            if (closeHint != null)
            {
                Close(closeHint.ViewModelToClose);
                return;
            }

            Mvx.Warning("Hint ignored {0}", hint?.GetType().Name);
        }

        public virtual void Close(IMvxViewModel viewModel)
        {
            var activity = Activity;
            var view = activity as IMvxView;
            if (view == null)
            {
                Mvx.Warning("Ignoring close for {0}: the top activity is not a view", viewModel?.GetType().Name);
                return;
            }

            if (view.ViewModel != viewModel)
            {
                Mvx.Warning("Ignoring close for {0}: the top activity {1} shows another view model", viewModel?.GetType().Name, activity.GetType().Name);
                return;
            }

            activity.Finish();
        }
    }
}
