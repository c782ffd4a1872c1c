/*
 * Shows the device details for a plan: when started, it fetches the IMEI and the device type name
 * from the device manager at the same time and exposes them as bindable properties. Both loaders
 * read PlanNumber from the base view model. Each one routes every kind of failure to its own popup
 * or to the login-expired command. A cached command opens the device support page in a generic web
 * view.
 */
using System;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using System.Threading.Tasks;

namespace ZentaNo.ViewModels
{
    public class DeviceDetailsViewModel : MyProductsBaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Device Details | Subscription";
            }
        }
        protected IDeviceManager DeviceManager { get; }

        public DeviceDetailsViewModel(IDeviceManager deviceManager)
        {
            DeviceManager = deviceManager;
			Title = "Device Details";
        }

        /// <summary>
        /// IsBusy is set around both loads and is cleared only after both have finished. Each
        /// loader catches every exception itself, so one failing still lets the other assign its
        /// property before the busy flag drops.
        /// </summary>
        public async override void Start()
        {
            base.Start();
            IsBusy = true;

            await Task.WhenAll(LoadDeviceIMEIAsync(),
                               LoadDeviceDetailsAsync());

            IsBusy = false;
        }

        string _imei; 
        public string IMEI
        {
            get { return _imei; }
            set { SetProperty(ref _imei, value); }
        }

        string _deviceTypeName;
        public string DeviceTypeName
        {
            get { return _deviceTypeName; }
            set { SetProperty(ref _deviceTypeName, value); }
        }

        /// <summary>
        /// Assigns IMEI on success. On failure the property keeps its previous value and the
        /// matching handler shows a popup, so the awaiting caller gets no exception from here.
        /// </summary>
        public async Task LoadDeviceIMEIAsync()
        {
			try
			{
				IMEI = await DeviceManager.GetIMEINumberAsync(PlanNumber, "DeviceDetailsViewModel");
			}
			catch (Exceptions.NotConnectedException)
			{
				ShowNotConnectedModalPopup();
			}
			catch (Exceptions.NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (Exceptions.WebServiceException ex)
			{
				ShowWebServiceErrorModalPopup(ex);
			}
			catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
        }

        /// <summary>
        /// Uses the same error routing as LoadDeviceIMEIAsync, but fills DeviceTypeName from the
        /// device-and-model call.
        /// </summary>
        public async Task LoadDeviceDetailsAsync()
        {
			try
			{
				DeviceTypeName = await DeviceManager.GetDeviceAndModelAsync(PlanNumber, "DeviceDetailsViewModel");
			}
			catch (Exceptions.NotConnectedException)
			{
				ShowNotConnectedModalPopup();
			}
            catch (Exceptions.NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (Exceptions.WebServiceException ex)
			{
				ShowWebServiceErrorModalPopup(ex);
			}
			catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
        }

        IMvxCommand _deviceSupportCommand;
        public IMvxCommand DeviceSupportCommand
        {
            get
            {
                // Created on first access and reused afterwards. The anonymous object carries the
                // link, back behaviour, title and dismissal style as navigation parameters for
                // GenericWebViewViewModel.
                return _deviceSupportCommand ?? (_deviceSupportCommand = new MvxCommand(() => ShowViewModel<GenericWebViewViewModel>
                                                                                        (new
                                                                                         {
                                                                                             webViewLink = WebViewLink.DeviceSupportUrl,
                                                                                             GoBack = GenericWebViewGoBack.JustPopMe,
                                                                                             Title = "Device Support",
                                                                                             PopStyle = DismissalType.Back
                                                                                         })));
            }
        }
    }
}
