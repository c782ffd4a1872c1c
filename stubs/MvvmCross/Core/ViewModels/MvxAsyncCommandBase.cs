// Stand-in for MvvmCross (MvvmCross.Core.ViewModels): the async command base. While an execution runs, the command
// cannot execute again unless concurrent executions are allowed. Execute starts the task without waiting; an
// exception from it is written to standard error (ExecuteAsync lets the caller see it).
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private int _runningExecutions;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions = false)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => Volatile.Read(ref _runningExecutions) > 0;

        protected abstract bool CanExecuteImpl(object parameter);

        protected abstract Task ExecuteAsyncImpl(object parameter);

        public bool CanExecute(object parameter)
        {
            return (_allowConcurrentExecutions || !IsRunning) && CanExecuteImpl(parameter);
        }

        // As MvvmCross's, an async void method: the UI thread's synchronization context counts it as work under way.
        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync(parameter);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("mvx Error: exception in {0}: {1}", GetType().Name, e.GetBaseException());
            }
        }

        public void Execute()
        {
            Execute(null);
        }

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            Interlocked.Increment(ref _runningExecutions);
            RaiseCanExecuteChanged();
            try
            {
                await ExecuteAsyncImpl(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref _runningExecutions);
                RaiseCanExecuteChanged();
            }
        }
    }
}
