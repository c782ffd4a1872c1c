/*
 * Landscape tablet counterpart of the deregister screen, bound to DeregisterViewModel with the
 * activity_de_register_tablet layout. It restyles the same deregister_text label in the same way.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.UserLandscape, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden, Theme = "@style/AppTheme", Name = "zentano.droid.views.DeregisterActivityTablet")]
    public class DeregisterActivityTablet : BaseActivity<DeregisterViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.activity_de_register_tablet;

        protected override void OnCreate(Bundle bundle)
        {
            // FindViewById only finds views once a content view is set, so the label lookup
            // follows base.OnCreate.
            base.OnCreate(bundle);

            var text = FindViewById<TextView>(Resource.Id.deregister_text);
            var content = text.Text;
            // The offset 67 and the white colour match the phone activity, so both form factors
            // style the label alike.
            var styled = StyleTextHelper.StyleText(this, content, 67, content.Length, Resource.Color.white, false, true);
            text.SetText(styled, TextView.BufferType.Spannable);
        }

    }

}
