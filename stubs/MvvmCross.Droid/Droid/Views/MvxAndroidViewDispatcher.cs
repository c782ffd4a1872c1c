// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): the view dispatcher of Android: the presenter's Show and
// ChangePresentation run on the UI thread.
using MvvmCross.Core.Views;

namespace MvvmCross.Droid.Views
{
    public class MvxAndroidViewDispatcher : MvxViewDispatcher
    {
        public MvxAndroidViewDispatcher(IMvxAndroidViewPresenter presenter)
            : base(presenter, new MvxAndroidMainThreadDispatcher())
        {
        }
    }
}
