/*
 * Android UI helpers: hiding the soft keyboard, a span that indents the first lines of a
 * paragraph, coloured, bold or underlined text ranges, a factory for styled text views, and a
 * broadcast receiver that reports network changes. The helpers do not call each other. The only
 * shared state is the receiver's static ConnectionChanged callback, which any code can set and
 * every receiver instance raises.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform;
using Android.Support.V4.Content;
using Android.Support.Design.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZentaNo.Droid.Controls;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Net;
using Android.App;
using ICharSequence = Java.Lang.ICharSequence;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Helpers
{
    public static class HideKeyboardHelper
    {
        /// <summary>
        /// Hides the keyboard using the window token of the view that currently has focus. It
        /// expects the context to be an Activity. If nothing has focus, it returns without hiding
        /// anything.
        /// </summary>
        public static void HideKeyboard(Context context)
        {
            var imm = context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            var view = (context as Activity).CurrentFocus;
            if (view == null)
            {
                return;
            }
            imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }


    /// <summary>
    /// As a LeadingMarginSpan2, Android passes first as true for the first _lines lines of the
    /// paragraph. Those lines are indented by _margin, and every later line gets 0.
    /// </summary>
    public class LeadingMarginSpanner : Java.Lang.Object, ILeadingMarginSpanLeadingMarginSpan2
    {
        private readonly int _margin;
        private int _lines;

        /// <summary>
        /// Margin and line count stay 0, so no line is indented.
        /// </summary>
        public LeadingMarginSpanner()
        {
        }

        public LeadingMarginSpanner(int lines, int margin)
        {
            _margin = margin;
            _lines = lines;
        }

        /// <summary>
        /// Draws nothing; the span only reserves horizontal space.
        /// </summary>
        public void DrawLeadingMargin(Android.Graphics.Canvas c, Android.Graphics.Paint p, int x, int dir, int top, int baseline, int bottom,
            ICharSequence text, int start, int end, bool first, Android.Text.Layout layout)
        {
        }

        public int GetLeadingMargin(bool first)
        {
            return first ? _margin : 0;
        }

        public int LeadingMarginLineCount
        {
            get { return _lines; }
        }
    }

    public static class StyleTextHelper
    {
        /// <summary>
        /// Wraps the plain string in a builder and delegates, so both overloads style text the same
        /// way.
        /// </summary>
        public static SpannableStringBuilder StyleText(Context context, string message, int startIndex, int endIndex, int colour, bool isBold = false, bool isUnderline = false)
        {
            SpannableStringBuilder messageSpannableString = new SpannableStringBuilder(message);

            return StyleText(context, messageSpannableString, startIndex, endIndex, colour, isBold, isUnderline);
        }

        /// <summary>
        /// colour is a colour resource id, resolved through ContextCompat. Spans cover startIndex
        /// up to but not including endIndex. The colour span does not grow, while the bold and
        /// underline spans are exclusive-inclusive, so text inserted at endIndex picks them up. The
        /// same builder is changed and returned, so several ranges can be styled on one message by
        /// chaining calls.
        /// </summary>
        public static SpannableStringBuilder StyleText(Context context, SpannableStringBuilder message, int startIndex, int endIndex, int colour, bool isBold = false, bool isUnderline = false)
        {
            var colourSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(context, colour)));
            message.SetSpan(colourSpan, startIndex, endIndex, SpanTypes.ExclusiveExclusive);

            if (isBold)
            {
                // The bold typeface is loaded from assets on every call.
                var typefaceSpan = new CustomTypefaceSpan(Typeface.CreateFromAsset(context.Assets, "fonts/Prirodex123-Bold.ttf"));
                message.SetSpan(typefaceSpan, startIndex, endIndex, SpanTypes.ExclusiveInclusive);
            }

            if (isUnderline)
            {
                message.SetSpan(new UnderlineSpan(), startIndex, endIndex, SpanTypes.ExclusiveInclusive);
            }

            return message;
        }
    }

    public static class TextViewFactory
    {
        /// <summary>
        /// By default the view wraps its content in both dimensions, has weight 0, and uses the
        /// same gravity for layout placement and text alignment. The colour is read as a colour
        /// state list, so the resource may be a selector.
        /// </summary>
        public static PrirodexTextView CreatePrirodexTextView(Context context, string text = "", int textColor = Resource.Color.text_primary_dark,
                                                        FontType fontType = FontType.Normal, int layoutParamsWidth = ViewGroup.LayoutParams.WrapContent,
                                                        int layoutParamsHeight = ViewGroup.LayoutParams.WrapContent, GravityFlags gravity = GravityFlags.Center,
                                                        float weight = 0.0f, Drawable background = null)
        {
            PrirodexTextView textView = new PrirodexTextView(context)
            {
                Text = text,
                LayoutParameters = new LinearLayout.LayoutParams(layoutParamsWidth, layoutParamsHeight)
                {
                    Weight = weight,
                    Gravity = gravity
                },
                Gravity = gravity,
                Background = background
            };
            textView.SetTextColor(Android.Support.V4.Content.ContextCompat.GetColorStateList(context, textColor));

            // Each FontType value picks a matching asset font and style.
            switch (fontType)
            {
                case FontType.Normal:
                    textView.SetTypeface(Typeface.CreateFromAsset(context.Assets, "fonts/Prirodex123-Regular.ttf"), TypefaceStyle.Normal);
                    break;
                case FontType.Bold:
                    textView.SetTypeface(Typeface.CreateFromAsset(context.Assets, "fonts/Prirodex123-Bold.ttf"), TypefaceStyle.Bold);
                    break;
            }

            return textView;
        }

        public enum FontType
        {
            Normal = 0,
            Bold
        }
    }

    /// <summary>
    /// On a connectivity broadcast, it reads the current status, stores it and passes it to the
    /// static ConnectionChanged callback. Because that callback is static, it is shared by every
    /// instance of the receiver.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Label = "Connectivity Plugin Broadcast Receiver")]
    public class ConnectivityChangeBroadcastReceiver : BroadcastReceiver
    {
        public static Action<ConnectivityChangedEventArgs> ConnectionChanged;

        bool isConnected;
        ConnectivityManager connectivityManager;

        public ConnectivityChangeBroadcastReceiver()
        {
            //Gets the initial connection status
            isConnected = IsConnected;
        }

        /// <summary>
        /// Fetched from the application context on first use and reused after that.
        /// </summary>
        ConnectivityManager ConnectivityManager
        {
            get
            {
                connectivityManager = connectivityManager ?? (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                return connectivityManager;
            }
        }

        bool IsConnected
        {
            get
            {
                try
                {
                    // With no active network, ActiveNetworkInfo is null, and the comparison with
                    // true gives false.
                    return ConnectivityManager.ActiveNetworkInfo?.IsConnected == true;
                }
                catch (System.Exception) { }
                // Any exception while querying is reported as disconnected.
                return false;
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Other broadcast actions are ignored.
            if (intent.Action != ConnectivityManager.ConnectivityAction)
                return;

            // With no subscriber, it returns early and the stored status is not refreshed.
            if (ConnectionChanged == null)
                return;

            // The assignment updates the field and passes the same value to subscribers in one
            // step.
            ConnectionChanged(new ConnectivityChangedEventArgs { IsConnected = (isConnected = IsConnected) });
        }
    }
}
