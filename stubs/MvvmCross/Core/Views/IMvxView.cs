// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): a view with a view model (activities, fragments).
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.Views
{
    public interface IMvxView : IMvxDataConsumer
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
