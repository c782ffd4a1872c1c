using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Content.PM;
using MvvmCross.Droid.Support.V4;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Views
{
    /// <summary>
	/// The main activity controlling the navigation of the fragments
	///		1 Cover screen
	///		2 Set Spend Limit
	///		3 Set Spend Limit Confirm
	///		4 Success!
	/// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden, Name = "zentano.droid.views.ProtectionOfYourMobileNumberActivity")]
    public class ProtectionOfYourMobileNumberActivity : BaseActivity<ProtectionOfYourMobileNumberViewModel>
    {
        /// <summary>
        /// This is the layout the base activity uses as its content view. The view model type comes
        /// from the generic argument.
        /// </summary>
        protected override int ContentLayoutId
        {
            get
            {
                return Resource.Layout.activity_protection_of_your_mobile_number;
            }
        }
    }
}
