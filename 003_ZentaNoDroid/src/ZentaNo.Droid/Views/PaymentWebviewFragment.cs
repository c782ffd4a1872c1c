/*
 * Shows the payment gateway as a fragment in the general container of GenericContainerViewModel,
 * bound to a PaymentWebViewViewModel. After the base OnCreateView inflates the layout, the web
 * view is set up. Cookies cached for two provider hosts are copied into the WebView cookie store,
 * and JavaScript and DOM storage are turned on. A UrlMatchWebViewClient receives the success,
 * failure and cancel addresses for the current purchase type, and a local asset page loads with a
 * query string built from PaymentNavigation. Success and failure run the view model's commands;
 * both cancel addresses run NavigateBackCommand.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Runtime;
using System.Net;
using MvvmCross.Platform;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Controls;
using ZentaNo.Helpers;
using ZentaNo.Enumerations;
using MvvmCross.Droid.Shared.Attributes;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generalcontainer)]
    [Register("zentano.droid.views.PaymentWebviewFragment")]
    public class PaymentWebviewFragment : BaseFragment<PaymentWebViewViewModel>
    {


        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.PaymentWebviewFragment;
            }
        }

        /// <summary>
        /// Maps each purchase type to its local asset page, with TopUp and FLLATopup sharing
        /// isptopup.html. Both BuildPaymentURL and the "/cancel" key in _urls start from this
        /// value.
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
        /// Holds the success address for each purchase type. Every type in use needs an entry here
        /// and in the failure and cancel tables, or reading _urls throws KeyNotFoundException.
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
        /// Built afresh on each read from the current purchase type. For BuyBundles the keys are
        /// the bp success and fail addresses, purchasebundle.html plus "/cancel", and the bp cancel
        /// address; both cancel keys navigate back instead of dismissing. The four keys must be
        /// distinct, or the initializer throws ArgumentException.
        /// </summary>
        private IDictionary<string, System.Windows.Input.ICommand> _urls => new Dictionary<string, System.Windows.Input.ICommand>
            {
                { PaymentSucessUrls[ViewModel.PaymentNavigation.PurchaseType], ViewModel.SuccessCommand },
                { PaymentFailureUrls[ViewModel.PaymentNavigation.PurchaseType], ViewModel.FailedCommand },
                { PaymentUrls[ViewModel.PaymentNavigation.PurchaseType] + "/cancel", ViewModel.NavigateBackCommand },
                { PaymentCancelUrls[ViewModel.PaymentNavigation.PurchaseType], ViewModel.NavigateBackCommand }
            };

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call inflates FragmentId's layout, and ViewModel must already be set,
            // because SetupWebView reads PaymentNavigation.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var payBillWebView = view.FindViewById<WebView>(Resource.Id.paybill_webview);
            SetupWebView(payBillWebView);
            return view;
        }

        private void SetupWebView(WebView payBillWebView)
        {
            // Cookies are copied before the page loads, so later requests from it can carry them.
            SetupCookieManager();
            payBillWebView.Settings.JavaScriptEnabled = true;
            payBillWebView.Settings.DomStorageEnabled = true;
            payBillWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

            // The client gets the dictionary that _urls creates now; it does not follow later
            // changes to ViewModel.
            payBillWebView.SetWebViewClient(new UrlMatchWebViewClient(_urls));

            // From SDK level 19 (KitKat) on, the view uses a hardware layer; older devices use a
            // software layer.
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
        /// Collects the cookies the shared CookieContainer holds for the two provider hosts and
        /// empties the WebView store. Each cookie is then written back as "name=value;
        /// Domain=domain" against its own domain; other cookie attributes are dropped.
        /// </summary>
        private void SetupCookieManager()
        {
            var cookieContainerCache = Mvx.Resolve<ICookieContainerCache>();
            CookieCollection _cookies = new CookieCollection { };
            _cookies.Add(cookieContainerCache.GetCookieContainer().GetCookies(new Uri("https://apps.provider.example", UriKind.Absolute)));
            _cookies.Add(cookieContainerCache.GetCookieContainer().GetCookies(new Uri("https://login.provider.example", UriKind.Absolute)));

            CookieManager cookieManager = CookieManager.Instance;
            cookieManager.SetAcceptCookie(true);
            // Every cookie already in the WebView is removed, so only the copied set remains.
            cookieManager.RemoveAllCookie();

            foreach (Cookie cook in _cookies)
            {
                String cookieString = cook.Name + "=" + cook.Value + "; Domain=" + cook.Domain;
                cookieManager.SetCookie(cook.Domain, cookieString);
            }
        }

        private string BuildPaymentURL()
        {
            // A type absent from PaymentUrls throws KeyNotFoundException here, before the switch
            // can reach its default case.
            var url = PaymentUrls[ViewModel.PaymentNavigation.PurchaseType];

            switch (ViewModel.PaymentNavigation.PurchaseType)
            {
                case PurchaseType.PayBill:
                    return $"{url}?amount={ViewModel.PaymentNavigation.PaymentAmount}&stack={ViewModel.PaymentNavigation.Stack}&typestack={ViewModel.PaymentNavigation.Type}&account={ViewModel.PaymentNavigation.AccountNumber}";
                case PurchaseType.BuyBundles:
                    return $"{url}?msisdn={ViewModel.PaymentNavigation.Msisdn}&spCode={ViewModel.PaymentNavigation.SpCode}&bundleName={ViewModel.PaymentNavigation.BundleName}&bundleType={ViewModel.PaymentNavigation.BundleType}&title={ViewModel.PaymentNavigation.Title}&description={ViewModel.PaymentNavigation.Description}";
                case PurchaseType.TopUp:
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
