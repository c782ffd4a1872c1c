// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Target): "Click" of a view to a command. A click executes the
// command if it can execute; the view is enabled exactly while the command can execute (CanExecuteChanged followed).
using System;
using System.Windows.Input;
using Android.Views;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platform.WeakSubscription;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxViewClickBinding : MvxTargetBinding
    {
        private ICommand _command;
        private IDisposable _canExecuteSubscription;

        public MvxViewClickBinding(View view) : base(view)
        {
            view.Click += OnClick;
        }

        protected View View => Target as View;

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            _canExecuteSubscription?.Dispose();
            _canExecuteSubscription = null;
            _command = value as ICommand;
            if (_command != null)
            {
                _canExecuteSubscription = _command.WeakSubscribe(OnCanExecuteChanged);
            }

            RefreshEnabledState();
        }

        private void OnClick(object sender, EventArgs e)
        {
            var command = _command;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            RefreshEnabledState();
        }

        private void RefreshEnabledState()
        {
            var view = View;
            if (view != null)
            {
                view.Enabled = _command != null && _command.CanExecute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            var view = View;
            if (view != null)
            {
                view.Click -= OnClick;
            }

            _canExecuteSubscription?.Dispose();
            _canExecuteSubscription = null;
            base.Dispose(isDisposing);
        }
    }
}
