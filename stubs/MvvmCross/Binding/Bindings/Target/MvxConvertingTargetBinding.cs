// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): a target binding that first makes the value fit
// TargetType (MakeSafeValue: null to the type's default, strings parsed, numbers and enums converted, anything to
// string), then calls SetValueImpl. A value that cannot be made to fit is reported and not set.
using System.Globalization;
using MvvmCross.Platform;

namespace MvvmCross.Binding.Bindings.Target
{
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target) : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
            {
                return;
            }

            var safeValue = MakeSafeValue(value);
            if (safeValue == MvxBindingConstant.UnsetValue)
            {
                MvxBindingLog.Error("Cannot set {0} ({1}) on {2}: {3} expected", value, value?.GetType().Name, target.GetType().Name, TargetType.Name);
                return;
            }

            if (ShouldSkipSetValueForViewSpecificReasons(target, safeValue))
            {
                return;
            }

            SetValueImpl(target, safeValue);
        }

        protected virtual bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
        {
            return false;
        }

        protected abstract void SetValueImpl(object target, object value);

        protected virtual object MakeSafeValue(object value)
        {
            object safeValue;
            return MvxValueConversion.TryConvert(value, TargetType, CultureInfo.CurrentCulture, out safeValue)
                ? safeValue
                : MvxBindingConstant.UnsetValue;
        }
    }
}
