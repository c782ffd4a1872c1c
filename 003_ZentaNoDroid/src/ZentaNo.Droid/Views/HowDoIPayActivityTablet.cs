/*
 * A portrait-only tablet activity that shows the how-to-pay content and colours the tail of the
 * payment confirmation text pink.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.Views;
using ZentaNo.ViewModels;
using Java.Lang;
using static Android.Support.V7.Widget.RecyclerView;

namespace ZentaNo.Droid.Views
{
    /* Tablet */
    [Activity(Theme = "@style/AppTheme", Name = "zentano.droid.views.HowDoIPayActivityTablet",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class HowDoIPayActivityTablet : BaseActivity<HowDoIPayViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.fragment_container_generic_tablet;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var textView = FindViewById<TextView>(Resource.Id.PaymentConfirmationTextView);
            var text = textView.Text;
            // The range passed to StyleTextHelper starts 19 characters from the end and stops one
            // character short of it; for a 60-character text that is 41 and 59.
            var spannable = StyleTextHelper.StyleText(this, text, text.Length - 19, text.Length - 1, Resource.Color.pink, true);
            textView.SetText(spannable, TextView.BufferType.Spannable);
        }
    }
}
