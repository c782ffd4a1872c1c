/*
 * Base MvvmCross fragment activity that, once its view model is set, sends a tracking title and
 * binds a busy indicator's visibility to the view model. The indicator is created in the
 * constructor, so it already exists when OnViewModelSet binds to it. Subclasses choose which busy
 * flag drives it through CanBindHud. The tracker is resolved from the Mvx container only on first
 * use, and FindElement caches view lookups in fields the subclass owns.
 */
using System.Collections.Generic;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using ZentaNo.ViewModels;
using MvvmCross.Droid.Platform;
using Android.Views;
using ZentaNo.Interfaces;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Views
{
    public class BaseFragmentActivity<TViewModel> : MvxFragmentActivity<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        private IAnalyticsTracker _analyticsTracker;

        protected BindableHUD BindableHUD { get; set; }
        /// <summary>
        /// True binds the indicator's Visible to IsBusy; overriding this to false binds it to
        /// IsBusyAction instead.
        /// </summary>
        protected virtual bool CanBindHud => true;

        protected BaseFragmentActivity()
        {
            BindableHUD = new BindableHUD(this);
        }
        public IAnalyticsTracker AnalyticsTracker
        {
            get { return _analyticsTracker ?? (_analyticsTracker = Mvx.Resolve<IAnalyticsTracker>()); }
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            if (ViewModel != null)
            {
                var trackingTitle = (ViewModel as BaseViewModel).GoogleAnalyticsTitle;

                // A null or empty title skips tracking for this screen, but the busy binding below
                // still happens.
                if (!string.IsNullOrEmpty(trackingTitle))
                {
                    AnalyticsTracker.TrackView(trackingTitle);
                }

                if (CanBindHud)
                {
                    this.AddBindings(new Dictionary<object, string>
                    { { BindableHUD, "Visible IsBusy" } });
                }
                else
                {
                    this.AddBindings(new Dictionary<object, string>
                    { { BindableHUD, "Visible IsBusyAction" } });
                }
            }
            else
            {
                Mvx.Trace("ViewModel is null");
            }
        }

        /// <summary>
        /// Looks the view up only while the caller's field is null, then stores it there; if the
        /// view is not found the field stays null and the lookup repeats on the next call.
        /// </summary>
        protected T FindElement<T>(ref T control, int resourceId) where T : View
        {
            return control ?? (control = FindViewById<T>(resourceId));
        }
    }
}
