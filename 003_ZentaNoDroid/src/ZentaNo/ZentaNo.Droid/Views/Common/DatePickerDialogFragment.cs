using System;
using Android.App;
using Android.OS;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// A date picker dialog opened on the given date (month counted from 0, as Android does). When the user sets a
    /// date, Date holds it and DateChanged is raised.
    /// </summary>
    public class DatePickerDialogFragment : DialogFragment
    {
        private readonly int _year;
        private readonly int _month;
        private readonly int _day;

        public DatePickerDialogFragment(int year, int month, int day)
        {
            _year = year;
            _month = month;
            _day = day;
            Date = new DateTime(year, month + 1, day);
        }

        public event EventHandler DateChanged;

        public DateTime Date { get; private set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new DatePickerDialog(Activity, OnDateSet, _year, _month, _day);
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            Date = e.Date;
            DateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
