// Stand-in for MvvmCross (MvvmCross.Core.ViewModels): async commands over a Func<Task> (or Func<T, Task>).
using System;
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// MvvmCross's async commands also accept a delegate taking a CancellationToken and can be
    /// cancelled; this stub has neither.
    /// </summary>
    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        protected override Task ExecuteAsyncImpl(object parameter)
        {
            return _execute() ?? Task.CompletedTask;
        }
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute(MvxCommand<T>.ToParameter(parameter));
        }

        protected override Task ExecuteAsyncImpl(object parameter)
        {
            return _execute(MvxCommand<T>.ToParameter(parameter)) ?? Task.CompletedTask;
        }
    }
}
