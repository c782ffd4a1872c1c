/*
 * Shows a tablet inbox message screen locked to landscape. The layout comes from the base
 * activity, and taps on the archived icon are bound to the view model's command for showing
 * archived messages.
 */
using Android.App;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using ZentaNo.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// SingleTop reuses an instance already at the top of the task rather than stacking a new one.
    /// The keyboard starts hidden, and the window resizes when the keyboard opens.
    /// </summary>
    [Activity(
        Name = "zentano.droid.views.InboxMessageActivityTablet",
        Theme = "@style/AppTheme",
        WindowSoftInputMode = Android.Views.SoftInput.StateHidden | Android.Views.SoftInput.AdjustResize,
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.UserLandscape
    )]
    public class InboxMessageActivityTablet : BaseActivity<InboxMessageViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.activity_inbox_message_tablet;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // Runs before the lookup below, because FindViewById needs the content view to be set
            // already.
            base.OnCreate(bundle);

            var archivedImageView = FindViewById<ImageView>(Resource.Id.imgArchived);

            // The binding set only describes the Click-to-command link; nothing is wired until
            // Apply runs.
            var set = this.CreateBindingSet<InboxMessageActivityTablet, InboxMessageViewModel>();
            set.Bind(archivedImageView).For("Click").To(vm => vm.ShowArchivedMessagesCommand);
            
            // don't forget the apply
            set.Apply();
        }
    }
}
