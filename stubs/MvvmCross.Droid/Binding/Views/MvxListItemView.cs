// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Views): the view of one list item: its template layout inflated
// with its own binding context, whose data context is the item.
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace MvvmCross.Binding.Droid.Views
{
    public class MvxListItemView : FrameLayout, IMvxBindingContextOwner
    {
        public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, int templateId)
            : base(context)
        {
            TemplateId = templateId;
            BindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
            Content = this.BindingInflate(templateId, this, false);
            AddView(Content);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public int TemplateId { get; private set; }

        public View Content { get; private set; }
    }
}
