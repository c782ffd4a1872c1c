/*
 * Fragment for querying a tracked item, bound to TrackingItemQueryViewModel and hosted in the task
 * container's maincontent area. It supplies only its layout.
 */
using Android.Support.Design.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Content;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Added to the back stack, so Back closes the query page.
    /// </summary>
    [MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.maincontent, true)]
    [Register("zentano.droid.views.TrackingItemQueryFragment")]
    public class TrackingItemQueryFragment : BaseFragment<TrackingItemQueryViewModel>
    {
        /// <summary>
        /// Layout id read by BaseFragment for this page.
        /// </summary>
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.trackingquery;
            }
        }
    }
}
