// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Core): something that has a data context (binding contexts, views).
namespace MvvmCross.Platform.Core
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}
