/*
 * A tablet fragment placed in the command centre's content frame and not added to the back stack.
 * It supplies only its layout id and leaves everything else to BaseFragment.
 */
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views." + nameof(InternationalRoamingFragmentTablet))]
    public class InternationalRoamingFragmentTablet : BaseFragment<InternationalRoamingViewModel>
    {

        protected override int FragmentId => Resource.Layout.fragment_international_roaming;

    }
}
