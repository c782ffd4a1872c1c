/*
 * Shows one product row in a RecyclerView and ties its views to a MyProductItemViewModel. The
 * constructor looks up every child view by resource id once. A DelayBind closure then builds the
 * bindings, so they attach to the view model set as the row's data context. Several labels bind to
 * the whole view model through Instance, and their converters derive text or visibility from it.
 * The usage widgets share two sources: the remaining-minutes percentage sets their colour, and the
 * free-resources flag sets their visibility.
 */
using System;

using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;

using ZentaNo.ViewModels;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.BindingContext;
using ZentaNo.Droid.Converters;
using ZentaNo.Helpers;
using MvvmCross.Plugins.Color;
using ZentaNo.Services;
using Android.Text;
using ZentaNo.Droid.Controls;
using MvvmCross.Plugins.Visibility;

namespace ZentaNo.Droid.Views
{

    /// <summary>
    /// Keeps no fields of its own; every view it finds is captured by the binding closure, and the
    /// row's state lives in the bound view model.
    /// </summary>
    public class MyProductsViewHolder : MvxRecyclerViewHolder
    {
        public MyProductsViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {


            // The nested list shows the balances; its item template is set here, before
            // ItemsSource is bound, so each balance is inflated with the buy-product cell layout.
            var buyProductContainer = itemView.FindViewById<MvxRecyclerView>(Resource.Id.buyProductContainer);
            buyProductContainer.ItemTemplateId = Resource.Layout.item_mybuy_product_cell;
            var friendlyNameTextView = itemView.FindViewById<TextView>(Resource.Id.friendlyNameTextView);
            var friendlyNameTextViewError = itemView.FindViewById<TextView>(Resource.Id.friendlyNameTextViewError);
            var phoneNumberTextView = itemView.FindViewById<TextView>(Resource.Id.phoneNumberTextView);
            var iconImageView = itemView.FindViewById<ImageView>(Resource.Id.iconImageView);
            var topupLabelButton = itemView.FindViewById<TextView>(Resource.Id.topupLabelButton);
            var subscriptionLabletButton = itemView.FindViewById<TextView>(Resource.Id.subscriptionLabletButton);
            var manageLabelButton = itemView.FindViewById<TextView>(Resource.Id.manageLabelButton);
            var usageLabelButton = itemView.FindViewById<TextView>(Resource.Id.usageLabelButton);
            var usageLabelArrow = itemView.FindViewById<ImageView>(Resource.Id.usageLabelArrow);
            var remainingAmountLabel = itemView.FindViewById<TextView>(Resource.Id.remainingAmountLabel);
            var remainingDescriptionLabel = itemView.FindViewById<TextView>(Resource.Id.remainingDescriptionLabel);
            var statusLabel = itemView.FindViewById<TextView>(Resource.Id.statusLabel);
            var usageProgress = itemView.FindViewById<ProgressBar>(Resource.Id.usageProgress);
            var expiresOnLabel = itemView.FindViewById<TextView>(Resource.Id.expiresOnLabel);
            var multiBundlesLabel = itemView.FindViewById<TextView>(Resource.Id.multiBundlesLabel);
            var billingLoaderContatiner = itemView.FindViewById<RelativeLayout>(Resource.Id.billingLoaderContatiner);
            var resourceLoaderContatiner = itemView.FindViewById<RelativeLayout>(Resource.Id.resourceLoaderContatiner);
            // One HUD per row, captured by the closure below and shown or hidden through its
            // Visible binding to IsBusy.
            var bindableHUD = new BindableHUD(null);
            // Bindings are declared inside DelayBind so they target the view model the row
            // receives as its data context, not whatever the context holds while the constructor
            // runs.
            this.DelayBind(() =>
            {

                var bindingSet = this.CreateBindingSet<MyProductsViewHolder, MyProductItemViewModel>();
                bindingSet.Bind(bindableHUD).For("Visible").To(vm => vm.IsBusy);
                bindingSet.Bind(friendlyNameTextView).To(vm => vm.FriendlyName);
                // The keyboard action on the name field runs SavePlanNameCommand, so confirming an
                // edited name saves it.
                bindingSet.Bind(friendlyNameTextView).For("ImeAction").To(vm => vm.SavePlanNameCommand);
                // Error text and error visibility both read the FriendlyName entry of Errors: the
                // message fills the label, while the converter decides from the entry itself
                // whether the label shows.
                bindingSet.Bind(friendlyNameTextViewError).To(vm => vm.Errors["FriendlyName"].Message);
                bindingSet.Bind(friendlyNameTextViewError).For("Visible").To(vm => vm.Errors["FriendlyName"]).WithConversion(new ErrorVisiblityValueConverter(), null);
                bindingSet.Bind(phoneNumberTextView).To(vm => vm.PhoneNumber).WithConversion(new PhoneNumberFormatConverter(), null);
                bindingSet.Bind(iconImageView).For("Bitmap").To(vm => vm.ProductType).WithConversion(new ProductTypeToDrawableConverter(), null);
                bindingSet.Bind(buyProductContainer).For(c => c.ItemsSource).To(vm => vm.Balances);

                // Binding to Instance hands the converter the whole view model, letting it build
                // the status text from several properties at once.
                bindingSet.Bind(statusLabel).To(vm => vm.Instance).WithConversion(new MyProductProgressToTextTabletConverter(), null);
                bindingSet.Bind(remainingAmountLabel).To(vm => vm.Instance).WithConversion(new UnlimitedTextTabletConverter(), null);
                // The amount and description labels use the same percentage and the same
                // converter, so both always take the same colour.
                bindingSet.Bind(remainingAmountLabel).For("TextColor").To(vm => vm.RemainingMinutesPercentage).WithConversion(new ProgressColourConverter(), null);
                // Inverted visibility: when HasNoFreeResources is true, the amount, description,
                // progress bar, usage button and arrow are all hidden; when it is false they show.
                bindingSet.Bind(remainingAmountLabel).For(c => c.Visibility).To(vm => vm.HasNoFreeResources).WithConversion(new MvxInvertedVisibilityValueConverter(), null);


                bindingSet.Bind(remainingDescriptionLabel).To(vm => vm.Instance).WithConversion(new MeasureLeftTabletConverter(), null);
                bindingSet.Bind(remainingDescriptionLabel).For("TextColor").To(vm => vm.RemainingMinutesPercentage).WithConversion(new ProgressColourConverter(), null);
                bindingSet.Bind(remainingDescriptionLabel).For(c => c.Visibility).To(vm => vm.HasNoFreeResources).WithConversion(new MvxInvertedVisibilityValueConverter(), null);

                bindingSet.Bind(expiresOnLabel).To(vm => vm.ExpiryDate).WithConversion(new MyProductExpiryDateToTextConverter(), null);
                bindingSet.Bind(expiresOnLabel).For(c => c.Visibility).To(vm => vm.Instance).WithConversion(new ExpiryDateVisibilityDroidTabletConverter(), null);

                bindingSet.Bind(multiBundlesLabel).To(vm => vm.Count).WithConversion(new OverXStringConverter(), null);
                bindingSet.Bind(multiBundlesLabel).For(c => c.Visibility).To(vm => vm.Instance).WithConversion(new OverXVisibilityDroidTableConverter(), null);



                // Progress takes the percentage as is, while the drawable below is chosen from the
                // same value, so the bar's fill and colour stay in step.
                bindingSet.Bind(usageProgress).For(b => b.Progress).To(vm => vm.RemainingMinutesPercentage);
                bindingSet.Bind(usageProgress).For(c => c.Visibility).To(vm => vm.HasNoFreeResources).WithConversion(new MvxInvertedVisibilityValueConverter(), null);

                bindingSet.Bind(usageProgress).For(b => b.ProgressDrawable).To(vm => vm.RemainingMinutesPercentage).WithConversion(new ProgressBarColourConverter(), null);

                // Each loader container follows its own fetching flag, so billing and resource
                // loading can show their spinners independently.
                bindingSet.Bind(billingLoaderContatiner).For(c => c.Visibility).To(vm => vm.FetchingBillingStatus).WithConversion(new BusyFetchingDataConverter(), null);
                bindingSet.Bind(resourceLoaderContatiner).For(c => c.Visibility).To(vm => vm.FetchingResourseStatus).WithConversion(new BusyFetchingDataConverter(), null);

                // The three command-centre labels and the usage label act as buttons; each Click
                // runs the matching view-model command.
                bindingSet.Bind(topupLabelButton).For("Click").To(vm => vm.CommandCentreTopUpCommand);
                bindingSet.Bind(subscriptionLabletButton).For("Click").To(vm => vm.CommandCentreSubscriptionCommand);
                bindingSet.Bind(manageLabelButton).For("Click").To(vm => vm.CommandCentreManageCommand);
                bindingSet.Bind(usageLabelButton).For("Click").To(vm => vm.PersonalDetailsCommand);
                bindingSet.Bind(usageLabelArrow).For(c => c.Visibility).To(vm => vm.HasNoFreeResources).WithConversion(new MvxInvertedVisibilityValueConverter(), null);

                bindingSet.Bind(usageLabelButton).For(c => c.Visibility).To(vm => vm.HasNoFreeResources).WithConversion(new MvxInvertedVisibilityValueConverter(), null);


                // Nothing declared on the set takes effect until Apply, so it must stay the last
                // call in the closure.
                bindingSet.Apply();
            });
        }



    }


}
