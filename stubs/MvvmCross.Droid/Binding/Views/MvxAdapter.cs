// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Views): the adapter of MvvmCross list views and spinners: one
// view per item of ItemsSource, made from ItemTemplateId and bound to the item (MvxListItemView), or a text view with
// the item's text when no template is set (DropDownItemTemplateId is kept, not used: no drop-down is shown). A
// source that raises CollectionChanged refreshes the views.
using System.Collections;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;

namespace MvvmCross.Binding.Droid.Views
{
    public class MvxAdapter : BaseAdapter
    {
        private readonly Context _context;
        private readonly IMvxAndroidBindingContext _bindingContext;
        private readonly MvxItemsSource _itemsSource;
        private int _itemTemplateId;
        private int _dropDownItemTemplateId;

        public MvxAdapter(Context context) : this(context, MvxAndroidBindingContextHelpers.Current())
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            _context = context;
            _itemsSource = new MvxItemsSource(NotifyDataSetChanged);
            _bindingContext = bindingContext
                              ?? new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));
        }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource.Items; }
            set { _itemsSource.Items = value; }
        }

        public int ItemTemplateId
        {
            get
            {
                return _itemTemplateId;
            }

            set
            {
                if (_itemTemplateId != value)
                {
                    _itemTemplateId = value;
                    NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// In this stub the value is only stored and the list re-notified, because no
        /// GetDropDownView override reads it, so Android's BaseAdapter builds drop-down rows with
        /// GetView and ItemTemplateId, unlike the MvvmCross adapter, whose GetDropDownView builds
        /// them from this template.
        /// </summary>
        public int DropDownItemTemplateId
        {
            get
            {
                return _dropDownItemTemplateId;
            }

            set
            {
                if (_dropDownItemTemplateId != value)
                {
                    _dropDownItemTemplateId = value;
                    NotifyDataSetChanged();
                }
            }
        }

        public override int Count => _itemsSource.Count;

        public object GetRawItem(int position) => _itemsSource.ItemAt(position);

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawItem(position), ItemTemplateId);
        }

        protected virtual View GetBindableView(View convertView, object dataContext, int templateId)
        {
            if (templateId == 0)
            {
                var textView = convertView as TextView ?? new TextView(_context);
                textView.Text = dataContext?.ToString();
                return textView;
            }

            var itemView = convertView as MvxListItemView;
            if (itemView == null || itemView.TemplateId != templateId)
            {
                return new MvxListItemView(_context, _bindingContext.LayoutInflaterHolder, dataContext, templateId);
            }

            itemView.DataContext = dataContext;
            return itemView;
        }
    }
}
