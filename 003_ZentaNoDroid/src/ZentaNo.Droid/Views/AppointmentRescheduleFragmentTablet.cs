/*
 * Tablet fragment for rescheduling an appointment, bound to AppointmentRescheduleViewModel and
 * shown inside a generic container activity. It only supplies its layout resource to the base
 * fragment.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// MvvmCross places this fragment in the maincontent area of the host whose view model is
    /// GenericContainerViewModel; the true argument adds it to the back stack so Back returns to
    /// the previous page.
    /// </summary>
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.maincontent, true)]
	[Register("zentano.droid.views.AppointmentRescheduleFragmentTablet")]
    public class AppointmentRescheduleFragmentTablet : BaseFragment<AppointmentRescheduleViewModel>
	{
		/// <summary>
		/// Layout id handed to BaseFragment for this page.
		/// </summary>
		protected override int FragmentId
		{
			get { return Resource.Layout.appointmentreschedulepage; }
		}
    }
}
