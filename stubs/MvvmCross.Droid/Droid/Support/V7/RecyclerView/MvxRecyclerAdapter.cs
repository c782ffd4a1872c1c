// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.RecyclerView): the recycler adapter of MvxRecyclerView: one
// holder per item of ItemsSource, its view inflated from the template selector's layout with a binding context of
// its own (InflateViewForHolder) and bound to the item (OnBindViewHolder sets the holder's DataContext); ItemClick runs
// with the item. A source that raises CollectionChanged refreshes the items.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using RecyclerViewWidget = Android.Support.V7.Widget.RecyclerView;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        IMvxTemplateSelector ItemTemplateSelector { get; set; }

        ICommand ItemClick { get; set; }
    }

    /// <summary>
    /// This stub has no ItemLongClick, unlike the MvvmCross adapter, which also has a long-click
    /// command that it hands to each holder; here only a tap on an item runs a command.
    /// </summary>
    public class MvxRecyclerAdapter : RecyclerViewWidget.Adapter, IMvxRecyclerAdapter
    {
        private readonly MvxItemsSource _itemsSource;
        private IMvxTemplateSelector _itemTemplateSelector;
        private ICommand _itemClick;

        public MvxRecyclerAdapter() : this(null)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            _itemsSource = new MvxItemsSource(NotifyDataSetChanged);
            BindingContext = bindingContext ?? MvxAndroidBindingContextHelpers.Current();
        }

        protected IMvxAndroidBindingContext BindingContext { get; private set; }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource.Items; }
            set { _itemsSource.Items = value; }
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get
            {
                return _itemTemplateSelector;
            }

            set
            {
                if (!ReferenceEquals(_itemTemplateSelector, value))
                {
                    _itemTemplateSelector = value;
                    NotifyDataSetChanged();
                }
            }
        }

        public ICommand ItemClick
        {
            get
            {
                return _itemClick;
            }

            set
            {
                if (!ReferenceEquals(_itemClick, value))
                {
                    _itemClick = value;
                    NotifyDataSetChanged();
                }
            }
        }

        public override int ItemCount => _itemsSource.Count;

        public object GetItem(int position) => _itemsSource.ItemAt(position);

        public override int GetItemViewType(int position)
        {
            return _itemTemplateSelector?.GetItemViewType(GetItem(position)) ?? 0;
        }

        public override RecyclerViewWidget.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, ItemLayoutInflaterHolder(parent.Context));
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext)
            {
                Click = ItemClick
            };
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            var layoutId = _itemTemplateSelector?.GetItemLayoutId(viewType) ?? 0;
            if (layoutId == 0)
            {
                throw new InvalidOperationException("No item template set for the recycler view items (ItemTemplateId)");
            }

            if (bindingContext.LayoutInflaterHolder == null)
            {
                bindingContext.LayoutInflaterHolder = ItemLayoutInflaterHolder(parent.Context);
            }

            return bindingContext.BindingInflate(layoutId, parent, false);
        }

        public override void OnBindViewHolder(RecyclerViewWidget.ViewHolder holder, int position)
        {
            var viewHolder = holder as IMvxRecyclerViewHolder;
            if (viewHolder != null)
            {
                viewHolder.DataContext = GetItem(position);
            }
        }

        public override void OnViewRecycled(RecyclerViewWidget.ViewHolder holder)
        {
            (holder as IMvxRecyclerViewHolder)?.OnViewRecycled();
        }

        private IMvxLayoutInflaterHolder ItemLayoutInflaterHolder(Context context)
        {
            return BindingContext?.LayoutInflaterHolder ?? new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context));
        }
    }
}
