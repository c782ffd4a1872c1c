/*
 * Opens the user's mail app with a pre-filled message. It builds a SENDTO intent with a mailto URI
 * for the address and subject and body extras, then starts it from the current top activity that
 * MvvmCross tracks.
 */
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Implementations
{
    public class EmailInteraction : IEmailInteraction
    {
        public void SendEmail(string address, string subject, string body)
        {
            Intent emailIntent = new Intent(Intent.ActionSendto);
            emailIntent.SetType("text/plain");
            emailIntent.PutExtra(Intent.ExtraSubject, subject);
            emailIntent.PutExtra(Intent.ExtraText, body);
            emailIntent.SetData(global::Android.Net.Uri.Parse("mailto:" + address));
            // NewTask lets the mail app open in its own task.
            emailIntent.AddFlags(ActivityFlags.NewTask);
            var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            currentActivity.StartActivity(emailIntent);
        }
    }
}
