/*
 * Shows the payment gateway in a transparent dialog over the current activity, bound to a
 * PaymentWebViewViewModel through its own MvvmCross binding context. The public constructor builds
 * the binding context and the HUD from the top activity. Init then inflates the layout, sets up
 * the web view and wires the close image to Dismiss. SetupWebView copies cached cookies for two
 * hosts into the WebView cookie store and enables JavaScript and DOM storage. It installs a
 * UrlMatchWebViewClient keyed by the success, failure and cancel addresses for the purchase type,
 * then loads a local asset page whose query string BuildPaymentURL assembles from
 * PaymentNavigation.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Binding.BindingContext;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.Enumerations;
using System.Collections.Generic;
using System.Windows.Input;
using ZentaNo.Helpers;
using System.Net;
using Android.Graphics;
using Android.Graphics.Drawables;
using MvvmCross.Platform.Droid.Platform;

namespace ZentaNo.Droid.Views
{
    public class PaymentWebViewPopupTablet : Dialog, IMvxBindingContextOwner
    {
        private PaymentWebViewViewModel _dataContext;
        /// <summary>
        /// Created on first read of CloseCommand and reused after that.
        /// </summary>
        private IMvxCommand _closeCommand;
        public IMvxBindingContext BindingContext { get; set; }
        public PaymentWebViewViewModel DataContext
        {
            get { return _dataContext; }
            // The new view model is pushed into the binding context when one exists, so bindings
            // made through BindingInflate follow it. Before the context is created, only the field
            // changes.
            set
            {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }

        /// <summary>
        /// Inflates through BindingInflate against this dialog's binding context, so bind
        /// attributes in the layout attach to the view model. Init relies on this override for its
        /// layout.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var View = this.BindingInflate(layoutResID, null);
            base.SetContentView(View);
        }

        public PaymentWebViewViewModel ViewModel
        {
            get => (PaymentWebViewViewModel)DataContext;
            set => DataContext = value;
        }

        protected BindableHUD BindableHUD { get; set; }

        /// <summary>
        /// Order matters here. BindingContext must be set before ViewModel so the setter forwards
        /// the view model. It must also be set before Init, because SetContentView inflates through
        /// the binding context and SetupWebView reads ViewModel.PaymentNavigation.
        /// </summary>
        public PaymentWebViewPopupTablet(Context context, PaymentWebViewViewModel viewModel) 
            : this(context, Resource.Style.Theme_Example_Dialog)
        {
            // The current top activity, not the passed context, acts as the layout inflater holder
            // for bindings and as the host for the HUD.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context,activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            
            BindableHUD = new BindableHUD(activity);

            Init();
        }

        /// <summary>
        /// Only passes the theme to the Dialog base. On its own it leaves BindingContext and
        /// ViewModel unset, so Init is not called from here.
        /// </summary>
        public PaymentWebViewPopupTablet(Context context, int themeResId) :
            base(context, themeResId)
        {
        }

        private void Init()
        {
            SetContentView(Resource.Layout.PaymentWebViewPopupTablet);
            // Replaces the window's default background with a fully transparent one, so only the
            // inflated layout is drawn.
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var payBillWebView = FindViewById<WebView>(Resource.Id.paybill_webview);
            SetupWebView(payBillWebView);

            var closeButton = FindViewById<ImageView>(Resource.Id.close_img);            
            // The web client can also dismiss the dialog through CloseCommand when it matches a
            // cancel address.
            closeButton.Click += (s, e) => { Dismiss(); };
        }

        /// <summary>
        /// Maps each purchase type to its local asset page; TopUp and FLLATopup share one page.
        /// BuildPaymentURL appends a query string to it, and _urls appends "/cancel" to form one of
        /// its keys.
        /// </summary>
        private static readonly IDictionary<PurchaseType, string> PaymentUrls =
           new Dictionary<PurchaseType, string>
           {
                { PurchaseType.PayBill, "file:///android_asset/PaymentGateway/paybill.html" },
                { PurchaseType.BuyBundles, "file:///android_asset/PaymentGateway/purchasebundle.html" },
                { PurchaseType.TopUp, "file:///android_asset/PaymentGateway/isptopup.html" },
                { PurchaseType.FLLATopup, "file:///android_asset/PaymentGateway/isptopup.html" },
                { PurchaseType.OtherNumber, "file:///android_asset/PaymentGateway/purchaseairtime.html" }
           };

        /// <summary>
        /// Holds the address that marks a successful payment for each purchase type. This table and
        /// the failure and cancel tables need an entry for every type used, or the lookup in _urls
        /// throws KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<PurchaseType, string> PaymentSucessUrls =
            new Dictionary<PurchaseType, string>
            {
                { PurchaseType.PayBill, "https://apps.provider.example/fascis/cc/pb/success" },
                { PurchaseType.BuyBundles, "https://apps.provider.example/fascis/cc/bp/success" },
                { PurchaseType.TopUp, "https://apps.provider.example/fascis/cc/ti/success" },
                { PurchaseType.FLLATopup, "https://apps.provider.example/fascis/cc/ti/success" },
                { PurchaseType.OtherNumber, "https://apps.provider.example/fascis/cc/air/success" }
            };

        private static readonly IDictionary<PurchaseType, string> PaymentFailureUrls =
            new Dictionary<PurchaseType, string>
            {
                { PurchaseType.PayBill, "https://apps.provider.example/fascis/cc/pb/mad/fascis/cc/pb/fail" },
                { PurchaseType.BuyBundles, "https://apps.provider.example/fascis/cc/bp/fail" },
                { PurchaseType.TopUp, "https://apps.provider.example/fascis/cc/ti/fail" },
                { PurchaseType.FLLATopup, "https://apps.provider.example/fascis/cc/ti/fail" },
                { PurchaseType.OtherNumber, "https://apps.provider.example/fascis/cc/air/fail" }
            };

        private static readonly IDictionary<PurchaseType, string> PaymentCancelUrls =
            new Dictionary<PurchaseType, string>
            {
                { PurchaseType.PayBill, "https://apps.provider.example/fascis/cc/pb/mad/fascis/cc/pb/cancel" },
                { PurchaseType.BuyBundles, "https://apps.provider.example/fascis/cc/bp/cancel" },
                { PurchaseType.TopUp, "https://apps.provider.example/fascis/cc/ti/cancel" },
                { PurchaseType.FLLATopup, "https://apps.provider.example/fascis/cc/ti/cancel" },
                { PurchaseType.OtherNumber, "https://apps.provider.example/fascis/cc/air/cancel" }
            };

        /// <summary>
        /// Rebuilt from the current purchase type on every read, this maps each watched address to
        /// the command it runs. For TopUp the keys are the ti success and fail addresses,
        /// isptopup.html plus "/cancel", and the ti cancel address; both cancel keys close the
        /// dialog. The four keys must differ, or the initializer throws ArgumentException; the
        /// values shown keep them distinct.
        /// </summary>
        private IDictionary<string, ICommand> _urls => new Dictionary<string, ICommand>
            {
                { PaymentSucessUrls[ViewModel.PaymentNavigation.PurchaseType], ViewModel.SuccessCommand },
                { PaymentFailureUrls[ViewModel.PaymentNavigation.PurchaseType], ViewModel.FailedCommand },
                { PaymentUrls[ViewModel.PaymentNavigation.PurchaseType] + "/cancel", CloseCommand },
                { PaymentCancelUrls[ViewModel.PaymentNavigation.PurchaseType], CloseCommand }
            };

        /// <summary>
        /// Created on first use and cached in _closeCommand; running it dismisses the dialog.
        /// </summary>
        public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(() => { Dismiss(); }));

        /// <summary>
        /// Cookies are copied before LoadUrl so that requests made from the loaded page can carry
        /// them.
        /// </summary>
        private void SetupWebView(WebView payBillWebView)
        {
            SetupCookieManager();
            payBillWebView.Settings.JavaScriptEnabled = true;
            payBillWebView.Settings.DomStorageEnabled = true;
            payBillWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            // The client is given the map that _urls builds at this moment; later changes to
            // ViewModel do not reach that dictionary.
            payBillWebView.SetWebViewClient(new UrlMatchWebViewClient(_urls));

            // SDK level 19 is KitKat. From that level on, the web view is drawn on a hardware
            // layer; below it, on a software layer.
            if ((int)Build.VERSION.SdkInt >= 19)
            {
                payBillWebView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                payBillWebView.SetLayerType(LayerType.Software, null);
            }

            payBillWebView.LoadUrl(BuildPaymentURL());
        }

        /// <summary>
        /// Gathers the cookies that the shared CookieContainer holds for the two provider hosts and
        /// clears the WebView cookie store. Each cookie is then written back as "name=value;
        /// Domain=domain", keyed by its domain. Path, expiry and flags are not copied.
        /// </summary>
        private void SetupCookieManager()
        {
            var cookieContainerCache = Mvx.Resolve<ICookieContainerCache>();
            CookieCollection _cookies = new CookieCollection { };
            _cookies.Add(cookieContainerCache.GetCookieContainer().GetCookies(new System.Uri("https://apps.provider.example", UriKind.Absolute)));
            _cookies.Add(cookieContainerCache.GetCookieContainer().GetCookies(new System.Uri("https://login.provider.example", UriKind.Absolute)));

            CookieManager cookieManager = CookieManager.Instance;
            cookieManager.SetAcceptCookie(true);
            // This wipes every cookie the WebView holds, including those from earlier pages, so
            // only the copied ones remain.
            cookieManager.RemoveAllCookie();

            foreach (Cookie cook in _cookies)
            {
                // For example, a cookie sid with value 42 on domain .provider.example becomes
                // "sid=42; Domain=.provider.example" and is set against that domain string.
                String cookieString = cook.Name + "=" + cook.Value + "; Domain=" + cook.Domain;
                cookieManager.SetCookie(cook.Domain, cookieString);
            }
        }

        private string BuildPaymentURL()
        {
            // The lookup runs before the switch, so a type missing from PaymentUrls throws
            // KeyNotFoundException and never reaches the default case.
            var url = PaymentUrls[ViewModel.PaymentNavigation.PurchaseType];

            switch (ViewModel.PaymentNavigation.PurchaseType)
            {
                case PurchaseType.PayBill:
                    return $"{url}?amount={ViewModel.PaymentNavigation.PaymentAmount}&stack={ViewModel.PaymentNavigation.Stack}&typestack={ViewModel.PaymentNavigation.Type}&account={ViewModel.PaymentNavigation.AccountNumber}";
                case PurchaseType.BuyBundles:
                    return $"{url}?msisdn={ViewModel.PaymentNavigation.Msisdn}&spCode={ViewModel.PaymentNavigation.SpCode}&bundleName={ViewModel.PaymentNavigation.BundleName}&bundleType={ViewModel.PaymentNavigation.BundleType}&title={ViewModel.PaymentNavigation.Title}&description={ViewModel.PaymentNavigation.Description}";
                case PurchaseType.TopUp:
                // TopUp and FLLATopup build the same query on the same page.
                case PurchaseType.FLLATopup:
                    return $"{url}?tiUsername={ViewModel.PaymentNavigation.TiUsername}&product={ViewModel.PaymentNavigation.Product}&amount={ViewModel.PaymentNavigation.PaymentAmount}";
                case PurchaseType.OtherNumber:
                    return $"{url}?telNumber={ViewModel.PaymentNavigation.TelNumber}&amount={ViewModel.PaymentNavigation.PaymentAmount}";
                default:
                    throw new ArgumentOutOfRangeException(nameof(ViewModel.PaymentNavigation.PurchaseType), $"No matching URL payment type found for {ViewModel.PaymentNavigation.PurchaseType}");
            }
        }
    }
}
