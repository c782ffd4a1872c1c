/*
 * Lets the user pick a date. The date field is made non-editable, and a tappable block raised over
 * it opens a date picker that starts at today. Only today or a later date is written into the
 * field. The tap handler is attached in OnResume and detached in OnPause.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using System;
using Android.Content;
using Android.App;
using Android.Text;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class MoveLineStep3Fragment : BaseFragment<MoveLineStep3ViewModel>
    {
		private PrirodexValidateEditText _dateSelect;
		private RelativeLayout _dateChanger;

		protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_move_line_step3;
            }
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

			_dateSelect = view.FindViewById<PrirodexValidateEditText>(Resource.Id.dateSelectEditText);
			// With no raw input type and no text selection, the field changes only through the
			// picker.
			_dateSelect.EditTextControl.SetRawInputType(InputTypes.Null);
			_dateSelect.EditTextControl.SetTextIsSelectable(false);

			_dateChanger = view.FindViewById<RelativeLayout>(Resource.Id.dateChanger);

			_dateChanger.BringToFront();
			return view;
        }

		public override void OnResume()
		{
			base.OnResume();
			// Paired with the removal in OnPause, so exactly one handler is attached while the
			// fragment is resumed.
			_dateChanger.Click += DateChanger_Click;
		}

		public override void OnPause()
		{
			_dateChanger.Click -= DateChanger_Click;
			base.OnPause();
		}

		private void DateChanger_Click(object sender, EventArgs e)
		{
			var date = DateTime.Now;
			// DateTime.Month runs from 1 to 12, so the picker receives 0 to 11; for example, March
			// is passed as 2.
			var datetimepicker = new DatePickerDialogFragment(date.Year, date.Month - 1, date.Day);
			datetimepicker.DateChanged += Datepicker_DateChanged;
			datetimepicker.Show(Activity.FragmentManager, "DatePickerDialog");
		}

		private void Datepicker_DateChanged(object sender, EventArgs e)
		{
			var date = (sender as DatePickerDialogFragment).Date;
			// Past dates are ignored and the field keeps its previous text. Accepted dates are
			// written as a two-digit day, a short month name and a four-digit year.
			if (date.Date >= DateTime.Today)
			{
				_dateSelect.Text = date.ToString(("dd MMM yyyy"));
			}
		}
	}
}
