// Stand-in for MvvmCross (MvvmCross.Core.ViewModels): a command over an asynchronous action.
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }
}
