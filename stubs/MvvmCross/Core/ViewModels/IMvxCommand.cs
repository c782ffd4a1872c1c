// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): a command, with a parameterless Execute.
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
    }
}
