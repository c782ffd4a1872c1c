// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): the view presenter of an Android app.
using MvvmCross.Core.Views;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }
}
