/*
 * Android activities for the inbox screens, each tying a layout resource to a view model through a
 * shared generic base activity. Phone variants are locked to portrait and tablet variants to
 * user-rotatable landscape, while the two inbox activities share one view model and identical
 * bindings. In OnCreate the inbox activities look up header buttons, bind their visibility and
 * clicks to the view model's archiving flag and commands, then apply the binding set. On every
 * resume they start reloading messages unless a load is already in progress.
 */
using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// SingleTop reuses an instance already on top of the task instead of stacking a second one, so
    /// returning here resumes it and triggers the reload in OnResume.
    /// </summary>
    [Activity(Theme = "@style/AppTheme",
              LaunchMode = LaunchMode.SingleTop,
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class InboxActivity : BaseActivity<InboxViewModel>
    {
        /// <summary>
        /// Tells the base activity which layout to use, and the view ids looked up in OnCreate must
        /// exist in this layout.
        /// </summary>
        protected override int ContentLayoutId => Resource.Layout.InboxActivity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // FindViewById searches only content that is already set, so these lookups must follow
            // base.OnCreate, and an id missing from the layout yields null for the Bind calls
            // below.
            var showArchiveButton = FindViewById<ImageView>(Resource.Id.ShowArchiveButton);
            var saveSelectedMessagesButton = FindViewById<ImageView>(Resource.Id.SaveSelectedMessagesButton);
            var enterArchivingModeButton = FindViewById<ImageView>(Resource.Id.EnterArchivingModeButton);
            var exitArchivingModeButton = FindViewById<ImageView>(Resource.Id.ExitArchivingModeButton);

            var bindingSet = this.CreateBindingSet<InboxActivity, InboxViewModel>();

            // The enter, show-archive and back buttons use the InvertedVisibility converter on the
            // same InArchivingMode flag that the exit and save buttons bind through "Visible", so
            // one flag switches both button groups.
            bindingSet.Bind(enterArchivingModeButton).For(b => b.Visibility).To(vm => vm.InArchivingMode).WithConversion("InvertedVisibility");
            bindingSet.Bind(enterArchivingModeButton).For("Click").To(vm => vm.EnterArchivingMode);

            bindingSet.Bind(showArchiveButton).For(b => b.Visibility).To(vm => vm.InArchivingMode).WithConversion("InvertedVisibility");
            bindingSet.Bind(showArchiveButton).For("Click").To(vm => vm.ShowArchivedMessagesCommand);

            bindingSet.Bind(exitArchivingModeButton).For("Visible").To(vm => vm.InArchivingMode);
            bindingSet.Bind(exitArchivingModeButton).For("Click").To(vm => vm.ExitArchivingMode);

            bindingSet.Bind(saveSelectedMessagesButton).For("Visible").To(vm => vm.InArchivingMode);
            bindingSet.Bind(saveSelectedMessagesButton).For("Click").To(vm => vm.SaveArchivedMessages);

            bindingSet.Bind(NavigationBackButton).For(b => b.Visibility).To(vm => vm.InArchivingMode).WithConversion("InvertedVisibility");

            // None of the bindings above take effect until Apply attaches them to the current
            // ViewModel.
            bindingSet.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The load is started without being awaited, so OnResume returns at once, and the
            // IsBusy check stops a resume during a running load from starting a second one.
            if (!ViewModel.IsBusy)
                ViewModel.GetInboxMessagesAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// SingleTask keeps one instance of the archive screen per task, and the explicit Name fixes
    /// the Java class name instead of letting one be generated.
    /// </summary>
    [Activity(Theme = "@style/AppTheme",
              LaunchMode = LaunchMode.SingleTask,
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
              Name = "zentano.droid.views.InboxArchiveActivity")]
    public class InboxArchiveActivity : BaseActivity<InboxArchiveViewModel>
    {
        /// <summary>
        /// There is no OnCreate override, so the layout and the base class alone define this
        /// screen.
        /// </summary>
        protected override int ContentLayoutId => Resource.Layout.InboxArchiveActivity;
    }

    [Activity(Theme = "@style/AppTheme",
                LaunchMode = LaunchMode.SingleTop,
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
              Name = "zentano.droid.views.InboxMessageActivity")]
    public class InboxMessageActivity : BaseActivity<InboxMessageViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.InboxMessageActivity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The view with id SaveSelectedMessagesButton in the message layout is looked up here,
            // and its click is bound to ShowArchivedMessagesCommand.
            var showArchiveButton = FindViewById<ImageView>(Resource.Id.SaveSelectedMessagesButton);
            var bindingSet = this.CreateBindingSet<InboxMessageActivity, InboxMessageViewModel>();

            bindingSet.Bind(showArchiveButton).For("Click").To(vm => vm.ShowArchivedMessagesCommand);

            bindingSet.Apply();
        }
    }

    /// <summary>
    /// This uses the same view model and bindings as InboxActivity but with a tablet layout and
    /// landscape orientation, so the two OnCreate bodies have to be kept in step.
    /// </summary>
    [Activity(Theme = "@style/AppTheme",
          LaunchMode = LaunchMode.SingleTop,
          ScreenOrientation = ScreenOrientation.UserLandscape,
          WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class InboxActivityTablet : BaseActivity<InboxViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.InboxActivityTablet;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var showArchiveButton = FindViewById<ImageView>(Resource.Id.ShowArchiveButton);
            var saveSelectedMessagesButton = FindViewById<ImageView>(Resource.Id.SaveSelectedMessagesButton);
            var enterArchivingModeButton = FindViewById<ImageView>(Resource.Id.EnterArchivingModeButton);
            var exitArchivingModeButton = FindViewById<ImageView>(Resource.Id.ExitArchivingModeButton);

            var bindingSet = this.CreateBindingSet<InboxActivityTablet, InboxViewModel>();

            bindingSet.Bind(enterArchivingModeButton).For(b => b.Visibility).To(vm => vm.InArchivingMode).WithConversion("InvertedVisibility");
            bindingSet.Bind(enterArchivingModeButton).For("Click").To(vm => vm.EnterArchivingMode);

            bindingSet.Bind(showArchiveButton).For(b => b.Visibility).To(vm => vm.InArchivingMode).WithConversion("InvertedVisibility");
            bindingSet.Bind(showArchiveButton).For("Click").To(vm => vm.ShowArchivedMessagesCommand);

            bindingSet.Bind(exitArchivingModeButton).For("Visible").To(vm => vm.InArchivingMode);
            bindingSet.Bind(exitArchivingModeButton).For("Click").To(vm => vm.ExitArchivingMode);

            bindingSet.Bind(saveSelectedMessagesButton).For("Visible").To(vm => vm.InArchivingMode);
            bindingSet.Bind(saveSelectedMessagesButton).For("Click").To(vm => vm.SaveArchivedMessages);

            bindingSet.Bind(NavigationBackButton).For(b => b.Visibility).To(vm => vm.InArchivingMode).WithConversion("InvertedVisibility");

            bindingSet.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (!ViewModel.IsBusy)
                ViewModel.GetInboxMessagesAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// This is the landscape tablet counterpart of InboxArchiveActivity, with the same
    /// single-instance launch mode and a fixed Java class name of its own.
    /// </summary>
    [Activity(Theme = "@style/AppTheme",
              LaunchMode = LaunchMode.SingleTask,
              ScreenOrientation = ScreenOrientation.UserLandscape,
              WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
              Name = "zentano.droid.views.InboxArchiveActivityTablet")]
    public class InboxArchiveActivityTablet : BaseActivity<InboxArchiveViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.InboxArchiveActivityTablet;
    }
}
