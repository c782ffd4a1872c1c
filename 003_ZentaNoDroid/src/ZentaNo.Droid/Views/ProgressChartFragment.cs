/*
 * Shows one usage chart as a page of a carousel. The fragment finds its child views, binds them to
 * a ProgressChartModel through MvvmCross, and animates the progress bar whenever the bound
 * percentage arrives. Arrow and text buttons move the activity's ViewPager one page back or
 * forward, and the history button runs a view-model command. Click handlers are attached in
 * OnResume and removed in OnPause, so a fragment that resumes repeatedly has each handler attached
 * once.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using ZentaNo.Droid.Controls;
using ZentaNo.Models;
using ZentaNo.Droid.Converters;
using Android.Views.Animations;
using Java.Lang;
using Android.Support.V4.View;
using ZentaNo.Enumerations;
using Android.Animation;

namespace ZentaNo.Droid.Views
{
    public class ProgressChartFragment : BaseFragment<ProgressChartModel>
    {
        /// <summary>
        /// Holds every binding created in Bind, from view properties to ProgressChartModel
        /// properties.
        /// </summary>
        private MvxFluentBindingDescriptionSet<ProgressChartFragment, ProgressChartModel> _bindingSet;
        private ProgressBar _progressBar;
        private PrirodexTextView _selected_usage;
        private PrirodexTextView _amountLeftValue;
        private PrirodexTextView _amountLeftText;
        private PrirodexTextView _amountUsedValue;
        private PrirodexTextView _amountUsedText;
        private TButton _nextItem;
        private TButton _previousItem;
        private TButton _topUp;
        private TextView _nextValue;
        private TextView _previousValue;
        private ImageButton _previousChartArrow;
        private ImageButton _nextChartArrow;
        private ImageButton _historyGraphButton;
        private ViewPager _carousel;
        private ImageView _infiniteUsage;
        public UsageHistoryType ChartType;
        public bool isActive;
        /// <summary>
        /// Last value pushed by the binding. The bar itself is driven by the animation in the
        /// setter, not by reading this field.
        /// </summary>
        private double _progress;

        protected override int FragmentId => Resource.Layout.ProgressChartFragment;

        /// <summary>
        /// Target of the PercentLeft binding. Each set restarts the bar from zero instead of
        /// jumping to the new value.
        /// </summary>
        public double Progress
        {
            get => _progress;

            set
            {
                _progress = value;

				// The animator calls the bar's progress setter by property name. It runs linearly
				// from 0 to ViewModel.PercentLeft over 750 ms, so for PercentLeft 40 the bar
				// climbs 0 to 40 in three quarters of a second, measured against Max.
				ObjectAnimator animation = ObjectAnimator.OfInt(_progressBar, "progress", 0, ViewModel.PercentLeft);
				animation.SetDuration(750);
				animation.SetInterpolator(new LinearInterpolator());
				animation.Start();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view returned by the base class is searched for the child views below and then
            // returned unchanged.
            var ignored = base.OnCreateView(inflater, container, savedInstanceState);

            _progressBar = ignored.FindViewById<ProgressBar>(Resource.Id.progress);
            _selected_usage = ignored.FindViewById<PrirodexTextView>(Resource.Id.selected_text);
            _nextValue = ignored.FindViewById<TextView>(Resource.Id.usage_history_next_value);
            _previousValue = ignored.FindViewById<TextView>(Resource.Id.usage_history_prev_value);
            _nextItem = ignored.FindViewById<TButton>(Resource.Id.usage_history_next);
            _previousItem = ignored.FindViewById<TButton>(Resource.Id.usage_history_prev);
            _topUp = ignored.FindViewById<TButton>(Resource.Id.top_up);
            _amountLeftValue = ignored.FindViewById<PrirodexTextView>(Resource.Id.amount_left_value);
            _amountLeftText = ignored.FindViewById<PrirodexTextView>(Resource.Id.amount_left_type);
            _amountUsedValue = ignored.FindViewById<PrirodexTextView>(Resource.Id.amount_used_value);
            _amountUsedText = ignored.FindViewById<PrirodexTextView>(Resource.Id.amount_used_type);
			_previousChartArrow = ignored.FindViewById<ImageButton>(Resource.Id.arrow_left);
            _nextChartArrow = ignored.FindViewById<ImageButton>(Resource.Id.arrow_right);
            // The carousel is looked up on the hosting activity rather than on this fragment's
            // view, because the pager that holds the chart pages belongs to the activity layout.
            // The activity's view must already contain it when this runs.
            _carousel = Activity.FindViewById<ViewPager>(Resource.Id.view_pager_carousel);
            _infiniteUsage = ignored.FindViewById<ImageView>(Resource.Id.unlimitedUsageImageView);
            _historyGraphButton = ignored.FindViewById<ImageButton>(Resource.Id.historyGraphButton);

            // Must run after all the lookups, since each binding captures the view references
            // stored in the fields above.
            Bind();
            return ignored;
        }

        private void Bind()
        {
            _bindingSet = this.CreateBindingSet<ProgressChartFragment, ProgressChartModel>();
            _bindingSet.Bind<PrirodexTextView>(_selected_usage)
                .For(v => v.Text)
                .To(vm => vm.SelectedChart);
            _bindingSet.Bind<ProgressBar>(_progressBar)
                .For(v => v.Max)
                .To(vm => vm.Max);
            // SecondaryProgress is bound to the same Max, so the secondary track is always drawn
            // full and the animated primary progress shows on top of it.
            _bindingSet.Bind<ProgressBar>(_progressBar)
                .For(v => v.SecondaryProgress)
                .To(vm => vm.Max);
            // Binding to this fragment's own property, not to the bar, routes each PercentLeft
            // change through the animating setter.
            _bindingSet.Bind(this)
                .For(v => v.Progress)
                .To(vm => vm.PercentLeft);
            _bindingSet.Bind<TextView>(_nextValue)
                .For(v => v.Text)
                .To(vm => vm.NextChartValue);
            _bindingSet.Bind<TButton>(_nextItem)
                .For(v => v.Text)
                .To(vm => vm.NextChartText);
            _bindingSet.Bind<TButton>(_previousItem)
                .For(v => v.Text)
                .To(vm => vm.PreviousChartText);
            _bindingSet.Bind<TextView>(_previousValue)
                .For(v => v.Text)
                .To(vm => vm.PreviousChartValue);
            _bindingSet.Bind<PrirodexTextView>(_amountLeftValue)
                .For(v => v.Text)
                .To(vm => vm.AmountRemainingValue);
            _bindingSet.Bind<PrirodexTextView>(_amountLeftText)
                .For(v => v.Text)
                .To(vm => vm.AmountRemainingText);
            _bindingSet.Bind<PrirodexTextView>(_amountUsedText)
                .For(v => v.Text)
                .To(vm => vm.AmountUsedText);
            _bindingSet.Bind<PrirodexTextView>(_amountUsedValue)
                .For(v => v.Text)
                .To(vm => vm.AmountUsedValue);
            // The next and previous controls are hidden on the last and first pages. This keeps
            // the user from being offered a move past either end of the carousel.
            _bindingSet.Bind<TButton>(_nextItem)
                .For(v => v.Visibility)
                .To(vm => vm.IsLast)
                .WithConversion(new DashboardIfTrueInvisibleConverter(), null);
            _bindingSet.Bind<TButton>(_previousItem)
                .For(v => v.Visibility)
                .To(vm => vm.IsFirst)
                .WithConversion(new DashboardIfTrueInvisibleConverter(), null);
            // When IsUnlimited is true, the remaining amount and its label are hidden and the
            // unlimited image is shown. The two converters give opposite visibility for the same
            // flag.
            _bindingSet.Bind<PrirodexTextView>(_amountLeftText)
                .For(v => v.Visibility)
                .To(vm => vm.IsUnlimited)
                .WithConversion(new DashboardIfTrueInvisibleConverter(), null);
            _bindingSet.Bind<PrirodexTextView>(_amountLeftValue)
                .For(v => v.Visibility)
                .To(vm => vm.IsUnlimited)
                .WithConversion(new DashboardIfTrueInvisibleConverter(), null);
            _bindingSet.Bind<ImageView>(_infiniteUsage)
                .For(v => v.Visibility)
                .To(vm => vm.IsUnlimited)
                .WithConversion(new DashboardIfTrueVisibleConverter(), null);
			_bindingSet.Bind<ImageButton>(_previousChartArrow)
		        .For(v => v.Visibility)
		        .To(vm => vm.IsFirst)
		        .WithConversion(new DashboardIfTrueInvisibleConverter(), null);
			_bindingSet.Bind<ImageButton>(_nextChartArrow)
				.For(v => v.Visibility)
				.To(vm => vm.IsLast)
				.WithConversion(new DashboardIfTrueInvisibleConverter(), null);
            _bindingSet.Bind<ImageButton>(_historyGraphButton)
                .For(v => v.Visibility)
                .To(vm => vm.UsageHistoryVisible)
                .WithConversion(new DashboardIfTrueVisibleConverter(), null);
            // With no For, the binding uses the button's default target, so pressing it executes
            // TopUpCommand.
            _bindingSet.Bind<TButton>(_topUp)
                .To(vm => vm.TopUpCommand);

            // No value reaches the views until Apply activates the set.
            _bindingSet.Apply();
        }

        public override void OnResume()
        {
            base.OnResume();

			// Each handler added here is removed in OnPause, so pausing and resuming does not
			// stack duplicate handlers. Both arrows and both text buttons share the two scroll
			// handlers.
			_previousChartArrow.Click += ScrollToPrevious;
            _nextChartArrow.Click += ScrollToNext;
            _nextItem.Click += ScrollToNext;
			_previousItem.Click += ScrollToPrevious;
            _historyGraphButton.Click += NavigateToUsageHistory;
        }

        public override void OnPause()
        {
            base.OnPause();

			_previousChartArrow.Click -= ScrollToPrevious;
            _nextChartArrow.Click -= ScrollToNext;
            _nextItem.Click -= ScrollToNext;
			_previousItem.Click -= ScrollToPrevious;
            _historyGraphButton.Click -= NavigateToUsageHistory;
		}

        /// <summary>
        /// Forwards the click to the view model, which decides where usage history leads.
        /// </summary>
        private void NavigateToUsageHistory(object sender, EventArgs e)
        {
            ViewModel.NavigateToUsageHistoryCommand.Execute();
        }

        private void ScrollToNext(object sender, EventArgs e)
        {
			// Moves one page forward with a smooth scroll. The next controls are hidden on the
			// last page, so a click here normally comes from a page that has a successor.
			var index = _carousel.CurrentItem;
			_carousel.SetCurrentItem(index + 1, true);
        }

        private void ScrollToPrevious(object sender, EventArgs e)
        {
			// Moves one page back with a smooth scroll. From page 2 this requests page 1. The
			// previous controls are hidden on the first page.
			var index = _carousel.CurrentItem;
			_carousel.SetCurrentItem(index - 1, true);
        }
    }
}
