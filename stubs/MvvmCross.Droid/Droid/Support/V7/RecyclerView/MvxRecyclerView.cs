// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.RecyclerView): the bindable recycler view: a vertical list over
// an MvxRecyclerAdapter (made with the binding context inflating it), with ItemsSource, ItemTemplateId (also from
// local:MvxItemTemplate) and ItemClick. Setting another Adapter carries over what the new one lacks.
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using RecyclerViewWidget = Android.Support.V7.Widget.RecyclerView;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public class MvxRecyclerView : RecyclerViewWidget
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, new MvxRecyclerAdapter())
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : base(context, attrs, defStyle)
        {
            SetLayoutManager(new LinearLayoutManager(context));
            var itemTemplateId = MvxAttributeHelpers.ReadItemTemplateId(attrs);
            if (adapter != null && itemTemplateId != 0)
            {
                adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(itemTemplateId);
            }

            Adapter = adapter;
        }

        public IMvxRecyclerAdapter Adapter
        {
            get
            {
                return GetAdapter() as IMvxRecyclerAdapter;
            }

            set
            {
                var existing = Adapter;
                if (ReferenceEquals(existing, value))
                {
                    return;
                }

                // This stub keeps whatever the new adapter already has. MvvmCross instead copies
                // the old adapter's values over the new one's and then empties the old adapter's
                // ItemsSource.
                if (existing != null && value != null)
                {
                    value.ItemsSource = value.ItemsSource ?? existing.ItemsSource;
                    value.ItemTemplateSelector = value.ItemTemplateSelector ?? existing.ItemTemplateSelector;
                    value.ItemClick = value.ItemClick ?? existing.ItemClick;
                }

                SetAdapter((RecyclerViewWidget.Adapter)value);
            }
        }

        public IEnumerable ItemsSource
        {
            get { return Adapter?.ItemsSource; }
            set { Adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return (Adapter?.ItemTemplateSelector as MvxDefaultTemplateSelector)?.ItemTemplateId ?? 0; }
            set { Adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(value); }
        }

        /// <summary>
        /// This stub has no ItemLongClick, which MvvmCross's recycler view also forwards to its
        /// adapter.
        /// </summary>
        public ICommand ItemClick
        {
            get { return Adapter?.ItemClick; }
            set { Adapter.ItemClick = value; }
        }
    }
}
