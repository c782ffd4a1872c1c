// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.ResourceHelpers' attribute reading): the item template layouts
// a list view names in its layout element (local:MvxItemTemplate="@layout/...", local:MvxDropDownItemTemplate).
using Android.Util;
using MvvmCross.Binding.Droid.BindingContext;

namespace MvvmCross.Binding.Droid.Views
{
    internal static class MvxAttributeHelpers
    {
        public static int ReadItemTemplateId(IAttributeSet attrs)
        {
            return ReadLayoutId(attrs, "MvxItemTemplate");
        }

        public static int ReadDropDownItemTemplateId(IAttributeSet attrs)
        {
            return ReadLayoutId(attrs, "MvxDropDownItemTemplate");
        }

        private static int ReadLayoutId(IAttributeSet attrs, string name)
        {
            return attrs == null ? 0 : attrs.GetAttributeResourceValue(MvxAndroidBindingContextHelpers.ResAutoNamespace, name, 0);
        }
    }
}
