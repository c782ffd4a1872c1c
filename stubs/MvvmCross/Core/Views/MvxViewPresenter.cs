// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): the presenter base, with handlers for hint types
// (AddPresentationHintHandler) that HandlePresentationChange, and by default ChangePresentation, run.
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace MvvmCross.Core.Views
{
    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        private readonly Dictionary<Type, Func<MvxPresentationHint, bool>> _presentationHintHandlers =
            new Dictionary<Type, Func<MvxPresentationHint, bool>>();

        public abstract void Show(MvxViewModelRequest request);

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            if (!HandlePresentationChange(hint))
            {
                Mvx.Warning("Hint ignored {0}", hint?.GetType().Name);
            }
        }

        public void AddPresentationHintHandler<THint>(Func<THint, bool> action) where THint : MvxPresentationHint
        {
            _presentationHintHandlers[typeof(THint)] = hint => action((THint)hint);
        }

        protected bool HandlePresentationChange(MvxPresentationHint hint)
        {
            Func<MvxPresentationHint, bool> handler;
            return hint != null && _presentationHintHandlers.TryGetValue(hint.GetType(), out handler) && handler(hint);
        }
    }
}
