// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): binds a public property of the target by
// reflection (the default target binding for a property name).
using System;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo;
        }

        protected PropertyInfo TargetPropertyInfo { get; private set; }

        public override Type TargetType => TargetPropertyInfo.PropertyType;

        protected override void SetValueImpl(object target, object value)
        {
            if (TargetPropertyInfo.SetMethod == null || !TargetPropertyInfo.SetMethod.IsPublic)
            {
                MvxBindingLog.Error("Property {0} of {1} cannot be set", TargetPropertyInfo.Name, target.GetType().Name);
                return;
            }

            TargetPropertyInfo.SetValue(target, value);
        }
    }
}
