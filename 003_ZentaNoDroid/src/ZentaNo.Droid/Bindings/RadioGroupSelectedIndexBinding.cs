/*
 * Binds an integer source to which radio button of a group is checked, counting only the group's
 * direct children that are RadioButtons. Values from the source go through SetValueImpl, which
 * checks the button at that index or clears the group. Changes made by the user come back through
 * the CheckedChange handler, which scans the buttons again for the checked one. SubscribeToEvents
 * must run before any change can flow back, and Dispose unhooks that handler.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "SelectedIndex" of a RadioGroup, both ways: the index (among the group's radio buttons) of the checked button;
    /// -1 when none is checked.
    /// </summary>
    public class RadioGroupSelectedIndexBinding : MvxConvertingTargetBinding
    {
        /// <summary>
        /// Keeps CheckedChange from being hooked twice and tells Dispose whether there is a handler
        /// to remove.
        /// </summary>
        private bool _subscribed;

        public RadioGroupSelectedIndexBinding(RadioGroup radioGroup) : base(radioGroup)
        {
        }

        protected RadioGroup RadioGroup => Target as RadioGroup;

        public override Type TargetType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            var radioGroup = (RadioGroup)target;
            // Children that are not RadioButtons are skipped, so index 1 is the second radio
            // button, not the second child.
            var buttons = RadioButtons(radioGroup);
            var index = (int)value;

            // An index out of range, such as -1, or 3 with three buttons, clears the group instead
            // of throwing.
            if (index < 0 || index >= buttons.Count)
            {
                radioGroup.ClearCheck();
                return;
            }

            // Setting Checked only when it changes spares the group a needless change; the group
            // itself unchecks the other buttons.
            if (!buttons[index].Checked)
            {
                buttons[index].Checked = true;
            }
        }

        public override void SubscribeToEvents()
        {
            if (RadioGroup == null || _subscribed)
            {
                return;
            }

            RadioGroup.CheckedChange += RadioGroup_CheckedChange;
            _subscribed = true;
        }

        private void RadioGroup_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            // The index comes from the buttons' state after the change, by position among the
            // radio buttons; FindIndex gives -1 when none is checked.
            FireValueChanged(RadioButtons(RadioGroup).FindIndex(button => button.Checked));
        }

        /// <summary>
        /// The list is rebuilt on each call, so buttons added or removed later are counted.
        /// </summary>
        private static List<RadioButton> RadioButtons(RadioGroup radioGroup)
        {
            var buttons = new List<RadioButton>();
            for (int i = 0; i < radioGroup.ChildCount; i++)
            {
                if (radioGroup.GetChildAt(i) is RadioButton button)
                {
                    buttons.Add(button);
                }
            }

            return buttons;
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && RadioGroup != null && _subscribed)
            {
                RadioGroup.CheckedChange -= RadioGroup_CheckedChange;
                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
