/*
 * Portrait SMS contact screen that colours two passages in each of two question strings with the
 * link colour. This runs after the base activity has set up its layout. Each string is styled
 * twice, and the second call takes the first call's result, so both ranges keep their styling.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using ZentaNo.ViewModels;
using Android.Widget;
using Android.OS;
using ZentaNo.Droid.Helpers;

namespace ZentaNo.Droid.Views
{
    [Activity(
     Name = "zentano.droid.views.SMSActivity",
     Theme = "@style/AppTheme",
     ScreenOrientation = ScreenOrientation.Portrait,
     LaunchMode = LaunchMode.SingleTop)]
    public class SMSActivity
        : BaseActivity<SMSViewModel>
    {
        protected override int ContentLayoutId { get { return Resource.Layout.SMSView; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var question1Text = FindViewById<TextView>(Resource.Id.question1Text);
            var question1 = GetString(Resource.String.arrow_GetHelp_ContactUs_Question_1);
            // Offsets 5–12 and 23–39 are fixed character positions in the question 1 resource
            // string, so rewording or translating that string moves the styled text.
            var spannableQuestion1 = StyleTextHelper.StyleText(this, question1, 5, 12, Resource.Color.link, false);
            spannableQuestion1 = StyleTextHelper.StyleText(this, spannableQuestion1, 23, 39, Resource.Color.link, false);
            // The Spannable buffer type keeps the applied spans when the text is set.
            question1Text.SetText(spannableQuestion1, TextView.BufferType.Spannable);

            var question2Text = FindViewById<TextView>(Resource.Id.question2Text);
            var question2 = GetString(Resource.String.arrow_GetHelp_ContactUs_Question_2);
            var spannableQuestion2 = StyleTextHelper.StyleText(this, question2, 9, 24, Resource.Color.link, false);
            spannableQuestion2 = StyleTextHelper.StyleText(this, spannableQuestion2, 70, 79, Resource.Color.link, false);
            question2Text.SetText(spannableQuestion2, TextView.BufferType.Spannable);
        }
    }
}
