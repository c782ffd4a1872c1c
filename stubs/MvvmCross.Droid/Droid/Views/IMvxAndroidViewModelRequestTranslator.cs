// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): makes the Intent that starts the activity of a view model request.
using Android.Content;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewModelRequestTranslator
    {
        Intent GetIntentFor(MvxViewModelRequest request);
    }
}
