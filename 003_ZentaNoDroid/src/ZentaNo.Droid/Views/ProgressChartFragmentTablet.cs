/*
 * Shows one usage chart on a tablet: a progress bar animated to the percentage left, the used and
 * remaining amounts, and buttons labelled with the neighbouring charts. OnCreateView looks up the
 * views and then binds them to ProgressChartModel through a single MvvmCross binding set, so view
 * model changes drive the text, the visibility and the progress animation. The carousel ViewPager
 * belongs to the host activity, and the arrow and item buttons move it by one page. Click handlers
 * are attached in OnResume and detached in OnPause, so they work only while the fragment is
 * resumed.
 */
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Controls;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using System;

namespace ZentaNo.Droid.Views
{
    public class ProgressChartFragmentTablet : BaseFragment<ProgressChartModel>
    {
        /// <summary>
        /// Kept in a field so the binding set created in Bind stays referenced for the fragment's
        /// lifetime.
        /// </summary>
        private MvxFluentBindingDescriptionSet<ProgressChartFragmentTablet, ProgressChartModel> _bindingSet;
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

        protected override int FragmentId => Resource.Layout.ProgressChartFragmentTablet;

        private double _progress;
        /// <summary>
        /// Target of the PercentLeft binding, so every change to PercentLeft runs the setter and
        /// restarts the bar animation.
        /// </summary>
        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                // The value is stored only for the getter. The animation reads its end point from
                // ViewModel.PercentLeft.
                _progress = value;
                // ObjectAnimator drives the ProgressBar's "progress" property through its setter.
                // Each run starts from 0, so the bar refills from empty on every update. For
                // example, PercentLeft 40 animates 0 to 40 over 750 ms at a constant rate.
                ObjectAnimator animation = ObjectAnimator.OfInt(_progressBar, "progress", 0, ViewModel.PercentLeft);
                animation.SetDuration(750);
                animation.SetInterpolator(new LinearInterpolator());
                animation.Start();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = base.OnCreateView(inflater, container, savedInstanceState);

            _progressBar = v.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            _selected_usage = v.FindViewById<PrirodexTextView>(Resource.Id.SelectedUsage);
            _nextValue = v.FindViewById<TextView>(Resource.Id.NextValue);
            _previousValue = v.FindViewById<TextView>(Resource.Id.PreviousValue);
            _nextItem = v.FindViewById<TButton>(Resource.Id.NextItem);
            _previousItem = v.FindViewById<TButton>(Resource.Id.PreviousItem);
            _topUp = v.FindViewById<TButton>(Resource.Id.TopUpBtn);
            _amountLeftValue = v.FindViewById<PrirodexTextView>(Resource.Id.AmountRemainingValue);
            _amountLeftText = v.FindViewById<PrirodexTextView>(Resource.Id.AmountRemainingText);
            _amountUsedValue = v.FindViewById<PrirodexTextView>(Resource.Id.AmountUsedValue);
            _amountUsedText = v.FindViewById<PrirodexTextView>(Resource.Id.AmountUsedText);
            _previousChartArrow = v.FindViewById<ImageButton>(Resource.Id.PreviousChartArrow);
            _nextChartArrow = v.FindViewById<ImageButton>(Resource.Id.NextChartArrow);
            // Looked up on the activity rather than on this fragment's view. The activity's layout
            // must already contain the viewpager when this runs, or the scroll handlers have
            // nothing to move.
            _carousel = Activity.FindViewById<ViewPager>(Resource.Id.viewpager);
            _infiniteUsage = v.FindViewById<ImageView>(Resource.Id.InfiniteUsage);
            _historyGraphButton = v.FindViewById<ImageButton>(Resource.Id.UsageHistoryGraphButton);

            // Runs after every lookup so that each bound view already exists when the bindings are
            // applied.
            Bind();

            return v;
        }

