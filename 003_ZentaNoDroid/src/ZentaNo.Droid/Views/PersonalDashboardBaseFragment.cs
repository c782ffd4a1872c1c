/*
 * Base for the personal dashboard fragments that show one bundle type each: a two-page pager with
 * arrow buttons, a donut chart, and a usage section shown only on page 0. The chosen page is
 * remembered per bundle type in static flags on PersonalDashboardContainerFragment, so the choice
 * outlives any single fragment instance. OnCreateView wires the pager and arrows and hides the
 * usage section if the stored flag is false. OnResume and OnPause attach and detach the
 * page-change handler that keeps that section in step with swiping.
 */
using Android.OS;
using Android.Widget;
using ZentaNo.Interfaces;
using ZentaNo.Droid.Adapters;
using Android.Support.V4.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using System;
using Android.Views;
using Android.Support.V4.View;
using Android.Util;
using Android.Text;
using Android.Text.Style;
using static Android.Graphics.Drawables.DrawableContainer;
using ZentaNo.ViewModels;
using MvvmCross.Core.ViewModels;
using ZentaNo.Droid.ModalPopups;
using Android.Content;
using ZentaNo.Droid.Controls;
using Android.Support.Design.Widget;
using ZentaNo.Droid.Helpers;
using Android.Support.V4.Widget;
namespace ZentaNo.Droid.Views
{
    public abstract class PersonalDashboardBaseFragment<TViewModel> : BaseFragment<TViewModel>
        where TViewModel : class, IMvxViewModel, ITitleable
    {
        /// <summary>
        /// Usage section shown for page 0 and hidden for page 1.
        /// </summary>
        private LinearLayout usageContent;

		private NestedScrollView pageScrollView;

		private ViewPager _viewPager;

		private int currentView = 1;

        protected enum BundleType
        {
            Voice, Data, Wifi, Sms
        }

        /// <summary>
        /// Picks which static flag on the container fragment this fragment reads and writes.
        /// </summary>
        protected abstract BundleType Bundle { get; }

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			// Turned off before the base call so the base setup already sees it.
			CanBindTitle = false;
			View view = base.OnCreateView (inflater, container, savedInstanceState);

            usageContent = view.FindViewById<LinearLayout> (Resource.Id.usage_layout);

            _viewPager = view.FindViewById<ViewPager>(Resource.Id.usage_view_pager);
            pageScrollView = view.FindViewById<NestedScrollView>(Resource.Id.verticalScroll);
            if (_viewPager != null)
            {
                var adapter = new ViewPagerNoFragmentAdapter(_viewPager);
                _viewPager.Adapter = adapter;

                // Arrows are looked up inside the pager, so they must sit in the pager's own view
                // tree.
                ImageView left_arrow = _viewPager.FindViewById<ImageView>(Resource.Id.btnUsageLeft);
                ImageView right_arrow = _viewPager.FindViewById<ImageView>(Resource.Id.btnUsageRight);

                // Left goes to page 1 and stores false; right goes to page 0 and stores true, so
                // true means the usage page.
                left_arrow.Click += (s, e) =>
                {
                    _viewPager.SetCurrentItem(1, true);
                    SetBundleTypeState(false);
                };
                right_arrow.Click += (s, e) =>
                {
                    _viewPager.SetCurrentItem(0, true);
                    SetBundleTypeState(true);
                };
            }
            ChartDonut pieChart = view.FindViewById<ZentaNo.Droid.Controls.ChartDonut>(Resource.Id.pieChart);
            // Raises the chart above overlapping siblings in its parent.
            pieChart.BringToFront();
            // A false flag means page 1 was last chosen for this bundle type, so the usage section
            // starts hidden.
            if (!GetBundleTypeState())
            {
                usageContent.Visibility = ViewStates.Gone;
            }
			return view;
		}

        /// <summary>
        /// Saves the arrow choice for this bundle type, then scrolls the outer view to the top so
        /// the newly shown page starts at its beginning. Only a value outside the four enum members
        /// reaches the throw.
        /// </summary>
        private void SetBundleTypeState(bool _setValue)
        {
            switch (Bundle)
            {
                case BundleType.Voice:
                    PersonalDashboardContainerFragment.IsPieVoice = _setValue;
                    break;
                case BundleType.Data:
                    PersonalDashboardContainerFragment.IsPieData = _setValue;
                    break;
                case BundleType.Wifi:
                    PersonalDashboardContainerFragment.IsPieWifi = _setValue;
                    break;
                case BundleType.Sms:
                    PersonalDashboardContainerFragment.IsPieSms = _setValue;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(Bundle), "SetBundleTypeState has no bundle");
            }
            pageScrollView.ScrollTo(0, 0);
        }

        /// <summary>
        /// Reads the flag stored by SetBundleTypeState for the same bundle type; all four values
        /// have a case.
        /// </summary>
        private bool GetBundleTypeState()
        {
            switch (Bundle)
            {
                case BundleType.Voice:
                    return PersonalDashboardContainerFragment.IsPieVoice;
                case BundleType.Data:
                    return PersonalDashboardContainerFragment.IsPieData;
                case BundleType.Wifi:
                    return PersonalDashboardContainerFragment.IsPieWifi;
                case BundleType.Sms:
                    return PersonalDashboardContainerFragment.IsPieSms;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(Bundle), "GetBundleTypeState has no bundle");
            }
        }

        public override void OnResume ()
        {
            base.OnResume ();
            // Paired with the removal in OnPause so the handler is attached once while the
            // fragment is resumed and never stacks up.
            _viewPager.PageSelected += ViewPager_PageSelected;
		}

        private void ViewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // Swiping, unlike the arrows, updates only visibility: position 1 hides the usage
            // section, any other position shows it.
            usageContent.Visibility = (e.Position == 1) ? ViewStates.Gone : ViewStates.Visible;
        }

        public override void OnPause()
        {
            base.OnPause();
            _viewPager.PageSelected -= ViewPager_PageSelected;
        }
    }
}
