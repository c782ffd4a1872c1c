/*
 * Holds the details of one content-service subscription as bindable properties and turns the
 * user's choices into navigation. Each setter goes through SetProperty, so a bound view is told of
 * every change. Four lazily built commands each open another view model. The opt-out, accept and
 * reject commands pass the subscriber MSISDN under the name key, together with partner and token
 * ids. They read the properties when the command runs, so the values must already be set by then.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmValidation;
using ZentaNo.Enumerations;
using static ZentaNo.Enumerations.ContentServicesEnumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Services;
using ZentaNo.ViewModels.MyProducts.CommandCentre;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription;

namespace ZentaNo.ViewModels
{
	public class ContentServicesViewModel : BaseViewModel
	{
		public string ItemID
		{
			get { return _itemID; }
			set
			{
				SetProperty(ref _itemID, value, nameof(ItemID));
			}
		}

		public string ContactId
		{
			get { return _contactId; }
			set
			{
				SetProperty(ref _contactId, value, nameof(ContactId));
			}
		}

		public string Source
		{
			get { return _source; }
			set
			{
				SetProperty(ref _source, value, nameof(Source));
			}
		}

		public double Amount
		{
			get { return _amount; }
			set
			{
				SetProperty(ref _amount, value, nameof(Amount));
			}
		}

		public string ServiceName
		{
			get { return _serviceName; }
			set
			{
				SetProperty(ref _serviceName, value, nameof(ServiceName));
			}
		}

		public string PartnerId
		{
			get { return _partnerId; }
			set
			{
				SetProperty(ref _partnerId, value, nameof(PartnerId));
			}
		}

		public string PartnerMSISDN
		{
			get { return _partnerMSISDN; }
			set
			{
				SetProperty(ref _partnerMSISDN, value, nameof(PartnerMSISDN));
			}
		}

		public string SubscriberMSISDN
		{
			get { return _subscriberMSISDN; }
			set
			{
				SetProperty(ref _subscriberMSISDN, value, nameof(SubscriberMSISDN));
			}
		}

		public string TokenId
		{
			get { return _tokenId; }
			set
			{
				SetProperty(ref _tokenId, value, nameof(TokenId));
			}
		}

		public string ServiceSubheading
		{
			get { return _serviceSubheading; }
			set
			{
				SetProperty(ref _serviceSubheading, value, nameof(ServiceSubheading));
			}
		}

		/// <summary>
		/// Enum-typed properties hold the enum's zero value until something assigns them.
		/// </summary>
		public BillingInterval BillingInterval
		{
			get { return _billingInterval; }
			set
			{
				SetProperty(ref _billingInterval, value, nameof(BillingInterval));
			}
		}

		/// <summary>
		/// Nullable, so it stays null until a timestamp is assigned rather than defaulting to
		/// DateTime.MinValue.
		/// </summary>
		public DateTime? OptInRequestDateTime
		{
			get { return _optInRequestDateTime; }
			set
			{
				SetProperty(ref _optInRequestDateTime, value, nameof(OptInRequestDateTime));
			}
		}

		public DateTime? OptInResponseDateTime
		{
			get { return _optInResponseDateTime; }
			set
			{
				SetProperty(ref _optInResponseDateTime, value, nameof(OptInResponseDateTime));
			}
		}

		public ContentFrequency ContentFrequency
		{
			get { return _contentFrequency; }
			set
			{
				SetProperty(ref _contentFrequency, value, nameof(ContentFrequency));
			}
		}

		public BearerType BearerType
		{
			get { return _bearerType; }
			set
			{
				SetProperty(ref _bearerType, value, nameof(BearerType));
			}
		}

		public string Status
		{
			get { return _status; }
			set
			{
				SetProperty(ref _status, value, nameof(Status));
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				SetProperty(ref _isExpanded, value, nameof(IsExpanded));
			}
		}

		public string SubscriberResponse
		{
			get { return _subscriberResponse; }
			set
			{
				SetProperty(ref _subscriberResponse, value, nameof(SubscriberResponse));
			}
		}

		public string ServiceId
		{
			get { return _serviceId; }
			set
			{
				SetProperty(ref _serviceId, value, nameof(ServiceId));
			}
		}

		public string TransactionId
		{
			get { return _transactionId; }
			set
			{
				SetProperty(ref _transactionId, value, nameof(TransactionId));
			}
		}

		private bool YesOrNo { get { return true; } }
		public override string GoogleAnalyticsTitle => "Content Services | Subscription";

		private string _itemID;
		private string _contactId;
		private string _source;
		private double _amount;
		private string _serviceName;
		private string _partnerId;
		private string _partnerMSISDN;
		private string _subscriberMSISDN;
		private string _tokenId;
		private string _serviceSubheading;
		private BillingInterval _billingInterval;
		private DateTime? _optInRequestDateTime;
		private DateTime? _optInResponseDateTime;
		private ContentFrequency _contentFrequency;
		private BearerType _bearerType;
		private string _status;
		private bool _isExpanded;
		private string _subscriberResponse;
		private string _serviceId;
		private string _transactionId;

		/// <summary>
		/// Each command field starts null and is filled on the first read of its property, so later
		/// reads return the same command instance.
		/// </summary>
		private IMvxAsyncCommand _rejectCommand;

		public IMvxAsyncCommand RejectCommand =>
			_rejectCommand ??
			(_rejectCommand = new MvxAsyncCommand(RejectionAsync));

		private IMvxAsyncCommand _acceptCommand;

		public IMvxAsyncCommand AcceptCommand =>
			_acceptCommand ??
			(_acceptCommand = new MvxAsyncCommand(AcceptingAsync));

		private IMvxAsyncCommand _optOutCommand;

		public IMvxAsyncCommand OptOutCommand =>
			_optOutCommand ??
			(_optOutCommand = new MvxAsyncCommand(callModelAsnc));

		private IMvxAsyncCommand _buttonNo;
		public IMvxAsyncCommand ButtonNo =>
			_buttonNo ??
			(_buttonNo = new MvxAsyncCommand(NoCancellation));

		/// <summary>
		/// Opens PopupViewModel with the subscriber MSISDN as key. Unlike accept and reject, it
		/// sends PartnerMSISDN instead of TransactionId. The method contains no await, so it
		/// finishes synchronously once the navigation request is made.
		/// </summary>
		private async Task callModelAsnc()
		{
			ShowViewModel<PopupViewModel>(new
			{
				key = SubscriberMSISDN,
				partnerMsisdn = PartnerMSISDN,
				partnerId = PartnerId,
				tokenId = TokenId
			});
		}

		/// <summary>
		/// Answering no goes straight to CommandCentreViewModel with no navigation parameters.
		/// </summary>
		private async Task NoCancellation()
		{
			ShowViewModel<CommandCentreViewModel>();
		}

		/// <summary>
		/// Opens AcceptPopupViewModel with key, transactionId, partnerId and tokenId. Whatever
		/// these properties hold at execution time, including null, is what gets passed.
		/// </summary>
		private async Task AcceptingAsync()
		{
			ShowViewModel<AcceptPopupViewModel>(new
			{
				key = SubscriberMSISDN,
				transactionId = TransactionId,
				partnerId = PartnerId,
				tokenId = TokenId
			});
		}

		/// <summary>
		/// Mirrors AcceptingAsync with the same four anonymous-object parameters, but targets
		/// RejectPopupViewModel.
		/// </summary>
		private async Task RejectionAsync()
		{
			ShowViewModel<RejectPopupViewModel>(new
			{
				key = SubscriberMSISDN,
				transactionId = TransactionId,
				partnerId = PartnerId,
				tokenId = TokenId
			});
		}
	}
}
