/*
 * Tablet fragment that MvvmCross places in the right-hand container under CommandCentreViewModel,
 * showing the proceed_to_login layout for ProceedToLoginViewModel.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.RHSContainer)]
    public class ProceedToLoginFragmentTablet : BaseFragment<ProceedToLoginViewModel>
    {
        protected override int FragmentId => Resource.Layout.proceed_to_login;
    }
}
