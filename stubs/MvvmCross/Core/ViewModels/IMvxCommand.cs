// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): a command, with parameterless Execute/CanExecute.
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();

        void Execute();

        bool CanExecute();
    }
}
