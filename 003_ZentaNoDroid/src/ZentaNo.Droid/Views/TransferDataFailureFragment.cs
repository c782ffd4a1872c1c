/*
 * Fragment for TransferDataFailureViewModel from the data-transfer view models. It is placed in
 * genericContainer of the GenericContainerViewModel screen, added to the back stack, and supplies
 * only its layout.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using Newtonsoft.Json;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;

namespace ZentaNo.Droid.Views
{
	[MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
	public class TransferDataFailureFragment : BaseFragment<TransferDataFailureViewModel>
	{
		protected override int FragmentId
		{
			get
			{
				return Resource.Layout.fragment_data_transfer_failure;
			}
		}
	}
}
