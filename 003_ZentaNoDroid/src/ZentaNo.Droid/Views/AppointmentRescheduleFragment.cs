/*
 * Shows the appointment reschedule screen within the task container flow, bound to
 * AppointmentRescheduleViewModel.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using ZentaNo.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Core.Platform;

namespace ZentaNo.Droid.Views
{
	/// <summary>
	/// The true flag adds this fragment to the back stack, so the screen shown before it can be
	/// restored on back.
	/// </summary>
	[MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.generic_view_container, true)]
	[Register ("zentano.droid.views.AppointmentRescheduleFragment")]
	public class AppointmentRescheduleFragment : BaseFragment<AppointmentRescheduleViewModel>
	{
		protected override int FragmentId => Resource.Layout.reschedule_appointment;
	}
}
