// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): binds an event of the target (such as Click)
// to a command: when the event fires, the bound ICommand is executed if it can execute.
using System;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxEventNameTargetBinding : MvxTargetBinding
    {
        private IDisposable _subscription;
        private ICommand _command;

        public MvxEventNameTargetBinding(object target, EventInfo targetEvent) : base(target)
        {
            _subscription = MvxEventSubscription.Subscribe(target, targetEvent, OnEvent);
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        private void OnEvent()
        {
            var command = _command;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            _subscription?.Dispose();
            _subscription = null;
            base.Dispose(isDisposing);
        }
    }
}
