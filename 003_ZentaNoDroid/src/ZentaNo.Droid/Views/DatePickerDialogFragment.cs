/*
 * Wraps Android's date picker dialog in a fragment. The date given to the constructor is kept in
 * the fragment's arguments, so OnCreateDialog can open the picker on it even when Android has
 * recreated the fragment. Date holds the start date until the user sets one, then DateChanged is
 * raised.
 */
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

        /// <summary>
        /// Used by Android when it recreates the fragment; the fields stay 0 and the date comes
        /// back from Arguments.
        /// </summary>
        public DatePickerDialogFragment()
        {
        }

        public DatePickerDialogFragment(int year, int month, int day)
        {
            _year = year;
            _month = month;
            _day = day;
            // Month is 0-based, so month 0, day 15 gives a DateTime on 15 January; an invalid day
            // throws here.
            Date = new DateTime(year, month + 1, day);
            var args = new Bundle();
            args.PutInt("year", year);
            args.PutInt("month", month);
            args.PutInt("day", day);
            Arguments = args;
        }

        public event EventHandler DateChanged;

        public DateTime Date { get; private set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var args = Arguments;
            int year = args != null ? args.GetInt("year", _year) : _year;
            int month = args != null ? args.GetInt("month", _month) : _month;
            int day = args != null ? args.GetInt("day", _day) : _day;
            // After recreation Date is still default, so it is rebuilt from the restored
            // arguments.
            if (Date == default(DateTime))
                Date = new DateTime(year, month + 1, day);
            return new DatePickerDialog(Activity, OnDateSet, year, month, day);
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            Date = e.Date;
            DateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
