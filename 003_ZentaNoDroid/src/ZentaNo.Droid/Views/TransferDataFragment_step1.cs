/*
 * Fragment for TransferDataViewModelStep1 from the data-transfer view models. It is placed in
 * genericContainer of the GenericContainerViewModel screen, kept off the back stack, and supplies
 * only its layout.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    public class TransferDataFragment_step1 : BaseFragment<TransferDataViewModelStep1>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_data_transfer_step1;
            }
        }
    }
}
