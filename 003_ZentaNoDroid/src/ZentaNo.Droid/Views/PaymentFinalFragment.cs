/*
 * Shows the result of a payment. The happy or sad image is bound to the view model's PaymentResult
 * through a converter. A successful bill payment also gets a coloured description. The fragment
 * registers itself with its GenericContainerActivity host as the back-press listener, so back goes
 * either to the command centre or to the process-closing command, depending on the view model's
 * CloseType.
 */
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.ContentFrame, false)]
    [Register("zentano.droid.views.PaymentFinalFragment")]
    public class PaymentFinalFragment : BaseFragment<PayBillFinalViewModel>, GenericContainerActivity.IOnBackPressedListener
    {
        ImageView _happySadImage;
        /// <summary>
        /// The image view is looked up through FindElementFragment, with the backing field passed
        /// by ref, so later reads can reuse the stored reference.
        /// </summary>
        public ImageView HappySadImage => FindElementFragment<ImageView>(ref _happySadImage, Resource.Id.happySadImageView);
      
        protected override int FragmentId => Resource.Layout.PaymentFinalView;

        /// <summary>
        /// PopToCommandCentre goes to the command centre and returns. Every other close type ends
        /// the payment process.
        /// </summary>
        public void HandleBackPress()
        {
            if (ViewModel.CloseType == Enumerations.CloseType.PopToCommandCentre)
            {
                ViewModel.ShowCommandCentreCommand.Execute();
                return;
            }

            ViewModel.NavigateCloseProcessCommand.Execute();
        }

        protected override void BindProperties()
        {
            var set = this.CreateBindingSet<PaymentFinalFragment, PayBillFinalViewModel>();

            // PaymentResult is turned into a bitmap by the converter and applied to the image's
            // "Bitmap" property.
            set.Bind(HappySadImage).For("Bitmap").To(vm => vm.PaymentResult).WithConversion(new SucessFailureImageValueConverter(), null);
            set.Apply();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
           
            ((GenericContainerActivity)base.Activity).SetOnBackPressedListener(this);

            if (ViewModel.PaymentDetail.IsSuccess && ViewModel.PaymentDetail.PurchaseType == Enumerations.PurchaseType.PayBill)
            {
                var paymentDescription = view.FindViewById<TextView>(Resource.Id.paymentDescription);
                // Only successful bill payments style the description, from index 33 to
                // Description.Length - 1. Any other result keeps the layout's plain text.
                var paymentLabel = StyleTextHelper.StyleText(Activity, ViewModel.Description, 33, ViewModel.Description.Length - 1, Resource.Color.blue_Select_prirodex, false, false);
                paymentDescription.SetText(paymentLabel, TextView.BufferType.Spannable);
            }

            return view;
        }
    }
}