        private void Bind()
        {
            _bindingSet = this.CreateBindingSet<ProgressChartFragmentTablet, ProgressChartModel>();

            _bindingSet.Bind(_selected_usage).For(v => v.Text).To(vm => vm.SelectedChart);
            _bindingSet.Bind(_progressBar).For(v => v.Max).To(vm => vm.Max);
            // Secondary progress is also set to Max, so the secondary layer fills the whole track
            // behind the animated primary progress.
            _bindingSet.Bind(_progressBar).For(v => v.SecondaryProgress).To(vm => vm.Max);
            _bindingSet.Bind(this).For(v => v.Progress).To(vm => vm.PercentLeft);
            _bindingSet.Bind(_nextValue).For(v => v.Text).To(vm => vm.NextChartValue);
            _bindingSet.Bind(_nextItem).For(v => v.Text).To(vm => vm.NextChartText);
            _bindingSet.Bind(_previousItem).For(v => v.Text).To(vm => vm.PreviousChartText);
            _bindingSet.Bind(_previousValue).For(v => v.Text).To(vm => vm.PreviousChartValue);
            _bindingSet.Bind(_amountLeftValue).For(v => v.Text).To(vm => vm.AmountRemainingValue);
            _bindingSet.Bind(_amountLeftText).For(v => v.Text).To(vm => vm.AmountRemainingText);
            _bindingSet.Bind(_amountUsedText).For(v => v.Text).To(vm => vm.AmountUsedText);
            _bindingSet.Bind(_amountUsedValue).For(v => v.Text).To(vm => vm.AmountUsedValue);

            // On the last chart the next button is hidden, and the next arrow at 112 is hidden
            // too. IsFirst does the same for the previous controls.
            _bindingSet.Bind(_nextItem).For(v => v.Visibility).To(vm => vm.IsLast).WithConversion(new DashboardIfTrueInvisibleConverter());
            _bindingSet.Bind(_previousItem).For(v => v.Visibility).To(vm => vm.IsFirst).WithConversion(new DashboardIfTrueInvisibleConverter());

            // For unlimited usage the remaining text and value are hidden, and the infinity image
            // at 109 is shown in their place.
            _bindingSet.Bind(_amountLeftText).For(v => v.Visibility).To(vm => vm.IsUnlimited).WithConversion(new DashboardIfTrueInvisibleConverter());
            _bindingSet.Bind(_amountLeftValue).For(v => v.Visibility).To(vm => vm.IsUnlimited).WithConversion(new DashboardIfTrueInvisibleConverter());

            _bindingSet.Bind(_infiniteUsage).For(v => v.Visibility).To(vm => vm.IsUnlimited).WithConversion(new DashboardIfTrueVisibleConverter());

            _bindingSet.Bind(_previousChartArrow).For(v => v.Visibility).To(vm => vm.IsFirst).WithConversion(new DashboardIfTrueInvisibleConverter());
            _bindingSet.Bind(_nextChartArrow).For(v => v.Visibility).To(vm => vm.IsLast).WithConversion(new DashboardIfTrueInvisibleConverter());

            _bindingSet.Bind(_historyGraphButton).For(v => v.Visibility).To(vm => vm.UsageHistoryVisible).WithConversion(new DashboardIfTrueVisibleConverter());

            // No target property is given, so the default binding for the button is used to run
            // TopUpCommand.
            _bindingSet.Bind(_topUp).To(vm => vm.TopUpCommand);
            // Nothing takes effect until Apply is called, so it must come after every Bind call.
            _bindingSet.Apply();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribing here and unsubscribing in OnPause keeps exactly one handler per button
            // across repeated resume and pause cycles.
            _previousChartArrow.Click += ScrollToPrevious;
            _nextChartArrow.Click += ScrollToNext;
            _nextItem.Click += ScrollToNext;
            _previousItem.Click += ScrollToPrevious;
            // The history graph button runs its command from code, so the button is tied to the
            // lifecycle like the scroll buttons.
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

        private void NavigateToUsageHistory(object sender, EventArgs e)
        {
            ViewModel.NavigateToUsageHistoryCommand.Execute();
        }

        private void ScrollToNext(object sender, EventArgs e)
        {
            var index = _carousel.CurrentItem;
            // Scrolls with animation to the next page. If the fragment is already on the last
            // page, the ViewPager clamps the index, although the next controls are normally hidden
            // there.
            _carousel.SetCurrentItem(index + 1, true);
        }

        private void ScrollToPrevious(object sender, EventArgs e)
        {
            var index = _carousel.CurrentItem;
            // At index 0 this asks for -1, which the ViewPager clamps back to 0.
            _carousel.SetCurrentItem(index - 1, true);
        }
    }
}
