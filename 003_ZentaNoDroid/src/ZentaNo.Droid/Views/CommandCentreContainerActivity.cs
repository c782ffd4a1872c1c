/*
 * Shows the command centre as three swipeable tabs that share this activity's
 * CommandCentreViewModel. OnCreate inflates the layout and fills the view pager with the tab
 * fragments. It then links the tab strip to the pager, opens the tab picked by ViewModel.Index,
 * and wires the back arrow and the title. OnResume runs the bundle refresh command each time the
 * activity comes back to the foreground.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;
using ZentaNo.Droid.Adapters;
using ZentaNo.ViewModels;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme",
        LaunchMode = LaunchMode.SingleTop, WindowSoftInputMode = SoftInput.AdjustResize,
        Name = "zentano.droid.views.CommandCentreContainerActivity")]
    public class CommandCentreContainerActivity : BaseFragmentActivity<CommandCentreViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CommandCentreContainerActivity);
            
            var viewPager = FindViewById<ViewPager>(Resource.Id.command_centre_viewpager);
            var tabLayout = FindViewById<TabLayout>(Resource.Id.sliding_tabs);

            // When the layout has no pager, the adapter, tab strip and starting page are all
            // skipped.
            if (viewPager != null)
            {
                viewPager.Adapter = new MvxViewPagerFragmentAdapter(this, SupportFragmentManager,
                    CreateChildFragmetViews());

                tabLayout.SetupWithViewPager(viewPager);                
                // Index is cast to int and used as the page position: 0 is Top Up, 1 is
                // Subscription and 2 is Manage, in the order CreateChildFragmetViews adds them.
                // The true flag animates the scroll.
                viewPager.SetCurrentItem((int)ViewModel.Index,true);                
            }

            var backButton = FindViewById<ImageView>(Resource.Id.command_centre_back_arrow);
            backButton.Click += (s, e) => { this.OnBackPressed(); };

            var screenTitle = FindViewById<TextView>(Resource.Id.command_centre_screen_title);
            screenTitle.Text = ViewModel.Title;
        }

        /// <summary>
        /// Each entry carries this activity's ViewModel, so all three fragments bind to the same
        /// instance.
        /// </summary>
        private List<MvxViewPagerFragmentAdapter.FragmentInfo> CreateChildFragmetViews()
        {
            List<MvxViewPagerFragmentAdapter.FragmentInfo> fragments =
                new List<MvxViewPagerFragmentAdapter.FragmentInfo>();
            fragments.Add(new MvxViewPagerFragmentAdapter.FragmentInfo
            {
                FragmentType = typeof(CommandCentreTopUpFragment),
                Title = "Top Up",
                ViewModel = ViewModel
            });

            fragments.Add(new MvxViewPagerFragmentAdapter.FragmentInfo
            {
                FragmentType = typeof(CommandCentreSubscriptionFragment),
                Title = "Subscription",
                ViewModel = ViewModel
            });

            fragments.Add(new MvxViewPagerFragmentAdapter.FragmentInfo
            {
                FragmentType = typeof(CommandCentreManageFragment),
                Title = "Manage",
                ViewModel = ViewModel
            });

            return fragments;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This runs on every resume, including the first one after OnCreate, so bundle data is
            // refreshed whenever the user returns to this screen.
            ViewModel.RefreshBundlesCheckCommand.Execute();
        }
    }
}
