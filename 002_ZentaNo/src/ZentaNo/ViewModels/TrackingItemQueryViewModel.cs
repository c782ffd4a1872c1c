using System;
using System.Threading.Tasks;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;
using System.Linq.Expressions;
using MvvmValidation;
using ZentaNo.Helpers;
using ZentaNo.Navigation;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using System.Linq;

namespace ZentaNo.ViewModels
{
	/// <summary>
	/// Represents the view model to log a query against a track item.
	/// </summary>
	public class TrackingItemQueryViewModel : BaseValidationViewModel
	{
		public override string GoogleAnalyticsTitle => "Query | Track";

		/// <summary>
		/// Gets the case manager.
		/// </summary>
		protected ICaseManager CaseManager { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZentaNo.ViewModels.TrackingItemQueryViewModel"/> class.
		/// </summary>
		/// <param name="caseManager">The <see cref="ICaseManager"/>.</param>
		public TrackingItemQueryViewModel(ICaseManager caseManager)
		{
			CaseManager = caseManager;
		}

		/// <summary>
		/// Sets the properties from the TrackingItemDetailViewModel
		/// </summary>
		/// <param name="trackingItemDetailViewModel">Tracking item detail view model.</param>
		public void Init(TrackingItemDetailViewModel trackingItemDetailViewModel)
		{
			Title = trackingItemDetailViewModel.Title;
			Header = trackingItemDetailViewModel.Header;
			ReferenceNo = trackingItemDetailViewModel.ReferenceNo;
			ActivityDate = trackingItemDetailViewModel.ActivityDate;
			TrackType = trackingItemDetailViewModel.TrackType;
			PhoneNumber = trackingItemDetailViewModel.PhoneNumber;
			Status = trackingItemDetailViewModel.Status;
			Source = trackingItemDetailViewModel.Source;
			ContactId = trackingItemDetailViewModel.ContactId;
		}

		#region Properties
		public string PhoneNumber { get; set; }


		private string _header;
		/// <summary>
		/// Gets or sets the header.
		/// </summary>
		/// <value>The header.</value>
		public string Header
		{
			get { return _header; }
			set { SetProperty(ref _header, value); }
		}

		public string Source { get; set; }

		public string ContactId { get; set; }

		private string _referenceNo;
		/// <summary>
		/// Gets or sets the reference no.
		/// </summary>
		/// <value>The reference no.</value>
		public string ReferenceNo
		{
			get { return _referenceNo; }
			set { SetProperty(ref _referenceNo, value); }
		}

		private DateTime _activityDate;
		/// <summary>
		/// Gets or sets the activity date.
		/// </summary>
		/// <value>The activity date.</value>
		public DateTime ActivityDate
		{
			get { return _activityDate; }
			set { SetProperty(ref _activityDate, value); }
		}

		private TrackingItemStatus _status;
		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public TrackingItemStatus Status
		{
			get { return _status; }
			set { SetProperty(ref _status, value); }
		}

		private TrackingItemType _trackType;
		/// <summary>
		/// Gets or sets the type of the track.
		/// </summary>
		/// <value>The type of the track.</value>
		public TrackingItemType TrackType
		{
			get { return _trackType; }
			set { SetProperty(ref _trackType, value); }
		}		

		private bool _isPositive;
		/// <summary>
		/// Gets or sets whether the <see cref="Status"/> is positive or not.
		/// </summary>
		/// <value>The is positive.</value>
		public bool IsPositive
		{
			get { return _isPositive; }
			set { SetProperty(ref _isPositive, value); }
		}

		/// <summary>
		/// True when ActivityDate is more than three days before the current local time. An
		/// activity at noon on day 1 counts from just after noon on day 4.
		/// </summary>
		public bool HasBeen3Days => (ActivityDate < DateTime.Now.AddDays(-3));

		private string _query;
		/// <summary>
		/// Gets or sets the query.
		/// </summary>
		/// <value>The query.</value>
		public string Query
		{
			get { return _query; }
			set
			{
				// Only a real change of Query reaches SetError, so assigning the same text again
				// leaves the error state alone.
				if (SetProperty(ref _query, value))
				{
					this.SetError(() => Query, false);
				}
			}
		}

		private string _contactNumber;
		/// <summary>
		/// Gets or sets the contact number.
		/// </summary>
		/// <value>The contact number.</value>
		public string ContactNumber
		{
			get { return _contactNumber; }
			set { SetProperty(ref _contactNumber, value); }
		}

		private string _emailAddress;
		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>The email address.</value>
		public string EmailAddress
		{
			get { return _emailAddress; }
			set { SetProperty(ref _emailAddress, value); }
		}
		#endregion

		#region Validation
		protected override void ConfigureValidation()
		{
			// Query
			Validator.AddRequiredRule(() => Query, "Query can't be empty");

			// email address format
			Validator.AddRule(nameof(EmailAddress), () =>
			{
				// The email address is optional. An empty value passes, and the format is checked
				// only when something was entered.
				return RuleResult.Assert(string.IsNullOrEmpty(EmailAddress) || EmailValidator.FormatIsValid(EmailAddress), "Email format incorrect");
			});

			// contact number
			Validator.AddRequiredRule(() => ContactNumber, "How can we get hold of you");

			// contact number format
			Validator.AddRule(nameof(ContactNumber), () =>
			{
				// An empty number passes this rule, so the user sees only the required-rule
				// message, not a format error as well.
				return RuleResult.Assert(string.IsNullOrEmpty(ContactNumber) || MobileNumberValidator.FormatIsValid(ContactNumber), "Contact number format incorrect");
			});
		}
		#endregion

		#region Methods
		/// <summary>
		/// Creates a case with the given user considerations.
		/// </summary>
		/// <returns>The case asynchronous.</returns>
		public async Task CreateCaseAsync()
		{
			// If validation fails, nothing is sent and IsBusy is never touched.
			if (Validate())
			{
				try
				{
					IsBusy = true;
				
					var caseType = CaseType.QueryOrder;
					
					// Only two track types can raise a case. Any other type, such as Appointments,
					// throws, and the general catch below shows it as a popup.
					switch (TrackType)
					{
						case TrackingItemType.ProblemTrackingHistory:
							caseType = CaseType.EscalateCase;
							break;
						case TrackingItemType.YourOrders:
							caseType = CaseType.QueryOrder;
							break;
						default:
							throw new ArgumentOutOfRangeException(nameof(TrackType), string.Format("No matching tracking type [{0}]", TrackType));
					}

                    // Two notes are sent: contact details first, then the query text. The email is
                    // appended only when one was entered.
                    var notes = new[] {
						"service no :" + PhoneNumber + "Please contact the customer on " + ContactNumber + "previous ticket is: " + ReferenceNo + (!string.IsNullOrEmpty(EmailAddress) ? " or " + EmailAddress : ""),
						"Query:"+Query
					};

					// The success modal and GoBack are reached only when the case was created
					// without an exception.
					var caseID = await CaseManager.CreateCaseAsync(caseType, ContactId, Source, nameof(TrackingItemQueryViewModel), null, notes);

					ShowSuccessfulModal("Successfully created case", "Your case ID is: "+ caseID);
					GoBack.Execute();
				}
				catch (NotConnectedException)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch (WebServiceException ex)
				{
					ShowWebServiceErrorModalPopup(ex);
				}
				catch (Exception ex)
				{
					ShowGenericErrorModalPopup(ex);
				}
				finally
				{
					// IsBusy is reset on every path, including each error popup above.
					IsBusy = false;
				}
			}
		}

		IMvxAsyncCommand _logQueryCommand;
		/// <summary>
		/// Gets the log query command.
		/// </summary>
		/// <value>The log query command.</value>
		public IMvxAsyncCommand LogQueryCommand
		{
			get
			{
				// The command is created once and the same instance is returned to every binding.
				return _logQueryCommand ?? (_logQueryCommand = new MvxAsyncCommand(CreateCaseAsync));
			}
		}
		#endregion
	}
}
