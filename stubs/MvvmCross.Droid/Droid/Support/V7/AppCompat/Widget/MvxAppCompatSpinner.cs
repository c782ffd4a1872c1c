// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.AppCompat.Widget): the AppCompat spinner over an MvxAdapter:
// ItemsSource, ItemTemplateId and DropDownItemTemplateId (also read from local:MvxItemTemplate and
// local:MvxDropDownItemTemplate in its layout element), and SelectedItem, whose binding goes both ways: as on Android,
// where a spinner reports its selection at layout, only a spinner that is shown reports the item picked.
using System;
using System.Collections;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Binding.Droid.Views;

namespace MvvmCross.Droid.Support.V7.AppCompat.Widget
{
    public class MvxAppCompatSpinner : AppCompatSpinner
    {
        private readonly MvxAdapter _adapter;

        public MvxAppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _adapter = new MvxAdapter(context)
            {
                ItemTemplateId = MvxAttributeHelpers.ReadItemTemplateId(attrs),
                DropDownItemTemplateId = MvxAttributeHelpers.ReadDropDownItemTemplateId(attrs)
            };
            Adapter = _adapter;
            ItemSelected += (sender, e) => { if (IsShown) SelectedItemChanged?.Invoke(this, EventArgs.Empty); };
        }

        public event EventHandler SelectedItemChanged;

        public object SelectedItem
        {
            get { return _adapter.GetRawItem(SelectedItemPosition); }
            set
            {
                for (var position = 0; position < _adapter.Count; position++)
                    if (Equals(_adapter.GetRawItem(position), value))
                    {
                        SetSelection(position);
                        return;
                    }
            }
        }

        public IEnumerable ItemsSource
        {
            get { return _adapter.ItemsSource; }
            set { _adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return _adapter.ItemTemplateId; }
            set { _adapter.ItemTemplateId = value; }
        }

        public int DropDownItemTemplateId
        {
            get { return _adapter.DropDownItemTemplateId; }
            set { _adapter.DropDownItemTemplateId = value; }
        }
    }
}
