/*
 * Keeps an inbox row in line with one InboxMessageViewModel. SetValue moves the PropertyChanged
 * subscription from the old message to the new one and redraws at once. After that, a change to
 * IsArchived or IsArchivedMode, or one with no property name, redraws the row. A redraw selects
 * the row when the message is archived and shows the archive check box only in archiving mode,
 * ticked to match. Dispose drops the subscription.
 */
using System;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "InboxArchiveModel" of an inbox message row: shows the message's archive state. In archiving mode the row's
    /// archive check box is shown, ticked when the message is marked to be archived; the row follows the message's
    /// changes.
    /// </summary>
    public class InboxArchiveModelTargetBinding : MvxTargetBinding
    {
        private InboxMessageViewModel _message;

        public InboxArchiveModelTargetBinding(RelativeLayout view) : base(view)
        {
        }

        protected RelativeLayout Row => Target as RelativeLayout;

        public override Type TargetType => typeof(InboxMessageViewModel);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            // Unsubscribing the old message first keeps a reused row from following a message it
            // no longer shows.
            if (_message != null)
            {
                _message.PropertyChanged -= Message_PropertyChanged;
            }

            _message = value as InboxMessageViewModel;

            if (_message != null)
            {
                _message.PropertyChanged += Message_PropertyChanged;
            }

            ShowArchiveState();
        }

        private void Message_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or null property name means that any property may have changed, so it
            // redraws too.
            if (string.IsNullOrEmpty(e.PropertyName)
                || e.PropertyName == nameof(InboxMessageViewModel.IsArchived)
                || e.PropertyName == nameof(InboxMessageViewModel.IsArchivedMode))
            {
                ShowArchiveState();
            }
        }

        private void ShowArchiveState()
        {
            var row = Row;
            if (row == null)
            {
                return;
            }

            // A null message, or a bound value that is not a message, shows the row as not
            // archived and hides the check box.
            var isArchived = _message?.IsArchived ?? false;
            row.Selected = isArchived;

            // The check box is looked up on each redraw; a row layout without it still gets its
            // selected state.
            var checkBox = row.FindViewById<CheckBox>(Resource.Id.chkbx_archive);
            if (checkBox != null)
            {
                checkBox.Visibility = (_message?.IsArchivedMode ?? false) ? ViewStates.Visible : ViewStates.Gone;
                checkBox.Checked = isArchived;
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _message != null)
            {
                _message.PropertyChanged -= Message_PropertyChanged;
                _message = null;
            }

            base.Dispose(isDisposing);
        }
    }
}
