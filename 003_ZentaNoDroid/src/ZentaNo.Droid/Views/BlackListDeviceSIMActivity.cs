/*
 * Hosts the BlacklistDeviceSIMViewModel screen as a portrait-only activity whose window resizes
 * for the soft keyboard; ContentLayoutId gives the layout that the base activity uses.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Support.V7.AppCompat;
using ZentaNo.ViewModels;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.AdjustResize,
        Name = "zentano.droid.views.BlackListDeviceSIMActivity")]
    public class BlackListDeviceSIMActivity : BaseActivity<BlacklistDeviceSIMViewModel>
    {

        protected override int ContentLayoutId
        {
            get { return Resource.Layout.BlackListDeviceSIMActivity; }
        }

    }
}
