// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the view model base. Init calls the view model's public
// methods named Init with the parameters matched by name; ReloadFromBundle calls those named ReloadState the same
// way.
namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        public MvxRequestedBy RequestedBy { get; set; }

        public virtual void Start()
        {
        }

        void IMvxViewModel.Init(IMvxBundle parameters)
        {
            InitFromBundle(parameters);
        }

        void IMvxViewModel.ReloadState(IMvxBundle state)
        {
            ReloadFromBundle(state);
        }

        protected virtual void InitFromBundle(IMvxBundle parameters)
        {
            MvxBundleMethods.CallBundleMethods(this, "Init", parameters);
        }

        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
            MvxBundleMethods.CallBundleMethods(this, "ReloadState", state);
        }
    }
}
