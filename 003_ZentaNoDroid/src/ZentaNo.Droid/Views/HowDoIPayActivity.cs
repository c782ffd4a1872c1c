using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, Name = "zentano.droid.views.HowDoIPayActivity")]
    public class HowDoIPayActivity : BaseActivity<HowDoIPayViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.HowDoIPayView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var label = FindViewById<TextView>(Resource.Id.howDoIPayMobileLabel);
            var labelStr = label.Text;
            // The styled range is counted back from the end of the text, as Length - 19 to Length
            // - 1. For a 40-character label this passes 21 and 39.
            var span = StyleTextHelper.StyleText(this, labelStr, labelStr.Length - 19, labelStr.Length - 1, Resource.Color.prirodex_blue, true, false);
            
            label.SetText(span, TextView.BufferType.Spannable);
        }
    }
}
