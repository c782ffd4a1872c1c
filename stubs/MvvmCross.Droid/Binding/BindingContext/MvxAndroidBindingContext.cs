// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.BindingContext): the Android binding context. BindingInflate
// inflates a layout with the holder's inflater (else the context's) and adds the bindings written in the layout's
// local:MvxBind attributes to this context, on its data context (source).
using Android.App;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _droidContext;

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            _droidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            return BindingInflate(resourceId, viewGroup, viewGroup != null);
        }

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(_droidContext ?? Application.Context);
            return MvxAndroidBindingContextHelpers.BindingInflate(this, inflater, resourceId, viewGroup, attachToRoot);
        }
    }
}
