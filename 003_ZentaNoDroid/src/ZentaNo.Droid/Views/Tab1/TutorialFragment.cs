/*
 * Runs a swipe-driven tutorial overlay on top of a dashboard-style screen. A touch blocker in the
 * hosting activity turns swipes into view model commands that step forward, step back or close the
 * tutorial. After each step change, LayoutBubble moves a text bubble and a pointer triangle next
 * to the on-screen element for the current step. The fragment inflates its own carousel, bill
 * list, scroll view and tab bar, but it looks up the blocker, bubble, triangle, landing panel and
 * close button in the activity, so the activity layout must contain them. Charts are built once
 * the view model reports its data ready, and completion hides the overlay and finishes the
 * activity.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform.Converters;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Helpers;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	/// <summary>
	/// MvvmCross shows this fragment in the content_frame container of the activity hosting
	/// GenericContainerViewModel.
	/// </summary>
	[MvxFragment(typeof(GenericContainerViewModel), Resource.Id.content_frame, false)]
	public class TutorialFragment :
		BaseFragment<TutorialViewModel>,
		GenericContainerActivity.IOnBackPressedListener
	{
		/// <summary>
		/// Replaced each time PopulateCharts runs, so it only ever holds the latest chart adapter.
		/// </summary>
		DashboardChartAdapter adapter;
		ViewPager _carousel;
		MvxRecyclerView _detailedBillList;
		RelativeLayout _clickBlocker;
		View _triangleUp;
		/// <summary>
		/// Bubble height with its text lines removed, measured once, so LayoutBubble can rebuild
		/// the height for any line count by adding LineCount times LineHeight.
		/// </summary>
		int _bubbleHeightNoLines;
		PrirodexTextView _tutorialBubble;
		ScrollView _scrollView;
		TabLayout _tabLayout;
		RelativeLayout _tutorialLanding;
		ImageButton _closeButton;
		View _rootView;
		/// <summary>
		/// The touch and click handlers are stored so OnDestroyView can remove the same delegate
		/// instances; a new lambda there would not match and would leave the subscription attached.
		/// </summary>
		EventHandler<View.TouchEventArgs> _touchHandler;
		EventHandler _closeHandler;
		/// <summary>
		/// Pixel coordinates of the current gesture: _x1/_y1 at touch-down, _x2/_y2 at touch-up,
		/// all reset to zero after every touch-up.
		/// </summary>
		float _x1, _x2;
		float _y1, _y2;

		protected override int FragmentId => Resource.Layout.tutorial_fragment;

		/// <summary>
		/// The activity calls this only between OnResume and OnPause, while the fragment is
		/// registered as its back-press listener, so Back closes the tutorial.
		/// </summary>
		public void HandleBackPress()
		{
			ViewModel.CloseTutorialCommand.Execute();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The fragment's own widgets are searched in this view, while the overlay widgets are
			// taken from Activity because they sit outside the fragment's layout.
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			HasOptionsMenu = true;

			_rootView = view;
			_detailedBillList = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
			_carousel = view.FindViewById<ViewPager>(Resource.Id.carousel);
			// The ViewPager keeps up to three pages on each side of the current page alive instead
			// of destroying them.
			_carousel.OffscreenPageLimit = 3;
			_clickBlocker = Activity.FindViewById<RelativeLayout>(Resource.Id.tutorial_blocker);
			_triangleUp = Activity.FindViewById<View>(Resource.Id.triangle_up);
			_tutorialBubble = Activity.FindViewById<PrirodexTextView>(Resource.Id.tutorial_bubble);
			// Measure(0, 0) passes UNSPECIFIED measure specs, so the bubble reports its natural
			// size before layout. For example, a measured height of 120 px with a 40 px line
			// height gives a base of 80, and a three-line step then gets 80 + 3 * 40 = 200.
			_tutorialBubble.Measure(0, 0);
			_bubbleHeightNoLines = _tutorialBubble.MeasuredHeight - _tutorialBubble.LineHeight;
			_scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);
			_tutorialLanding = Activity.FindViewById<RelativeLayout>(Resource.Id.landing_layout);
			_tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
			_closeButton = Activity.FindViewById<ImageButton>(Resource.Id.close_button);
			// The assignment inside the += expression subscribes the lambda and also keeps it in
			// _closeHandler for later removal.
			_closeButton.Click += _closeHandler = (s, e) => { ViewModel.CloseTutorialCommand.Execute(); };
			_detailedBillList.ItemsSource = ViewModel.BillItems;

			var callUsButton = Activity.FindViewById<Android.Support.V7.Widget.AppCompatImageView>(Resource.Id.tab_call_us_button);
			// The activity's call-us button is hidden while the tutorial is shown, and nothing in
			// this class makes it visible again.
			callUsButton.Visibility = ViewStates.Gone;
			var toolbar = Activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			((GenericContainerActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);			

			// This DrawerLayout is never added to a view hierarchy. It only gives the toggle
			// something to attach to, and SyncState then draws the toggle's indicator on the
			// activity toolbar.
			DrawerLayout drawerLayoutToolbar = new DrawerLayout(Activity);
			MvxActionBarDrawerToggle toggleOrigin = new MvxActionBarDrawerToggle(Activity, drawerLayoutToolbar, toolbar, Resource.String.AccessibilityCloseSearch, Resource.String.AccessibilityOpenSearch);
			toggleOrigin.SyncState();
			drawerLayoutToolbar.AddDrawerListener(toggleOrigin);

			// Handles both orders: if the data loaded before the view was created, the charts are
			// built now, and the subscription below rebuilds them whenever DataReadyEvent fires
			// later.
			if (ViewModel.DataReady)
			{
				PopulateCharts();
			}
			ViewModel.DataReadyEvent += OnDataReady;

			ViewModel.TutorialCompletedEvent += OnTutorialCompleted;

			// The tabs must exist before LayoutBubble runs, because the tab steps read
			// GetTabAt(n).CustomView.
			CreateSwipeListener();
            SetupTabLayout();
			LayoutBubble();

			return view;
		}

		void CreateSwipeListener()
		{
			// Only Down and Up are handled, so a gesture counts only by its start and end points,
			// whatever path it takes in between.
			_clickBlocker.Touch += _touchHandler = (s, e) =>
			{
				if (e.Event.Action == MotionEventActions.Down)
				{
					_x1 = e.Event.GetX();
					_y1 = e.Event.GetY();
				}
				if (e.Event.Action == MotionEventActions.Up)
				{
					_x2 = e.Event.GetX();
					_y2 = e.Event.GetY();

					// Thresholds are raw pixels, not dp. For example, down at (500, 300) and up at
					// (250, 320) gives dx = 250 and dy = 20; dx passes 200 and is larger, so it is
					// a horizontal swipe, and since x fell it advances to the next step.
					if (Math.Abs(_x1 - _x2) > 200 || Math.Abs(_y1 - _y2) > 200) // min swipe distance.
					{
						// A vertical swipe only acts when it moves upward (y falls), and then
						// closes the tutorial; downward swipes do nothing. When dx equals dy, the
						// else-branch treats the swipe as horizontal.
						if (Math.Abs(_x1 - _x2) < Math.Abs(_y1 - _y2)) // Vertical Swipe
						{
							if (_y1 > _y2)
							{
								ViewModel.CloseTutorialCommand.Execute();
							}
						}
						else if (_x1 > _x2)
						{
							ViewModel.NextTutorialStepCommand.Execute();
							// LayoutBubble reads ViewModel.CurrentTutorialStep, so it is called
							// after the command to place the bubble for the step the command
							// leaves current.
							LayoutBubble();
						}

						else
						{
							ViewModel.PreviousTutorialStepCommand.Execute();
							LayoutBubble();
						}
					}

					// The reset keeps a later Up with no matching Down from reusing stale start
					// coordinates.
					_x1 = _x2 = _y1 = _y2 = 0;
				}
			};
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// These are the undo of each subscription made in OnCreateView. Without them, the view
			// model and the activity views would keep calling into this fragment after its view is
			// gone.
			ViewModel.DataReadyEvent -= OnDataReady;
			ViewModel.TutorialCompletedEvent -= OnTutorialCompleted;
			_clickBlocker.Touch -= _touchHandler;
			_closeButton.Click -= _closeHandler;
		}

		void OnDataReady(object sender, EventArgs e)
		{
			PopulateCharts();
		}

		void OnTutorialCompleted(object sender, EventArgs e)
		{
			// The blocker and landing panel belong to the activity, so they are hidden here before
			// the activity is finished.
			_clickBlocker.Visibility = ViewStates.Gone;
			_tutorialLanding.Visibility = ViewStates.Gone;
			Activity.Finish();
		}

		public override void OnResume()
		{
			base.OnResume();
			// The blocker catches touches across the activity, so it is shown only while this
			// fragment is resumed and hidden again in OnPause.
			_clickBlocker.Visibility = ViewStates.Visible;
			((GenericContainerActivity)Activity).SetOnBackPressedListener(this);
		}

		public override void OnPause()
		{
			base.OnPause();
			_clickBlocker.Visibility = ViewStates.Gone;
			((GenericContainerActivity)Activity).ClearOnBackPressedListener();
		}

		void LayoutBubble()
		{
			View view;
			int[] location = new int[2];
			// Targets for the UsageChart and UsageHistoryButton steps are searched only inside the
			// carousel's first child view, not the whole fragment.
			ViewGroup vg = (ViewGroup)_carousel.GetChildAt(0);

			_tutorialBubble.Text = ViewModel.CurrentTutorialStep.StepCopy();
			// bubbleHeight is used only by the steps that place the bubble above its target, where
			// the bubble's bottom must end just above the triangle.
			var bubbleHeight = _bubbleHeightNoLines + (_tutorialBubble.LineCount * _tutorialBubble.LineHeight);	
			// Every element gets its default visibility first, and the switch then overrides it
			// for the landing step and for unknown steps.
			_triangleUp.Visibility = ViewStates.Visible;
			_tutorialBubble.Visibility = ViewStates.Visible;
			_tutorialLanding.Visibility = ViewStates.Gone;
			_closeButton.Visibility = ViewStates.Visible;

			// Most cases follow one pattern: get the target's window position, centre the triangle
			// on the target, and put the bubble on the triangle's far side. Every Y also subtracts
			// 25 dp. For example, at density 2, a target at (300, 900) sized 200×60 with a 40 px
			// wide triangle gives a UsageChart triangle X of 300 + 100 - 20 = 380 and Y of 900 +
			// 60 - 50 = 910.
			switch (ViewModel.CurrentTutorialStep)
			{
				case DashboardTutorialStep.TutorialLanding:
					_triangleUp.Visibility = ViewStates.Gone;
					_tutorialBubble.Visibility = ViewStates.Gone;
					_tutorialLanding.Visibility = ViewStates.Visible;
					_closeButton.Visibility = ViewStates.Gone;
					break;
				case DashboardTutorialStep.Hamburger:
					// The Hamburger step has no target view and uses fixed dp positions. The
					// triangle Y works out to 60 - 5 - 25 = 30 dp.
					_triangleUp.SetX(TypedValue.ApplyDimension(ComplexUnitType.Dip, 13, Resources.DisplayMetrics));
					_triangleUp.SetY(TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(TypedValue.ApplyDimension(ComplexUnitType.Dip, 8, Resources.DisplayMetrics));
					_tutorialBubble.SetY(TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics) + _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.ProductSelection:
					view = _rootView.FindViewById<View>(Resource.Id.view_all_products);
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + (view.Width / 2) - (_triangleUp.Width / 2) + TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics));
					_triangleUp.SetY(location[1] + view.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + (view.Width / 2) + TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] + view.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics) + _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.UsageChart:
					view = vg.FindViewById<View>(Resource.Id.see_all_internet);
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
					_triangleUp.SetY(location[1] + view.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] + view.Height + _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.UsageHistoryButton:	
					// The scroll view is reset to its top and the triangle to 0°, so the triangle
					// points at a target below the bubble's top.
					_scrollView.ScrollTo(0, 0);
					_triangleUp.Rotation = 0f;
					view = vg.FindViewById<View>(Resource.Id.broadband_adhoc_button);
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2 + TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics));
					_triangleUp.SetY(location[1] + view.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2 + TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 150, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] + view.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics) + _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.DetailedBillButton:
					// Scrolling to the view's own height moves it as far down as it goes. Rotating
					// the triangle by 180° flips it to point downward, and the bubble is stacked
					// above it: Y = target top - triangle height - bubble height - 25 dp.
					_scrollView.ScrollTo(0, _scrollView.Height);
					// Only the UsageHistoryButton and DetailedBillButton steps set Rotation, so
					// the later steps keep whatever rotation was last applied.
					_triangleUp.Rotation = 180f;
					view = _rootView.FindViewById<View>(Resource.Id.add_new_payg_bundle_button);
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 + _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 190, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.PayNowButton:
					view = _rootView.FindViewById<View>(Resource.Id.buy_hsi_package_button);
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 + _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 190, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.DashboardTab:
					// Tab indexes 0 to 4 rely on SetupTabLayout having added the tabs in
					// LoggedInTab order.
					view = _tabLayout.GetTabAt(0).CustomView;
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + (view.Width / 2) - (_triangleUp.Width / 2));
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + (view.Width / 2) - (_triangleUp.Width / 2) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.ProductTab:
					view = _tabLayout.GetTabAt(1).CustomView;
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + (view.Width / 2) - (_triangleUp.Width / 2));
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + (view.Width / 2) - (_triangleUp.Width / 2) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.AccountTab:
					view = _tabLayout.GetTabAt(2).CustomView;
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.HelpTab:
					view = _tabLayout.GetTabAt(3).CustomView;
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 + _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 190, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				case DashboardTutorialStep.ShopTab:
					view = _tabLayout.GetTabAt(4).CustomView;
					view.GetLocationInWindow(location);
					_triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
					_triangleUp.SetY(location[1] - _triangleUp.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					_tutorialBubble.SetX(location[0] + view.Width / 2 + _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 190, Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] - _triangleUp.Height - bubbleHeight - TypedValue.ApplyDimension(ComplexUnitType.Dip, 25, Resources.DisplayMetrics));
					break;
				default:
					// For any step not listed, the bubble, triangle and close button are hidden.
					// The landing panel is already hidden above, so only the blocker stays
					// visible.
					_triangleUp.Visibility = ViewStates.Gone;
					_tutorialBubble.Visibility = ViewStates.Gone;
					_closeButton.Visibility = ViewStates.Gone;
					break;
			}
		}

		void PopulateCharts()
		{
			// Each chart model item becomes one ProgressChartFragment page, built from the item's
			// SelectedChart value and the item itself.
			List<MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo> chartFragments = new List<MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo>();
			foreach (var chart in ViewModel.ChartModel)
			{
				chartFragments.Add(new MvvmCross.Droid.Support.V4.MvxCachingFragmentStatePagerAdapter.FragmentInfo(chart.SelectedChart, typeof(ProgressChartFragment), chart, null));
			}
			// A new adapter is built on every call, so a repeated DataReadyEvent rebuilds all
			// pages from the current ChartModel.
			adapter = new DashboardChartAdapter(Activity, ChildFragmentManager, chartFragments);
			_carousel.Adapter = adapter;

			// The starting page follows a fixed priority: Internet, then Call, then SMS, then
			// Local, each time the first match. For example, models [Call, SMS, Internet] open on
			// index 2. With none of these types, the pager stays on its default page.
			if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Internet))
			{
				_carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Internet)), true);
			}
			else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Call))
			{
				_carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Call)), true);
			}
			else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.SMS))
			{
				_carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.SMS)), true);
			}
			else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Local))
			{
				_carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Local)), true);
			}
		}

		void SetupTabLayout()
		{
			// The tabs are added in LoggedInTab order, because CreateGlobalNavTabWithText fetches
			// each tab by its position right after appending it. Dashboard is then marked active.
			CreateGlobalNavTabWithText((int)LoggedInTab.Dashboard, Resource.Layout.global_nav_item, Resource.Drawable.ic_dashboard, Resource.String.dashboard_tab_title);
			CreateGlobalNavTabWithText((int)LoggedInTab.Products, Resource.Layout.global_nav_item, Resource.Drawable.ic_products, Resource.String.products_tab_title);
			CreateGlobalNavTabWithText((int)LoggedInTab.Accounts, Resource.Layout.global_nav_item, Resource.Drawable.ic_accounts, Resource.String.accounts_tab_title);
			CreateGlobalNavTabWithText((int)LoggedInTab.GetHelp, Resource.Layout.global_nav_item, Resource.Drawable.ic_help, Resource.String.get_help_tab_title);
			CreateGlobalNavTabWithText((int)LoggedInTab.Shop, Resource.Layout.global_nav_item, Resource.Drawable.ic_shop, Resource.String.shop_tab_title);
			UpdateGlobalNavTabState((int)LoggedInTab.Dashboard, Resource.Drawable.ic_dashboard_active, true);
		}

		/// <summary>
		/// Swaps the tab's icon and sets its text colour and font for the active or inactive state.
		/// The tab strip is scrolled to the tab only when it becomes active.
		/// </summary>
		protected void UpdateGlobalNavTabState(int position, int imageResourceId, bool active)
		{
			if (null != _tabLayout)
			{
				var tab = _tabLayout.GetTabAt(position);
				var imageView = tab.CustomView.FindViewById<ImageView>(Resource.Id.tab_img);
				imageView?.SetImageResource(imageResourceId);
				if (active)
					_tabLayout?.SetScrollPosition(position, 0f, true);
				var textView = tab.CustomView.FindViewById<TextView>(Resource.Id.tab_txt);
				textView?.SetTextColor(GetTabStateColour(active));
				textView?.SetTypeface(GetTabStateTypeface(active), Android.Graphics.TypefaceStyle.Normal);
			}
		}

		protected void CreateGlobalNavTabWithText(int position, int tabLayoutResourceId, int imageResourceId, int titleResourceId)
		{
			// The tab is appended at the end and then fetched by position. This finds the new tab
			// only when calls are made in position order starting from an empty layout.
			_tabLayout.AddTab(_tabLayout.NewTab());
			TabLayout.Tab tab;
			tab = _tabLayout.GetTabAt(position);
			tab.SetCustomView(tabLayoutResourceId);

			var imageView = tab?.CustomView.FindViewById<ImageView>(Resource.Id.tab_img);
			imageView.SetImageResource(imageResourceId);
			var textView = tab.CustomView.FindViewById<TextView>(Resource.Id.tab_txt);
			textView.SetText(Resources.GetString(titleResourceId), TextView.BufferType.Spannable);
			// Position 4 is the Shop tab. Its colour resource is read as text and parsed, then
			// used as the tab's background.
			if (position == 4)
			{
				var colourString = Resources.GetString(Resource.Color.shop_tab_background);
				tab.CustomView.SetBackgroundColor(Android.Graphics.Color.ParseColor(colourString));
			}
		}

		/// <summary>
		/// Active tabs use tab_txt_active, and every other state uses greyscale_60, both resolved
		/// through the activity context.
		/// </summary>
		Android.Graphics.Color GetTabStateColour(bool active)
		{
			if (active)
				return new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.tab_txt_active));
			return new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.greyscale_60));
		}

		/// <summary>
		/// A new Typeface is created from the asset file on every call. The active state gets the
		/// bold file and every other state the regular one.
		/// </summary>
		Android.Graphics.Typeface GetTabStateTypeface(bool active)
		{
			if (active)
				return Android.Graphics.Typeface.CreateFromAsset((Activity).Assets, "fonts/Prirodex123-Bold.ttf");
			return Android.Graphics.Typeface.CreateFromAsset((Activity).Assets, "fonts/Prirodex123-Regular.ttf");
		}

		/// <summary>
		/// For each row, it builds a binding context from the parent's context and this adapter's
		/// inflater holder, then wraps the inflated view in TutorialDetailedBillViewHolder.
		/// </summary>
		public class TutorialBillAdapter :
			MvxRecyclerAdapter
		{
			public TutorialBillAdapter(IMvxAndroidBindingContext bindingContext) :
				base(bindingContext)
			{
			}

			public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(
			ViewGroup parent, int viewType)
			{
				var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
				var viewHolder = InflateViewForHolder(parent, viewType, bindingContext);
				return new TutorialDetailedBillViewHolder(viewHolder, bindingContext);
			}
		}

		public class TutorialDetailedBillViewHolder :
			MvxRecyclerViewHolder
		{
			/// <summary>
			/// DelayBind defers the bindings until the holder gets its data context. Each row's
			/// title is shown upper-cased through StringToUpperConverter, and Amount is bound to
			/// the currency view.
			/// </summary>
			public TutorialDetailedBillViewHolder(View itemView, IMvxAndroidBindingContext context)
				: base(itemView, context)
			{
				this.DelayBind(() =>
				{
					var titleView = itemView.FindViewById<PrirodexTextView>(Resource.Id.text_view_title);
					var amountView = itemView.FindViewById<CurrencyTextView>(Resource.Id.text_view_amount);

					var set = this.CreateBindingSet<TutorialDetailedBillViewHolder, DashboardBillItem>();

					set.Bind(titleView).For(v => v.Text).To(vm => vm.Title).WithConversion(new StringToUpperConverter());
					set.Bind(amountView).For(v => v.Amount).To(vm => vm.Amount);

					set.Apply();
				});
			}
		}

		/// <summary>
		/// The values double as tab positions in the TabLayout. TrackIssue (5) has no tab created
		/// in SetupTabLayout.
		/// </summary>
		enum LoggedInTab
		{
			Dashboard = 0,
			Products = 1,
			Accounts = 2,
			GetHelp = 3,
			Shop = 4,
			TrackIssue = 5,
		}
	}
}
