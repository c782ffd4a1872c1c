/*
 * Shows the tablet welcome screen bound to WelcomeViewModel in the generic container's view area,
 * without adding it to the back stack; its only own code supplies the layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Core.Platform;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generic_view_container, false)]
	[Register ("zentano.droid.views.WelcomeFragmentTablet")]
	public class WelcomeFragmentTablet : BaseFragment<WelcomeViewModel>
	{
		protected override int FragmentId => Resource.Layout.welcome_fragment_tablet;
	}
}
