// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Binders): finds the view class of a layout element name.
using System;

namespace MvvmCross.Binding.Droid.Binders
{
    public interface IMvxViewTypeResolver
    {
        Type Resolve(string tagName);
    }
}
