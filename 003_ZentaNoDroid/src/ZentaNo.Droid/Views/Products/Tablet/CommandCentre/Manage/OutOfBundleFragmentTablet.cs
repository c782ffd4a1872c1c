/*
 * Tablet fragment for out-of-bundle settings, bound to OutOfBundleViewModel. It is shown inside
 * the command centre screen and supplies only its layout.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage;

namespace ZentaNo.Droid.Views.Products.Tablet.CommandCentre.Manage
{
    /// <summary>
    /// Hosted in the innercontent area of the CommandCentreViewModel screen rather than
    /// maincontent. The false argument keeps it off the back stack, so swapping sections does not
    /// build up Back history.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.innercontent, false)]
    [Register("zentano.droid.views.OutOfBundleFragmentTablet")]
    public class OutOfBundleFragmentTablet : BaseFragment<OutOfBundleViewModel>
    {
        protected override int FragmentId
        {
            get { return Resource.Layout.outOfBundle; }
        }
    }
}
