// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): a view model's life as the loader drives it:
// Init from the request's parameters, ReloadState from a saved state, Start.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        MvxRequestedBy RequestedBy { get; set; }

        void Init(IMvxBundle parameters);

        void ReloadState(IMvxBundle state);

        void Start();
    }
}
