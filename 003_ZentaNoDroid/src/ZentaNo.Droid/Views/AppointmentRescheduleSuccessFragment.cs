/*
 * Shows the confirmation that an appointment was rescheduled, as a back-stacked fragment in the
 * task container's generic view area.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;


namespace ZentaNo.Droid.Views
{
	[MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.generic_view_container, true)]
	[Register ("zentano.droid.views.AppointmentRescheduleSuccessFragment")]
	public class AppointmentRescheduleSuccessFragment : BaseFragment<AppointmentRescheduleSuccessViewModel>
	{
		/// <summary>
		/// Layout id handed to BaseFragment; the screen has no code of its own beyond this and the
		/// hosting attributes.
		/// </summary>
		protected override int FragmentId => Resource.Layout.appointment_reschedule_success;
	}
}
