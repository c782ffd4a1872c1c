// Stand-in for android.app.DatePickerDialog: an alert dialog holding the date as text (yyyy-MM-dd, android:id/text1),
// which the user may change; its OK button reports the date set.
using System;
using System.Globalization;
using Android.Content;
using Android.Widget;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            var input = new EditText(context) { Id = global::Android.Resource.Id.Text1, Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) };
            Content.View = input;
            Content.SetButton(AlertContent.Positive, "OK", (sender, e) =>
            {
                DateTime date;
                // Text that does not parse makes OK report nothing; Android's dialog uses a date
                // picker, so its OK always reports a date.
                if (DateTime.TryParseExact(input.Text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    callBack?.Invoke(this, new DateSetEventArgs(date));
            });
            Content.SetButton(AlertContent.Negative, "Cancel", null);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }
}
