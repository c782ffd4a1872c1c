/*
 * Tablet fragment for redeeming a voucher, hosted either in the command centre or in a generic
 * container. Its layout depends on the view model's CommandCentre flag. OnCreateView restyles the
 * blacklist warning text after the base class builds the view. BindProperties wires the labels,
 * the two validating inputs and their per-field errors, and the next button to the view model.
 */
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using Android.Support.V7.Widget;
using ZentaNo.Services;
using Android.Text;
using Android.Text.Method;
using MvvmCross.Binding.BindingContext;
using Android.Widget;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, false)]
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generic_container, false)]
    [Register("zentano.droid.views.RedeemVoucherFragmentTablet")]
    public class RedeemVoucherFragmentTablet : BaseFragment<RedeemVoucherViewModel>
    {
        /// <summary>
        /// The view model is read here, so it must already be set when FragmentId is read. A false
        /// CommandCentre gives RedeemVoucherView, and true gives RedeemVoucherCommandCentreView.
        /// </summary>
        protected override int FragmentId => !ViewModel.CommandCentre ? Resource.Layout.RedeemVoucherView : Resource.Layout.RedeemVoucherCommandCentreView;

        TextView _friendlyName;
        public TextView FriendlyName => FindElementFragment<TextView>(ref _friendlyName, Resource.Id.FriendlyName);

        TextView _blacklistWarningLabel;
        public TextView BlacklistWarningLabel => FindElementFragment<TextView>(ref _blacklistWarningLabel, Resource.Id.BlacklistWarningLabel);

        /// <summary>
        /// Backing field for MobileNumberEditText, filled by reference through FindElementFragment
        /// like the other view fields here.
        /// </summary>
        PrirodexValidateEditText _mobileNumberEditText;
        public PrirodexValidateEditText MobileNumberEditText => FindElementFragment<PrirodexValidateEditText>(ref _mobileNumberEditText, Resource.Id.MobileNumberEditText);

        PrirodexValidateEditText _voucherEditText;
        public PrirodexValidateEditText VoucherEditText => FindElementFragment<PrirodexValidateEditText>(ref _voucherEditText, Resource.Id.VoucherEditText);

        Button _nextButton;
        public Button NextButton => FindElementFragment<Button>(ref _nextButton, Resource.Id.NextButton);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call runs first, so that BlacklistWarningLabel can be found in the created
            // view before it is styled.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Styles the label's current text with the fixed arguments 72 and 108, BluePrimary as
            // the color and two false flags.
            var blacklistLabel = StyleTextHelper.StyleText(Activity, BlacklistWarningLabel.Text, 72, 108, Resource.Color.BluePrimary, false, false);
			// The styled result is set as Spannable, so its spans stay attached to the label.
			BlacklistWarningLabel.SetText(blacklistLabel, TextView.BufferType.Spannable);

            return view;
        }

        protected override void BindProperties()
        {
            var viewBindings = this.CreateBindingSet<RedeemVoucherFragmentTablet, RedeemVoucherViewModel>();
            // No mode is given, so the binding's default mode applies, unlike the OneWay bindings
            // in the other fragments.
            viewBindings.Bind(FriendlyName).To(vm => vm.FriendlyName);
            // Tapping the warning label runs ContactUsTabletCommand.
            viewBindings.Bind(BlacklistWarningLabel).For("Click").To(vm => vm.ContactUsTabletCommand);
            viewBindings.Bind(MobileNumberEditText).For("Text").To(vm => vm.MobileNumber);
            // The error binding reads the Errors entry keyed "MobileNumber", so the view model
            // must use exactly that key for this field's messages.
            viewBindings.Bind(MobileNumberEditText).For("Error").To(vm => vm.Errors["MobileNumber"]);
            viewBindings.Bind(VoucherEditText).For("Text").To(vm => vm.VoucherPIN);
            // Same pattern for the voucher PIN, under the key "VoucherPIN".
            viewBindings.Bind(VoucherEditText).For("Error").To(vm => vm.Errors["VoucherPIN"]);
            // Tapping the button runs RedeemVoucherCommand.
            viewBindings.Bind(NextButton).To(vm => vm.RedeemVoucherCommand);
            viewBindings.Apply();
        }
    }
}
