// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): commands over an action; Execute runs it when CanExecute.
// MvxCommand<T> makes the parameter a T (null gives default(T), other values are converted where they can be).
using System;
using System.Globalization;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }

        public void Execute()
        {
            Execute(null);
        }
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(ToParameter(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(ToParameter(parameter));
            }
        }

        public void Execute()
        {
            Execute(null);
        }

        internal static T ToParameter(object parameter)
        {
            if (parameter is T typed)
            {
                return typed;
            }

            object converted;
            // A parameter that cannot be converted gives default(T) here; MvvmCross casts it, or
            // for a value type calls Convert.ChangeType, and throws instead.
            return MvxValueConversion.TryConvert(parameter, typeof(T), CultureInfo.InvariantCulture, out converted) ? (T)converted : default(T);
        }
    }
}
