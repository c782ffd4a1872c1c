/*
 * Hosts the tablet command centre, where three tappable tab headers (top up, subscription, manage)
 * choose which menu list the recycler view shows. A tap stores the tab in ViewModel.Index and
 * calls SwitchCommandTab. That method repaints all the headers, binds the recycler and the
 * try-again button to that tab's list, and runs NavigateCommand on the list's selected item.
 * SwitchCommandTab runs again when the view model raises ItemsLoaded, so navigation also happens
 * once the data has arrived. Each resume asks the view model to run its bundle refresh check.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ZentaNo.Droid.Controls;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;


namespace ZentaNo.Droid.Views
{
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.UserLandscape,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden
    )]
    public class CommandCentreContainerActivityTablet : BaseCachingFragmentActivity<CommandCentreViewModel>
    {
        //Top Up Normal View/LinearLayout/UnderLine
        ImageView img_topup;
        /// <summary>
        /// Each tab has one icon, label, tappable container and underline. SwitchCommandTab resets
        /// all of them and then highlights only the active tab's set.
        /// </summary>
        ImageView img_subscription;
        ImageView img_manage;
        PrirodexTextView tv_topup, tv_subscription, tv_manage;
        RelativeLayout ll_topup, ll_subscription, ll_manage;
        View ul_topup, ul_subscription, ul_manage;

        MvxRecyclerView _recyclerView;
        /// <summary>
        /// Created once in OnCreate and reused by every SwitchCommandTab call, so it must exist
        /// before any tab tap or ItemsLoaded event.
        /// </summary>
        MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<CommandCentreContainerActivityTablet, CommandCentreViewModel> _bindingSet;
        Button _tryAgainButton;
        protected override int ContentLayoutId => Resource.Layout.activity_command_centre_tablet;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set once base.OnCreate has run, so the view model is flagged as running on a tablet
            // before any binding is made or tab is switched.
            ViewModel.IsTablet = true;

            _bindingSet = this.CreateBindingSet<CommandCentreContainerActivityTablet, CommandCentreViewModel>();
            var backImage = FindViewById<ImageView>(Resource.Id.backImage);
            // The back image forwards to the activity's normal back handling.
            backImage.Click += (s, e) => OnBackPressed();
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _tryAgainButton = FindViewById<Button>(Resource.Id.tryAgainButton);
            img_topup = FindViewById<ImageView>(Resource.Id.img_topup);
            img_subscription = FindViewById<ImageView>(Resource.Id.img_subscription);
            img_manage = FindViewById<ImageView>(Resource.Id.img_manage);

            tv_topup = FindViewById<PrirodexTextView>(Resource.Id.tv_topup);
            tv_subscription = FindViewById<PrirodexTextView>(Resource.Id.tv_subscription);
            tv_manage = FindViewById<PrirodexTextView>(Resource.Id.tv_manage);

            ul_topup = FindViewById<View>(Resource.Id.ul_topup);
            ul_subscription = FindViewById<View>(Resource.Id.ul_subscription);
            ul_manage = FindViewById<View>(Resource.Id.ul_manage);

            ll_topup = FindViewById<RelativeLayout>(Resource.Id.ll_topup);
            // Each header sets Index first, because SwitchCommandTab reads only ViewModel.Index to
            // decide which tab to show.
            ll_topup.Click += (s, e) =>
            {
                ViewModel.Index = CommandCentreColumn.TopUp;
                SwitchCommandTab();
            };

            ll_subscription = FindViewById<RelativeLayout>(Resource.Id.ll_subscription);
            ll_subscription.Click += (s, e) =>
            {
                ViewModel.Index = CommandCentreColumn.Subscription;
                SwitchCommandTab();
            };

            ll_manage = FindViewById<RelativeLayout>(Resource.Id.ll_manage);
            ll_manage.Click += (s, e) =>
            {
                ViewModel.Index = CommandCentreColumn.Manage;
                SwitchCommandTab();
            };

            // Redraws and navigates the current tab after loading, so the list bindings and the
            // selected-item navigation run against the loaded lists.
            ViewModel.ItemsLoaded += (s, e) =>
            {
                SwitchCommandTab();
            };
        }

        /// <summary>
        /// C# gives no obsolete warnings for calls made inside a member that is itself marked
        /// obsolete. This covers the one-argument Resources.GetColorStateList calls below.
        /// </summary>
        [System.Obsolete]
        private void SwitchCommandTab()
        {
            // All three tabs are first reset to the off icon, white text and hidden underline.
            // Without this reset, the previously active tab would stay highlighted next to the new
            // one.
            img_topup.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Mipmap.pp_deviceicon_off));
            img_subscription.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Mipmap.pp_simicon_off));
            img_manage.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Mipmap.pp_servicesicon_off));
            tv_topup.SetTextColor(Resources.GetColorStateList(Resource.Color.color_tab_white));
            tv_subscription.SetTextColor(Resources.GetColorStateList(Resource.Color.color_tab_white));
            tv_manage.SetTextColor(Resources.GetColorStateList(Resource.Color.color_tab_white));
            ul_topup.Visibility = ViewStates.Gone;
            ul_subscription.Visibility = ViewStates.Gone;
            ul_manage.Visibility = ViewStates.Gone;
            // An Index outside the three known columns leaves every tab in its off state and
            // changes no binding.
            switch (ViewModel.Index)
            {
                case CommandCentreColumn.TopUp:
                    img_topup.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Mipmap.pp_deviceicon_on));
                    tv_topup.SetTextColor(Resources.GetColorStateList(Resource.Color.colorPrimary));
                    ul_topup.Visibility = ViewStates.Visible;

                    // The recycler shows the top-up list. The try-again button's visibility is
                    // derived from that same list through the converter.
                    _bindingSet.Bind(_recyclerView)
                        .For(c => c.ItemsSource)
                      .To(vm => vm.TopUpMenuItems)
                      .Apply();

                    _bindingSet.Bind(_tryAgainButton)
                        .For(c => c.Visibility)
                        .To(vm => vm.TopUpMenuItems)
                        .WithConversion(new Converters.NoCommandCentreItemsHideButtonConverter(), null)
                        .Apply();
                    // A null or empty list skips selection and navigation. Otherwise the loop
                    // counts unselected items, and a selected item takes the count reached so far
                    // as its position. For flags [false, true, false], the count is 1 when the
                    // selected item is reached, so position 1 is chosen. With no selected item the
                    // position stays 0, so the first item becomes the selected one.
                    if (ViewModel.TopUpMenuItems != null && ViewModel.TopUpMenuItems.Count > 0)
                    {
                        int item = 0;
                        int topUpPosition = 0;
                        foreach (var topupMenuItems in ViewModel.TopUpMenuItems)
                        {
                            if (topupMenuItems.IsSelected)
                            {
                                topUpPosition = item;
                            }
                            else
                            {
                                item++;
                            }
                        }
                        // The chosen item is marked selected, which changes nothing if it already
                        // was. NavigateCommand then runs with it, so switching tabs also opens
                        // that item.
                        ViewModel.TopUpMenuItems[topUpPosition].IsSelected = true;
                        ViewModel.NavigateCommand.Execute(ViewModel.TopUpMenuItems[topUpPosition]);
                    }
                    break;
                case CommandCentreColumn.Subscription:
                    img_subscription.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Mipmap.pp_simicon_on));
                    tv_subscription.SetTextColor(Resources.GetColorStateList(Resource.Color.colorPrimary));
                    ul_subscription.Visibility = ViewStates.Visible;

                    // Same steps as the top-up case, applied to the subscription list: rebind the
                    // recycler and the try-again button, then pick the selected item and navigate
                    // to it.
                    _bindingSet.Bind(_recyclerView)
                        .For(c => c.ItemsSource)
                      .To(vm => vm.SubscriptionMenuItems)
                      .Apply();

                    _bindingSet.Bind(_tryAgainButton)
                        .For(c => c.Visibility)
                        .To(vm => vm.SubscriptionMenuItems)
                        .WithConversion(new Converters.NoCommandCentreItemsHideButtonConverter(), null)
                        .Apply();

                    // The position search works as in the top-up case; with no selected item,
                    // index 0 is used.
                    if (ViewModel.SubscriptionMenuItems != null && ViewModel.SubscriptionMenuItems.Count > 0)
                    {
                        int items = 0;
                        int subsPosition = 0;
                        foreach (var subsMenuItems in ViewModel.SubscriptionMenuItems)
                        {
                            if (subsMenuItems.IsSelected)
                            {
                                subsPosition = items;
                            }
                            else
                            {
                                items++;
                            }
                        }
                        ViewModel.SubscriptionMenuItems[subsPosition].IsSelected = true;
                        ViewModel.NavigateCommand.Execute(ViewModel.SubscriptionMenuItems[subsPosition]);
                    }
                    break;
                case CommandCentreColumn.Manage:
                    img_manage.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Mipmap.pp_servicesicon_on));
                    tv_manage.SetTextColor(Resources.GetColorStateList(Resource.Color.colorPrimary));
                    ul_manage.Visibility = ViewStates.Visible;
                    // The manage tab runs the same rebinding, selection and navigation sequence
                    // over ManageMenuItems.
                    _bindingSet.Bind(_recyclerView)
                        .For(c => c.ItemsSource)
                      .To(vm => vm.ManageMenuItems)
                      .Apply();
                    _bindingSet.Bind(_tryAgainButton)
                        .For(c => c.Visibility)
                        .To(vm => vm.ManageMenuItems)
                        .WithConversion(new Converters.NoCommandCentreItemsHideButtonConverter(), null)
                        .Apply();


                    if (ViewModel.ManageMenuItems != null && ViewModel.ManageMenuItems.Count > 0)
                    {
                        int item = 0;
                        int manageServicesPosition = 0;
                        foreach (var manageMenuItems in ViewModel.ManageMenuItems)
                        {
                            if (manageMenuItems.IsSelected)
                            {
                                manageServicesPosition = item;
                            }
                            else
                            {
                                item++;
                            }
                        }
                        ViewModel.ManageMenuItems[manageServicesPosition].IsSelected = true;
                        ViewModel.NavigateCommand.Execute(ViewModel.ManageMenuItems[manageServicesPosition]);
                    }
                    break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, including the first one after OnCreate, and after the base
            // resume handling.
            ViewModel.RefreshBundlesCheckCommand.Execute();
        }
    }
}
