/*
 * Confirmation screen for cancelling an appointment by reference number. Init stores the
 * reference. Either confirm command then resolves IAppointmentManager at execution time, cancels,
 * and opens the tracking screen, with the iOS variant also passing showToast. Failures map to the
 * shared popups or the session-expired flow, and IsBusy is cleared in finally.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class AppointmentCancelConfirmViewModel : BaseViewModel
	{
		string _referenceNo;
		string _description = "Are you sure you want to cancel your appointment?";

		/// <summary>
		/// Must run before a confirm command executes; otherwise _referenceNo is still null when
		/// passed to CancelAppointmentAsync.
		/// </summary>
		public void Init(string referenceNo)
		{
			_referenceNo = referenceNo;
			Title = "Appointments";
		}

		public string Description => _description;

		private IMvxAsyncCommand _confirmIosCommand;
		public IMvxAsyncCommand ConfirmIosCommand =>
			_confirmIosCommand ??
			(_confirmIosCommand = new MvxAsyncCommand(async () =>
			{
				// IsBusy is set before the try, and finally resets it whether the cancel succeeds
				// or throws.
				IsBusy = true;
				try
				{
					await Mvx.Resolve<IAppointmentManager>().CancelAppointmentAsync(_referenceNo, nameof(TrackingItemDetailViewModel));

					// Navigation happens only after the cancel call completes without throwing, so
					// any exception skips it.
					ShowViewModel<TrackViewModel>(new { showToast = true });
				}
				catch (NotConnectedException)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch (WebServiceException e)
				{
					ShowWebServiceErrorModalPopup(e);
				}
				catch (Exception e)
				{
					ShowGenericErrorModalPopup(e);
				}
				finally
				{
					IsBusy = false;
				}
			}));

		private IMvxAsyncCommand _confirmCommand;
		public IMvxAsyncCommand ConfirmCommand =>
			_confirmCommand ??
			(_confirmCommand = new MvxAsyncCommand(async () =>
			{
				IsBusy = true;
				try
				{
					await Mvx.Resolve<IAppointmentManager>().CancelAppointmentAsync(_referenceNo, nameof(TrackingItemDetailViewModel));
					// Same flow as ConfirmIosCommand, but it opens TrackViewModel with no
					// parameters.
					ShowViewModel<TrackViewModel>();
				}
				catch (NotConnectedException)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch (WebServiceException e)
				{
					ShowWebServiceErrorModalPopup(e);
				}
				catch (Exception e)
				{
					ShowGenericErrorModalPopup(e);
				}
				finally
				{
					IsBusy = false;
				}
			}));

		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand =>
            _closeCommand ??
			(_closeCommand = new MvxCommand(() =>
			{
				// Pops this view through a presentation hint instead of navigating to another view
				// model.
				ChangePresentation(new ClosePresentationHint{CloseType = CloseType.Pop});
            }));

		public override string GoogleAnalyticsTitle => "Appointments : Cancel Confirm";
	}
}
