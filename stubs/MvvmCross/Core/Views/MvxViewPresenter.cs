// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): the presenter base. By default a presentation hint is ignored
// (with a warning); presenters override ChangePresentation for the hints they handle.
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace MvvmCross.Core.Views
{
    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        public abstract void Show(MvxViewModelRequest request);

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            Mvx.Warning("Hint ignored {0}", hint?.GetType().Name);
        }
    }
}
