// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings): a live binding; an updateable one follows its data context.
using System;

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxBinding : IDisposable
    {
    }

    public interface IMvxUpdateableBinding : IMvxBinding
    {
        object DataContext { get; set; }
    }
}
