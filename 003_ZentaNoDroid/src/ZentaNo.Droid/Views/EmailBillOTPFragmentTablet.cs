/*
 * Tablet fragment for the email-bill OTP step. It is shown in content_frame under
 * GenericContainerViewModel and, unlike the sibling fragments, added to the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using MvvmCross.Droid.Shared.Attributes;

using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[MvxFragment (typeof (GenericContainerViewModel), Resource.Id.content_frame, true)]
	[Register ("zentano.droid.views.EmailBillOTPFragmentTablet")]
	internal class EmailBillOTPFragmentTablet :  BaseFragment<EmailBillOTPViewModel>
	{
		protected override int FragmentId { get { return Resource.Layout.EmailBillOTPFragment; } }
	}
}
