/*
 * Shows one popup at a time over the current top activity and tracks it in a single field.
 * ShowModalPopup runs on the UI thread, dismisses any earlier popup, builds and shows a new one,
 * and blocks its caller until that is done so it can return the shown popup. HideModalPopup
 * dismisses it, and AddButtonsToModal adds views to the popup now held, so it only has an effect
 * after a show and before a hide. Icons are looked up as drawables named after the image file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Plugins
{
    /// <summary>
    /// The app's modal popup (GenericModalPopup: title, message, optional icon, close button) shown over the current top
    /// activity. One popup is shown at a time.
    /// </summary>
    public class ModalPopup : IModalPopup
    {
        /// <summary>
        /// The popup now shown, or null; it is replaced by ShowModalPopup and cleared by
        /// DismissPopup.
        /// </summary>
        private GenericModalPopup _popup;

        public object ShowModalPopup(
            string title,
            string message,
            string subTitle = null,
            string iconImagePath = null,
            object contentView = null,
            object titleView = null,
            bool showBottomClose = false,
            string titleBarRight = null)
        {
            // With no top activity there is nothing to show the popup on, so null is returned and
            // no popup is kept.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null)
            {
                return null;
            }

            GenericModalPopup shownPopup = null;
            // The event blocks this thread until the UI thread has shown the popup. Called on the
            // UI thread, RunOnUiThread runs the action at once, so Wait does not hang.
            using (var shown = new ManualResetEventSlim())
            {
                activity.RunOnUiThread(() =>
                {
                    try
                    {
                        // Dismissing first keeps a single popup on screen and in _popup.
                        DismissPopup();
                        _popup = new GenericModalPopup(activity, title, message, GetIconResourceId(activity, iconImagePath));
                        _popup.Show();
                        shownPopup = _popup;
                    }
                    finally
                    {
                        // Set in finally so a throwing popup constructor still releases Wait; the
                        // method then returns null.
                        shown.Set();
                    }
                });
                shown.Wait();
            }

            return shownPopup;
        }

        public void HideModalPopup()
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null)
            {
                // With no activity to post to, the popup is dismissed on the calling thread.
                DismissPopup();
                return;
            }

            activity.RunOnUiThread(DismissPopup);
        }

        /// <summary>
        /// Adds the given buttons (Android views) beside the popup's own button.
        /// </summary>
        public void AddButtonsToModal(List<object> buttons)
        {
            // The buttons go into the parent of the popup's default button; with no popup or no
            // such button nothing is added.
            var buttonArea = _popup?.FindViewById<Button>(Resource.Id.defaultButton)?.Parent as ViewGroup;
            if (buttonArea == null || buttons == null)
            {
                return;
            }

            // Items that are not Android views are skipped.
            foreach (var button in buttons.OfType<View>())
            {
                buttonArea.AddView(button);
            }
        }

        private void DismissPopup()
        {
            if (_popup?.IsShowing == true)
            {
                _popup.Dismiss();
            }

            _popup = null;
        }

        // The icon is named as an image file ("ico-success.png"); its drawable has the name before the extension.
        private static int GetIconResourceId(Activity activity, string iconImagePath)
        {
            if (string.IsNullOrEmpty(iconImagePath))
            {
                return -1;
            }

            // Only the text before the first dot is kept, so "ico-success.png" looks up the
            // drawable "ico-success".
            var name = iconImagePath.Split('.').First();
            var resourceId = activity.Resources.GetIdentifier(name, "drawable", activity.PackageName);
            // GetIdentifier gives 0 for a missing drawable; it becomes -1, the same as no icon.
            return resourceId != 0 ? resourceId : -1;
        }
    }
}
