/*
 * Keeps a numeric amount beside the text the view shows: setting Amount stores the number and at
 * once replaces Text with the shared converter's string for it in the current culture.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Platform.Converters;
using ZentaNo.Helpers;

namespace ZentaNo.Droid.Controls
{
    /// <summary>
    /// A PrirodexTextView that shows an amount of money: setting Amount shows it as currency ("R 1 234.50").
    /// </summary>
    [Register("zentano.droid.controls.CurrencyTextView")]
    public class CurrencyTextView : PrirodexTextView
    {
        /// <summary>
        /// Static, so every CurrencyTextView shares one converter instance; it is called with no
        /// converter parameter.
        /// </summary>
        private static readonly IMvxValueConverter Converter = new CurrencyConverter();

        private double _amount;

        protected CurrencyTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CurrencyTextView(Context context) : this(context, null)
        {
        }

        public CurrencyTextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public CurrencyTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public double Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                // Text is overwritten on each set, so text put on the view directly is replaced by
                // the next Amount and never read back into _amount.
                Text = (string)Converter.Convert(value, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
            }
        }
    }
}
