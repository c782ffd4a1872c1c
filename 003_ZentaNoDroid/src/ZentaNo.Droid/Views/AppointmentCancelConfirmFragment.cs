/*
 * Shows the appointment cancel confirmation screen inside the task container's generic view area,
 * with MvvmCross adding it to the back stack; its only own code supplies the layout id.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.generic_view_container, true)]
	[Register ("zentano.droid.views.AppointmentCancelConfirmFragment")]
	public class AppointmentCancelConfirmFragment : BaseFragment<AppointmentCancelConfirmViewModel>
	{
		protected override int FragmentId => Resource.Layout.appointment_confirm_cancel;
	}
}
