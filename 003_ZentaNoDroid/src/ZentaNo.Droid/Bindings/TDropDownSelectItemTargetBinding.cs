/*
 * Keeps a TDropDown's spinner selection and the source's item in step, by the item's position in
 * DropDown.ItemsSource. SetValue finds the source item's position by equality and moves the
 * spinner there. The spinner's ItemSelected handler maps the picked position back to an item. Both
 * helpers walk ItemsSource from its start, because it is only an IEnumerable. SubscribeToEvents
 * needs the spinner to exist; if it is null then, nothing is hooked.
 */
using System;
using System.Collections;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZentaNo.Droid.Controls;
using ZentaNo.Models;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "SelectedItem" of a TDropDown, both ways: the source's item is selected in the drop down, and the item the user
    /// picks goes back. The drop down's first item is its hint (Id -1): picking it, or a null item, means no choice.
    /// </summary>
    public class TDropDownSelectItemTargetBinding : MvxTargetBinding
    {
        /// <summary>
        /// Keeps ItemSelected from being hooked twice and tells Dispose whether there is a handler
        /// to remove.
        /// </summary>
        private bool _subscribed;

        public TDropDownSelectItemTargetBinding(TDropDown dropDown) : base(dropDown)
        {
        }

        protected TDropDown DropDown => Target as TDropDown;

        /// <summary>
        /// The items can be of any type, so values pass through without conversion.
        /// </summary>
        public override Type TargetType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SetValue(object value)
        {
            var spinner = DropDown?.Spinner;
            if (spinner == null)
            {
                return;
            }

            // Matching uses Equals, so the source item must equal one in ItemsSource, which is the
            // same reference unless the item type overrides Equals.
            var position = IndexOf(DropDown.ItemsSource, value);
            // A null source selects position 0, the hint. A value that is not found leaves the
            // selection as it is. For example, null gives -1 from IndexOf, then 0.
            if (position < 0 && value == null)
            {
                position = 0;
            }

            // When the spinner already shows that position, SetSelection is not called.
            if (position >= 0 && position != spinner.SelectedItemPosition)
            {
                spinner.SetSelection(position);
            }
        }

        public override void SubscribeToEvents()
        {
            var spinner = DropDown?.Spinner;
            if (spinner == null || _subscribed)
            {
                return;
            }

            spinner.ItemSelected += Spinner_ItemSelected;
            _subscribed = true;
        }

        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var item = ItemAt(DropDown.ItemsSource, e.Position);
            // The hint, a DropDownItem with Id -1, goes back as null; every other item goes back
            // as it is, even if it is not a DropDownItem.
            FireValueChanged((item as DropDownItem)?.Id == -1 ? null : item);
        }

        private static int IndexOf(IEnumerable items, object value)
        {
            if (items == null || value == null)
            {
                return -1;
            }

            var index = 0;
            foreach (var item in items)
            {
                // The static object.Equals also works for null items in the list.
                if (Equals(item, value))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// A position past the end of the items returns null, as a negative one does.
        /// </summary>
        private static object ItemAt(IEnumerable items, int position)
        {
            if (items == null || position < 0)
            {
                return null;
            }

            var index = 0;
            foreach (var item in items)
            {
                // The index is compared before it is incremented, so position 2 returns the third
                // item.
                if (index++ == position)
                {
                    return item;
                }
            }

            return null;
        }

        protected override void Dispose(bool isDisposing)
        {
            // The spinner is checked again because it may have gone since subscribing.
            if (isDisposing && _subscribed && DropDown?.Spinner != null)
            {
                DropDown.Spinner.ItemSelected -= Spinner_ItemSelected;
                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
