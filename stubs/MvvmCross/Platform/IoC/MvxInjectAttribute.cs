// Stand-in for MvvmCross 4.x (MvvmCross.Platform.IoC): marks a property that the IoC container fills after
// construction, when the container's options ask for MvxInject property injection.
using System;

namespace MvvmCross.Platform.IoC
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxInjectAttribute : Attribute
    {
    }
}
