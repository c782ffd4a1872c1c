/*
 * Shared base for the tablet usage panels (voice, data, wifi, SMS). Each subclass names its bundle
 * through Bundle. When the layout has a usage ViewPager, two image buttons switch between page 0
 * and page 1. Each switch records whether the pie view is showing in a static flag on
 * PersonalDashboardContainerFragmentTablet, then scrolls the page back to the top. The donut
 * chart, if present, is raised above its siblings.
 */
using System;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using ZentaNo.Droid.Adapters;
using ZentaNo.Droid.Controls;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    public abstract class PersonalDashboardBaseFragmentTablet<TViewModel> : BaseFragment<TViewModel> where TViewModel : class, IMvxViewModel, ITitleable
    {
        private LinearLayout _usageContent;
        private NestedScrollView _pageScrollView;
        private int _currentView = 1;

        private ViewPager _viewPager;

        /// <summary>
        /// Selects which of the container's static IsPie flags this panel reads and writes.
        /// </summary>
        protected abstract BundleType Bundle { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set before the base creates the view, so the title is not bound for these embedded
            // panels.
            CanBindTitle = false;
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _usageContent = view.FindViewById<LinearLayout>(Resource.Id.personalDashboardUsageContent);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.personal_usage_view_pager);
            _pageScrollView = view.FindViewById<NestedScrollView>(Resource.Id.page_scroll_view);

            // Layouts without personal_usage_view_pager skip the page switching entirely.
            if (_viewPager != null)
            {
                var viewPagerAdapter = new ViewPagerNoFragmentAdapter(_viewPager);
                _viewPager.Adapter = viewPagerAdapter;

                var minimumButton = _viewPager.FindViewById<ImageView>(Resource.Id.minimum_button_usage);
                var pieButton = _viewPager.FindViewById<ImageView>(Resource.Id.pie_button_usage);
                // The minimum button shows page 1 and records false; the pie button shows page 0
                // and records true.
                minimumButton.Click += (s, e) =>
                {
                    _viewPager.SetCurrentItem(1, true);
                    SetBundleTypeState(false);
                };

                pieButton.Click += (s, e) =>
                {
                    _viewPager.SetCurrentItem(0, true);
                    SetBundleTypeState(true);
                };
            }

            var donutView = view.FindViewById<ChartDonut>(Resource.Id.personal_usage_pie_chart);
            // Optional chart; layouts without it just skip this call.
            donutView?.BringToFront();
            return view;
        }

        /// <summary>
        /// The choice is stored in a static flag, so it is shared by every panel of the same bundle
        /// type for the life of the process. Any BundleType value without a case throws.
        /// </summary>
        private void SetBundleTypeState(bool setValue)
        {
            switch (Bundle)
            {
                case BundleType.Voice:
                    PersonalDashboardContainerFragmentTablet.IsPieVoice = setValue;
                    break;

                case BundleType.Data:
                    PersonalDashboardContainerFragmentTablet.IsPieData = setValue;
                    break;

                case BundleType.Wifi:
                    PersonalDashboardContainerFragmentTablet.IsPieWifi = setValue;
                    break;

                case BundleType.Sms:
                    PersonalDashboardContainerFragmentTablet.IsPieSms = setValue;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(Bundle), $"{nameof(SetBundleTypeState)} has no bundle");
            }

            // After a page switch the outer scroll view returns to the top.
            _pageScrollView.ScrollTo(0, 0);
        }

        /// <summary>
        /// Reads back the static pie flag for this panel's bundle, with the same cases and
        /// exception as SetBundleTypeState.
        /// </summary>
        private bool GetBundleTypeState()
        {
            switch (Bundle)
            {
                case BundleType.Voice:
                    return PersonalDashboardContainerFragmentTablet.IsPieVoice;

                case BundleType.Data:
                    return PersonalDashboardContainerFragmentTablet.IsPieData;

                case BundleType.Wifi:
                    return PersonalDashboardContainerFragmentTablet.IsPieWifi;

                case BundleType.Sms:
                    return PersonalDashboardContainerFragmentTablet.IsPieSms;

                default:
                    throw new ArgumentOutOfRangeException(nameof(Bundle), $"{nameof(GetBundleTypeState)} has no bundle");
            }
        }

        protected enum BundleType
        {
            Voice,
            Data,
            Wifi,
            Sms
        }
    }
}
