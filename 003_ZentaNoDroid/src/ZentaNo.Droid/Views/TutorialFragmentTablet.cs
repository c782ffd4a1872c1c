/*
 * Runs a swipe-driven tutorial over the dashboard. OnCreateView looks up the overlay views in the
 * host activity (click blocker, bubble, triangle pointer, landing panel, close button) and the
 * chart views in its own layout. It subscribes to view-model events and turns touches on the click
 * blocker into next, previous or close commands. After each step change, LayoutBubble moves the
 * bubble and the triangle next to the element that step describes. The data-ready event fills the
 * chart carousel, and the tutorial-completed event hides the overlay and navigates to the
 * dashboard. The resume, pause and destroy-view overrides show or hide the blocker, register or
 * clear the back-press listener, and detach the stored handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Helpers;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;
using Android.Graphics;
using Android.Util;
using MvvmCross.Core.Navigation;
using Android.Support.Design.Widget;


namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.dashboard_content, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.dashboard_content, false)]
    public class TutorialFragmentTablet : BaseFragment<TutorialViewModel>, LoggedInTabActivityTablet.IOnBackPressedListener, ONNETTabActivityTablet.IOnBackPressedListener
    {
        DashboardChartAdapter adapter;

        ViewPager _carousel;
        MvxRecyclerView _detailedBillList;

        PrirodexTextView _productFriendlyName;
        RelativeLayout _clickBlocker;
        View _triangleUp;
        /// <summary>
        /// Height of the measured bubble minus one line height, i.e. everything except its text
        /// lines; LayoutBubble adds LineCount × LineHeight back to get the full height.
        /// </summary>
        int _bubbleHeightNoLines;
        PrirodexTextView _tutorialBubble;
        ScrollView _scrollView;
        TabLayout _tabLayout;
        RelativeLayout _tutorialLanding;
        ImageButton _closeButton;
        View _rootView;
        /// <summary>
        /// Both handlers are kept in fields so that OnDestroyView can remove the exact delegates
        /// that were attached.
        /// </summary>
        EventHandler<View.TouchEventArgs> _touchHandler;
        EventHandler _closeHandler;

        protected override int FragmentId
        {
            get { return Resource.Layout.fragment_tutorial_tablet; }
        }

        /// <summary>
        /// Back closes the tutorial, the same as the close button and an upward swipe.
        /// </summary>
        public void HandleBackPress()
        {
            ViewModel.CloseTutorialCommand.Execute();
        }

        /// <summary>
        /// Touch-down and touch-up coordinates of the current swipe on the click blocker; reset to
        /// zero after each touch-up.
        /// </summary>
        private float _x1, _x2, _y1, _y2;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			HasOptionsMenu = true;

            _rootView = view;
            _productFriendlyName = view.FindViewById<PrirodexTextView>(Resource.Id.product_name);
            _detailedBillList = view.FindViewById<MvxRecyclerView>(Resource.Id.detailedBillList);

            _carousel = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            // ViewPager keeps up to three pages on each side of the current one alive, so the
            // first child searched by LayoutBubble stays attached while the user pages.
            _carousel.OffscreenPageLimit = 3;

            // The blocker, triangle, bubble, landing panel and close button are looked up in the
            // activity, not in this fragment's view, because they belong to the activity's
            // overlay.
            _clickBlocker = Activity.FindViewById<RelativeLayout>(Resource.Id.ClickBlocker);

            _triangleUp = Activity.FindViewById<View>(Resource.Id.TriangleUpTutorial);

            _tutorialBubble = Activity.FindViewById<PrirodexTextView>(Resource.Id.TutorialBubble);
            // Measure(0, 0) uses unspecified specs. For example, if it measures 80 px with a 30 px
            // line height, _bubbleHeightNoLines is 50; a later three-line bubble then counts as 50
            // + 3 × 30 = 140 px.
            _tutorialBubble.Measure(0, 0);
            _bubbleHeightNoLines = _tutorialBubble.MeasuredHeight - _tutorialBubble.LineHeight;

            _scrollView = view.FindViewById<ScrollView>(Resource.Id.ScrollView);
            _tutorialLanding = Activity.FindViewById<RelativeLayout>(Resource.Id.TutorialLanding);
            _closeButton = Activity.FindViewById<ImageButton>(Resource.Id.CloseButton);
            // The lambda is stored in _closeHandler as it is subscribed, so the same instance can
            // be unsubscribed in OnDestroyView.
            _closeButton.Click += _closeHandler = (s, e) =>
            {
                ViewModel.CloseTutorialCommand.Execute();
            };

            // Exact type comparison: a subclass of either activity matches neither branch, and
            // _tabLayout then stays null.
            if(Activity.GetType() == typeof(LoggedInTabActivityTablet))
            {
                _tabLayout = ((LoggedInTabActivityTablet)Activity).GlobalNavTabLayout;
            }
            else if (Activity.GetType() == typeof(ONNETTabActivityTablet))
            {
                _tabLayout = ((ONNETTabActivityTablet)Activity).GlobalNavTabLayout;
            }

            _productFriendlyName.Text = ViewModel.ProductFriendlyName;
            _detailedBillList.ItemsSource = ViewModel.BillItems;

            // Charts are built now if the data has already arrived; otherwise the DataReadyEvent
            // subscription below builds them later. If both happen, PopulateCharts runs twice and
            // the second adapter replaces the first.
            if (ViewModel.DataReady)
            {
                PopulateCharts();
            }

            ViewModel.DataReadyEvent += OnDataReady;

            ViewModel.TutorialCompletedEvent += OnTutorialCompleted;

            CreateSwipeListener();
            // Positions the overlay for the view model's current step as soon as the view is
            // created, before any swipe.
            LayoutBubble();

            // Puts a dashboard navigation fragment, built with the view model's IsOnnet flag, into
            // NavigationFrame under the tag "lhsTutorialNavigation", replacing whatever that frame
            // held.
            FragmentManager.BeginTransaction().Replace(
                NavigationFrame,
                new DashboardNavigationFragmentTablet(ViewModel.IsOnnet),
                "lhsTutorialNavigation")
                .Commit();

            return view;
        }

        private void CreateSwipeListener()
        {
            // Swipes are read from the click blocker, which covers the dashboard while the
            // tutorial is resumed; the handler is stored for removal in OnDestroyView.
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

                    float deltaX = Math.Abs(_x1 - _x2);
                    float deltaY = Math.Abs(_y1 - _y2);

                    //Basically the swipe needs to be at least 200 pixels in order to register
                    if (Math.Abs(_x1 - _x2) > 200 || Math.Abs(_y1 - _y2) > 200)
                    {
                        //Direction of the swipe
                        if (Math.Abs(_x1 - _x2) < Math.Abs(_y1 - _y2))
                        {
                            //Vertical swipe
                            if (_y1 > _y2)
                            {
                                //swipe up, aka closing the tutorial
                                ViewModel.CloseTutorialCommand.Execute();
                            }
                        }
                        else
                        {
                            //Horizontal swipe
                            //Next Screen of a step
                            if (_x1 > _x2)
                            {
                                ViewModel.NextTutorialStepCommand.Execute();
                                // The bubble is laid out again after each step command so that it
                                // follows the new CurrentTutorialStep.
                                LayoutBubble();
                            }
                            //Previous screen of a step
                            else
                            {
                                ViewModel.PreviousTutorialStepCommand.Execute();
                                LayoutBubble();
                            }
                        }

                    }
                    // Clearing the coordinates means a touch-up without a recorded touch-down is
                    // measured from (0, 0).
                    _x1 = 0;
                    _x2 = 0;
                    _y1 = 0;
                    _y2 = 0;
                }
            };
        }


        public override void OnResume()
        {
            base.OnResume();
            // The blocker is visible only while the fragment is resumed, and that is also when
            // this fragment receives back presses.
            _clickBlocker.Visibility = ViewStates.Visible;
            if (Activity.GetType() == typeof(LoggedInTabActivityTablet))
            {
                ((LoggedInTabActivityTablet)Activity).SetOnBackPressedListener(this);
            }
            else if(Activity.GetType() == typeof(ONNETTabActivityTablet))
            {
                ((ONNETTabActivityTablet)Activity).SetOnBackPressedListener(this);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // Mirrors OnResume: it hides the blocker and clears the back-press listener on the
            // same exact activity types.
            _clickBlocker.Visibility = ViewStates.Gone;
            if (Activity.GetType() == typeof(LoggedInTabActivityTablet))
            {
                ((LoggedInTabActivityTablet)Activity).ClearOnBackPressedListener();
            }
            else if (Activity.GetType() == typeof(ONNETTabActivityTablet))
            {
                ((ONNETTabActivityTablet)Activity).ClearOnBackPressedListener();
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Detaching the view-model events and view handlers stops the view model and the
            // activity's views from calling back into this fragment after its view is gone.
            ViewModel.DataReadyEvent -= OnDataReady;
            ViewModel.TutorialCompletedEvent -= OnTutorialCompleted;
            _clickBlocker.Touch -= _touchHandler;
            _closeButton.Click -= _closeHandler;
        }

        private void OnDataReady(object sender, EventArgs e)
        {
            PopulateCharts();
        }

        private void OnTutorialCompleted(object sender, EventArgs e)
        {
            // Hides the whole overlay before navigating; the triangle, bubble and close button are
            // left as they were.
            _clickBlocker.Visibility = ViewStates.Gone;
            _tutorialLanding.Visibility = ViewStates.Gone;
            ViewModel.NavigateToDashboardCommand.Execute();
        }

        void LayoutBubble()
        {
            // GetLocationInWindow fills this array with the target's window x at index 0 and y at
            // index 1; each case then places the triangle and bubble relative to that point.
            int[] location = new int[2];

            // The first child of the carousel is the search root for the UsageChart and
            // UsageHistoryButton targets.
            ViewGroup firstScreen = (ViewGroup)_carousel.GetChildAt(0);
            View frag1;


            // The step's copy is set before bubbleHeight is computed from LineCount. bubbleHeight
            // is used only by the two steps that place the bubble above its target.
            _tutorialBubble.Text = ViewModel.CurrentTutorialStep.StepCopy();
            int bubbleHeight = _bubbleHeightNoLines + _tutorialBubble.LineCount * _tutorialBubble.LineHeight;

            // Every step starts from these defaults (pointer, bubble and close button shown,
            // landing hidden), and the cases below override them.
            _triangleUp.Visibility = ViewStates.Visible;
            _tutorialBubble.Visibility = ViewStates.Visible;
            _tutorialLanding.Visibility = ViewStates.Gone;
            _closeButton.Visibility = ViewStates.Visible;

            switch (ViewModel.CurrentTutorialStep)
            {
                // The landing step shows only the landing panel; the pointer, bubble and close
                // button are hidden.
                case DashboardTutorialStep.TutorialLanding:
                    _triangleUp.Visibility = ViewStates.Gone;
                    _tutorialBubble.Visibility = ViewStates.Gone;
                    _tutorialLanding.Visibility = ViewStates.Visible;
                    _closeButton.Visibility = ViewStates.Gone;
                    break;
                case DashboardTutorialStep.Hamburger:
                    // The hamburger step uses fixed positions: the triangle at 22 dip across and
                    // 55 dip down, and the bubble at 10 dip across, directly below the triangle.
                    _triangleUp.SetX(TypedValue.ApplyDimension(ComplexUnitType.Dip, 22, Context.Resources.DisplayMetrics));
                    _triangleUp.SetY(TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Context.Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Context.Resources.DisplayMetrics));

                    _tutorialBubble.SetX(TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Context.Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Context.Resources.DisplayMetrics) + (_triangleUp.Height));
                    break;
				case DashboardTutorialStep.ProductSelection:

					frag1 = _rootView.FindViewById<View>(Resource.Id.productRecommendation);
					frag1.GetLocationInWindow(location);
					// The triangle is centred under the product recommendation view and shifted 4
					// dip right. The bubble's left edge is 100 dip left of that same shifted
					// centre, and its top is just below the triangle.
					_triangleUp.SetX(location[0] + (frag1.Width / 2) - (_triangleUp.Width / 2) + TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Context.Resources.DisplayMetrics));
					_triangleUp.SetY(location[1] + frag1.Height);

					_tutorialBubble.SetX(location[0] + frag1.Width / 2 + TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Context.Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Context.Resources.DisplayMetrics));
					_tutorialBubble.SetY(location[1] + frag1.Height + _triangleUp.Height);
					break;
                case DashboardTutorialStep.UsageChart:
                    frag1 = firstScreen.FindViewById<View>(Resource.Id.cardMoreBill);
                    frag1.GetLocationInWindow(location);

                    _triangleUp.SetX(location[0] + (frag1.Width / 2) - (_triangleUp.Width / 2));
                    _triangleUp.SetY(location[1] + frag1.Height);

                    _tutorialBubble.SetX(location[0] + (frag1.Width / 2) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] + frag1.Height + (_triangleUp.Height));
                    break;
                case DashboardTutorialStep.UsageHistoryButton:
                    // Scrolls to the top and points the triangle up again, because the
                    // DetailedBillButton step may have left it rotated by 180.
                    _scrollView.ScrollTo(0, 0);
                    _triangleUp.Rotation = 0;
                    frag1 = firstScreen.FindViewById<View>(Resource.Id.card_more_bill_detail);
                    frag1.GetLocationInWindow(location);

                    _triangleUp.SetX((float)(location[0] + frag1.Width / 2 - _triangleUp.Width / 2 + TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Context.Resources.DisplayMetrics)));
                    _triangleUp.SetY((float)(location[1] + frag1.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Context.Resources.DisplayMetrics)));

                    // The bubble's left edge lies 150 dip left of the triangle's left edge; both
                    // are raised 5 dip so they overlap the target's bottom edge.
                    _tutorialBubble.SetX((float)(location[0] + frag1.Width / 2 - _triangleUp.Width / 2 + TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Context.Resources.DisplayMetrics) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 150, Context.Resources.DisplayMetrics)));
                    _tutorialBubble.SetY((float)(location[1] + frag1.Height - TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Context.Resources.DisplayMetrics) + _triangleUp.Height));
                    break;
                case DashboardTutorialStep.DetailedBillButton:
                    // Scrolls to the bottom and flips the triangle to point down. The pointer sits
                    // above the header and the bubble above the pointer. For example, with a
                    // header top of 900, a 20 px triangle and a 140 px bubble, the bubble's top is
                    // 740.
                    _scrollView.ScrollTo(0, _scrollView.Height);

                    _triangleUp.Rotation = 180;
                    frag1 = _rootView.FindViewById<View>(Resource.Id.HTBHeader);
                    frag1.GetLocationInWindow(location);

                    _triangleUp.SetX(location[0] + (frag1.Width / 2) - (_triangleUp.Width / 2));
                    _triangleUp.SetY(location[1] - _triangleUp.Height);

                    // The bubble's left edge is 290 dip left of the triangle's right edge, so the
                    // bubble extends leftwards from the pointer.
                    _tutorialBubble.SetX(location[0] + frag1.Width / 2 + (_triangleUp.Width / 2) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 290, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] - (_triangleUp.Height) - bubbleHeight);
                    break;
                case DashboardTutorialStep.PayNowButton:
                    frag1 = _rootView.FindViewById<View>(Resource.Id.AOHeader);
                    _triangleUp.Rotation = 180;
                    frag1.GetLocationInWindow(location);

                    _triangleUp.SetX(location[0] + (frag1.Width / 2) - (_triangleUp.Width / 2));
                    _triangleUp.SetY(location[1] - _triangleUp.Height);

                    _tutorialBubble.SetX(location[0] + frag1.Width / 2 + (_triangleUp.Width / 2) - TypedValue.ApplyDimension(ComplexUnitType.Dip, 290, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] - (_triangleUp.Height) - bubbleHeight);
                    break;
                case DashboardTutorialStep.DashboardTab:
                    // The tab steps point at tab custom views 0 to 4 in order, so the tab layout
                    // needs at least five tabs with custom views.
                    var view = _tabLayout.GetTabAt(0).CustomView;
                    _triangleUp.Rotation = 0;
                    view.GetLocationInWindow(location);
                    _triangleUp.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2);
                    _triangleUp.SetY(location[1] + view.Height);

                    _tutorialBubble.SetX(location[0] + view.Width / 2 - _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] + view.Height + _triangleUp.Height);
                    break;
                case DashboardTutorialStep.ProductTab:
                    // Rotation is not set for this step or the later tab steps, so the triangle
                    // keeps the rotation left by the step laid out before.
                    var view1 = _tabLayout.GetTabAt(1).CustomView;

                    view1.GetLocationInWindow(location);
                    _triangleUp.SetX(location[0] + view1.Width / 2 - _triangleUp.Width / 2);
                    _triangleUp.SetY(location[1] + view1.Height);

                    _tutorialBubble.SetX(location[0] + view1.Width / 2 - _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] + view1.Height + _triangleUp.Height);
                    break;
                case DashboardTutorialStep.AccountTab:
                    var view2 = _tabLayout.GetTabAt(2).CustomView;

                    view2.GetLocationInWindow(location);
                    _triangleUp.SetX(location[0] + view2.Width / 2 - _triangleUp.Width / 2);
                    _triangleUp.SetY(location[1] + view2.Height);

                    _tutorialBubble.SetX(location[0] + view2.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] + view2.Height + _triangleUp.Height);
                    break;
                case DashboardTutorialStep.HelpTab:
                    var view3 = _tabLayout.GetTabAt(3).CustomView;

                    view3.GetLocationInWindow(location);
                    _triangleUp.SetX(location[0] + view3.Width / 2 - _triangleUp.Width / 2);
                    _triangleUp.SetY(location[1] + view3.Height);

                    // For the last tabs the bubble's left edge is 190 dip left of the triangle's
                    // right edge, which moves the bubble leftwards from the pointer.
                    _tutorialBubble.SetX(location[0] + view3.Width / 2 + _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 190, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] + view3.Height + _triangleUp.Height);
                    break;
                case DashboardTutorialStep.ShopTab:
                    var view4 = _tabLayout.GetTabAt(4).CustomView;

                    view4.GetLocationInWindow(location);
                    _triangleUp.SetX(location[0] + view4.Width / 2 - _triangleUp.Width / 2);
                    _triangleUp.SetY(location[1] + view4.Height);

                    _tutorialBubble.SetX(location[0] + view4.Width / 2 + _triangleUp.Width / 2 - TypedValue.ApplyDimension(ComplexUnitType.Dip, 190, Context.Resources.DisplayMetrics));
                    _tutorialBubble.SetY(location[1] + view4.Height + _triangleUp.Height);
                    break;
                // Any other step hides the pointer, bubble and close button; the landing panel
                // stays hidden from the defaults.
                default:
                    _triangleUp.Visibility = ViewStates.Gone;
                    _tutorialBubble.Visibility = ViewStates.Gone;
                    _closeButton.Visibility = ViewStates.Gone;
                    break;
            }

        }

        void PopulateCharts()
        {
            // Builds one pager entry per chart model, each showing a ProgressChartFragmentTablet
            // for that model, with the model's SelectedChart passed as the first argument.
            var fragments = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>();

            foreach (var model in ViewModel.ChartModel)
            {
                fragments.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo(model.SelectedChart, typeof(ProgressChartFragmentTablet), model, null));
            }

            // A new adapter is created and assigned on every call, replacing any earlier one
            // together with its pages.
            adapter = new DashboardChartAdapter(Activity, ChildFragmentManager, fragments);

            _carousel.Adapter = adapter;

            // Picks the first page to show in this order of preference: mobile data, mobile voice,
            // home voice, analytic. For example, with models [HomeVoice, MobileVoice] the carousel
            // scrolls smoothly to index 1. If none of these types is present, the carousel keeps
            // the page the new adapter starts on.
            if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.MobileData))
            {
                _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.MobileData)), true);
            }
            else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.MobileVoice))
            {
                _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.MobileVoice)), true);
            }
            else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.HomeVoice))
            {
                _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.HomeVoice)), true);
            }
            else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Analytic))
            {
                _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Analytic)), true);
            }
        }

    }
}
