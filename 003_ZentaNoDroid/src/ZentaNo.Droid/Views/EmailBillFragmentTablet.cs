/*
 * Tablet fragment for emailing a bill. MvvmCross shows it in content_frame of the
 * GenericContainerViewModel host, does not add it to the back stack, and uses the
 * EmailBillFragment layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using MvvmCross.Droid.Shared.Attributes;

using ZentaNo.Droid.Controls;
using ZentaNo.Interfaces;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[MvxFragment (typeof (GenericContainerViewModel), Resource.Id.content_frame, false)]
	[Register ("zentano.droid.views.EmailBillFragmentTablet")]
	public class EmailBillFragmentTablet : BaseFragment<EmailBillViewModel>
	{
		protected override int FragmentId { get { return Resource.Layout.EmailBillFragment; } }
	}
}
