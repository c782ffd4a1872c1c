// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): a property binding on a target that has an event
// named <Property>Changed (TextChanged for Text, ...): two-way by default, it reads the property back and sends
// it to the source each time that event fires.
using System;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxWithEventPropertyInfoTargetBinding : MvxPropertyInfoTargetBinding
    {
        private readonly EventInfo _changedEvent;
        private IDisposable _subscription;

        public MvxWithEventPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo, EventInfo changedEvent)
            : base(target, targetPropertyInfo)
        {
            _changedEvent = changedEvent;
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null || _subscription != null || TargetPropertyInfo.GetMethod == null)
            {
                return;
            }

            _subscription = MvxEventSubscription.Subscribe(target, _changedEvent, () => FireValueChanged(TargetPropertyInfo.GetValue(target)));
        }

        protected override void Dispose(bool isDisposing)
        {
            _subscription?.Dispose();
            _subscription = null;
            base.Dispose(isDisposing);
        }
    }
}
