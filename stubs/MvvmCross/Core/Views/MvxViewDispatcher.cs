// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): the view dispatcher. It runs the presenter's Show and
// ChangePresentation through the main-thread dispatcher given to it (inline when none), on the presenter given
// to it or else the IMvxViewPresenter registered in the IoC container.
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.Views
{
    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxViewPresenter _presenter;
        private readonly IMvxMainThreadDispatcher _mainThreadDispatcher;

        public MvxViewDispatcher(IMvxViewPresenter presenter = null, IMvxMainThreadDispatcher mainThreadDispatcher = null)
        {
            _presenter = presenter;
            _mainThreadDispatcher = mainThreadDispatcher ?? new MvxMainThreadDispatcher();
        }

        protected IMvxViewPresenter Presenter => _presenter ?? Mvx.Resolve<IMvxViewPresenter>();

        public virtual bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            return _mainThreadDispatcher.RequestMainThreadAction(action, maskExceptions);
        }

        public virtual bool ShowViewModel(MvxViewModelRequest request)
        {
            return RequestMainThreadAction(() => Presenter.Show(request));
        }

        public virtual bool ChangePresentation(MvxPresentationHint hint)
        {
            return RequestMainThreadAction(() => Presenter.ChangePresentation(hint));
        }
    }
}
