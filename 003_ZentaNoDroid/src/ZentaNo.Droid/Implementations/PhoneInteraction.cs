/*
 * Opens the dialer pre-filled with a number, using a DIAL intent with a tel: URI started from the
 * current top activity that MvvmCross tracks.
 */
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Implementations
{
    public class PhoneInteraction : IPhoneInteraction
    {
        #region IPhoneInteraction implementation

        public void MakePhoneCall(string number)
        {

            // DIAL only shows the number; the user still has to place the call.
            Intent callIntent = new Intent(Intent.ActionDial);
            callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
            callIntent.AddFlags(ActivityFlags.NewTask);
            var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            currentActivity.StartActivity(callIntent);
        }

        #endregion
    }
}
