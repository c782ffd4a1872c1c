/*
 * Defines a fixed set of tracking statuses as static instances. Each instance pairs a raw status
 * string from the service with a customer-facing message and two flags. Every constructed instance
 * adds itself to a static list, and GetStatus searches that list case-insensitively in declaration
 * order, returning UNKNOWN when nothing matches. Static fields initialise top to bottom, so the
 * list must be declared before the first instance. When two instances share a status string, only
 * the earlier one can be found. ToString yields the friendly message, so an instance can be bound
 * or printed directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaNo.Enumerations
{
	public class TrackingItemStatus
	{
		/// <summary>
		/// Raw status text that GetStatus matches while ignoring case under the current culture. Of
		/// two instances whose Status differs only by case, such as CLOSED and Closed, only the
		/// earlier one can be returned.
		/// </summary>
		public string Status { get; }

		/// <summary>
		/// Message shown to the customer and returned by ToString. It is settable on shared static
		/// instances, so an assignment changes the text for every holder of that instance.
		/// </summary>
		public string FriendlyMessage { get; set; }

		/// <summary>
		/// Set only through the constructor, and false when the argument is left out, as in the
		/// Accepted to Under_Review group.
		/// </summary>
		public bool IsPositive { get; }

		/// <summary>
		/// True only for UNKNOWN among the instances declared here, so callers can test for the
		/// fallback without comparing references.
		/// </summary>
		public bool IsUnknown { get; }

		/// <summary>
		/// Registry filled by the constructor. It must stay declared above every static instance
		/// because field initialisers run in textual order; declared later, it would still be null
		/// when the first constructor calls Add, and type initialisation would fail.
		/// </summary>
		private static List<TrackingItemStatus> _instances = new List<TrackingItemStatus>();

		/// <summary>
		/// Fallback that GetStatus returns when nothing matches, including for null input.
		/// </summary>
		public static readonly TrackingItemStatus UNKNOWN = new TrackingItemStatus("", "Unknown", false, true);
		/// <summary>
		/// Plain progress statuses whose message repeats the status text; each passes isPositive
		/// false.
		/// </summary>
		public static readonly TrackingItemStatus InProgress = new TrackingItemStatus("In Progress", "In Progress", false);
		public static readonly TrackingItemStatus Logged = new TrackingItemStatus("Logged", "Logged", false);

		/// <summary>
		/// Short-code statuses, each passing isPositive false explicitly; the codes are matched as
		/// they stand, with no expansion.
		/// </summary>
		public static readonly TrackingItemStatus EP = new TrackingItemStatus("EP", "Expired! System was under strain and did not gather all the required data in time", false);
		public static readonly TrackingItemStatus INITIAL = new TrackingItemStatus("Initial", "Order has recently been created", false);
		public static readonly TrackingItemStatus OH = new TrackingItemStatus("OH", "Waiting for another related order to be completed first", false);
		public static readonly TrackingItemStatus TC = new TrackingItemStatus("TC", "Will be in touch with cancellation docs", false);
		public static readonly TrackingItemStatus TO_BE_CANCELLED = new TrackingItemStatus("To Be Cancelled", "Order is pending cancelation", false);
		public static readonly TrackingItemStatus EXECUTING = new TrackingItemStatus("Executing", "Order is currently being processed", false);

		public static readonly TrackingItemStatus FU = new TrackingItemStatus("FU", "Unexpected delay which is being attended to", false);
		public static readonly TrackingItemStatus NE = new TrackingItemStatus("NE", "Checking your records", false);
		public static readonly TrackingItemStatus FI = new TrackingItemStatus("FI", "Glad that you chose prirodex", false);

		/// <summary>
		/// DE and SB carry the same message but are separate statuses, each found only by its own
		/// code.
		/// </summary>
		public static readonly TrackingItemStatus DE = new TrackingItemStatus("DE", "Checking stock in our warehouse", false);
		public static readonly TrackingItemStatus NO = new TrackingItemStatus("NO", "Almost there", false);

		public static readonly TrackingItemStatus BA = new TrackingItemStatus("BA", "Being updated with all your finer details", false);
		public static readonly TrackingItemStatus AM = new TrackingItemStatus("AM", "Finer details have been updated", false);

		public static readonly TrackingItemStatus SB = new TrackingItemStatus("SB", "Checking stock in our warehouse", false);
		public static readonly TrackingItemStatus EX = new TrackingItemStatus("EX", "Checking youre records", false);
		public static readonly TrackingItemStatus IN = new TrackingItemStatus("IN", "Glad that you chose Prirodex", false);

		/// <summary>
		/// From here the instances pass isPositive true; for these three the message equals the
		/// status text.
		/// </summary>
		public static readonly TrackingItemStatus JobDone = new TrackingItemStatus("Job Done", "Job Done", true);
		public static readonly TrackingItemStatus Resolved = new TrackingItemStatus("Resolved", "Resolved", true);
		public static readonly TrackingItemStatus CLOSED = new TrackingItemStatus("CLOSED", "CLOSED", true);

		/// <summary>
		/// These short codes also pass isPositive true.
		/// </summary>
		public static readonly TrackingItemStatus DC = new TrackingItemStatus("DC", "Someone pulled the plug", true);
		public static readonly TrackingItemStatus CA = new TrackingItemStatus("CA", "Sad to see you go", true);
		public static readonly TrackingItemStatus DONE = new TrackingItemStatus("Done", "Order has been completed and is in service", true);
		/// <summary>
		/// Registered before the later Cancelled with the same Status text, so
		/// GetStatus("cancelled") always returns this instance and its order message.
		/// </summary>
		public static readonly TrackingItemStatus CANCELLED = new TrackingItemStatus("Cancelled", "Order has been successfully cancelled", true);

		/// <summary>
		/// DO passes isPositive true like the codes above it.
		/// </summary>
		public static readonly TrackingItemStatus DO = new TrackingItemStatus("DO", "Being gift wrapped", true);

		/// <summary>
		/// This group leaves out both flags, so each instance gets isPositive false and isUnknown
		/// false from the constructor defaults.
		/// </summary>
		public static readonly TrackingItemStatus Accepted = new TrackingItemStatus("Accepted", "We are busy investigating the cause of the problem.");
		public static readonly TrackingItemStatus Approved = new TrackingItemStatus("Approved", "We have identified the cause of the problem and the issue is now being handled by our awesome team.");
		public static readonly TrackingItemStatus Attended = new TrackingItemStatus("Attended", "The cause of the problem has not been found yet.Apologies for the delay, we will however, keep you posted.");
		public static readonly TrackingItemStatus Awaiting = new TrackingItemStatus("Awaiting Customer Information", "We need a bit more information from you regarding your problem.Please contact us as soon as possible.");
		public static readonly TrackingItemStatus Customer_Cleared = new TrackingItemStatus("Customer Cleared", "Your problem has been cleared, thank you for letting us know.");
		public static readonly TrackingItemStatus Customer_Delayed = new TrackingItemStatus("Customer Delayed", "You have requested that we delay resolving your problem.Please let us know when to resume.");
		public static readonly TrackingItemStatus Customer_Requests_Work_Resumes = new TrackingItemStatus("Customer Requests Work Resumes", "Thank you for notifying us, we will resume working on your problem.");
		public static readonly TrackingItemStatus Deferred = new TrackingItemStatus("Deferred", "Due to the complexity of your problem, we require a bit more time to determine the cause. We will keep you posted.");
		public static readonly TrackingItemStatus Dispatched = new TrackingItemStatus("Dispatched", "A technician has been assigned to your problem.");
		public static readonly TrackingItemStatus OPEN = new TrackingItemStatus("OPEN", "We have your problem in hand and are working toward resolving it.");
		public static readonly TrackingItemStatus On_Hold = new TrackingItemStatus("On Hold", "Due to the complexity of your problem, we require a bit more time to determine the cause. We will keep you posted.");
		public static readonly TrackingItemStatus Pending_Notification = new TrackingItemStatus("Pending Notification", "Due to the complexity of your problem, we require a bit more time to determine the cause. We will keep you posted.");
		public static readonly TrackingItemStatus Solving = new TrackingItemStatus("Solving", "We know what the cause is and your problem should be resolved soon.");
		public static readonly TrackingItemStatus Prirodex_Delayed = new TrackingItemStatus("Prirodex Delayed", "Due to the complexity of your problem, we require a bit more time to solve it. We will keep you posted.");
		public static readonly TrackingItemStatus Prirodex_Queued = new TrackingItemStatus("Prirodex Queued", "We are experiencing a slight delay due to large volumes. Apologies, we will keep you posted.");
		public static readonly TrackingItemStatus Prirodex_Reject_Customer_Cancel = new TrackingItemStatus("Prirodex Reject Customer Cancel", "Unfortunately, your problem cannot be cancelled due to a technician already being assigned to resolve it");
		public static readonly TrackingItemStatus Prirodex_investigating_the_problem_cause = new TrackingItemStatus("Prirodex investigating the problem cause", "We are busy investigating the cause of the problem.");
		public static readonly TrackingItemStatus Prirodex_resolving = new TrackingItemStatus("Prirodex resolving", "A technician has been assigned to your problem.");
		public static readonly TrackingItemStatus Under_Review = new TrackingItemStatus("Under Review", "Due to the complexity of your problem, we require a bit more time to determine the cause. We will keep you posted.");

		/// <summary>
		/// Unlike the group above, these pass isPositive true.
		/// </summary>
		public static readonly TrackingItemStatus Customer_Request_Cancel = new TrackingItemStatus("Customer Request Cancel", "Thanks for letting us know.We are in the process of cancelling your problem.", true);
		public static readonly TrackingItemStatus Provisionally_Clear = new TrackingItemStatus("Provisionally Clear", "Your problem has been resolved.We are waiting for your confirmation to close it.", true);
		public static readonly TrackingItemStatus Request_to_Clear = new TrackingItemStatus("Request to Clear", "Your problem has been resolved.We are waiting for your confirmation to close it.", true);
		public static readonly TrackingItemStatus Resolved_Pending_Customer_Confirmation = new TrackingItemStatus("Resolved - Pending Customer Confirmation", "Your problem has been resolved.We are waiting for your confirmation to close it.", true);
		public static readonly TrackingItemStatus Solved_Pending_Customer_Confirmation = new TrackingItemStatus("Solved - Pending Customer Confirmation", "Your problem has been resolved.We are waiting for your confirmation to close it.", true);

		/// <summary>
		/// New and New Case are separate entries. The match covers the whole string, so "new case"
		/// never returns New.
		/// </summary>
		public static readonly TrackingItemStatus New = new TrackingItemStatus("New", "We are busy investigating the cause of the problem.");
		public static readonly TrackingItemStatus New_Case = new TrackingItemStatus("New Case", "We are busy investigating the cause of the problem.");

		/// <summary>
		/// Upper-case closing statuses that pass isPositive true; they do not collide with any
		/// other Status text.
		/// </summary>
		public static readonly TrackingItemStatus CLOSED_CUSTOMER_CANCELLED = new TrackingItemStatus("CLOSED CUSTOMER CANCELLED", "Thanks for letting us know.We are in the process of cancelling your problem.", true);
		public static readonly TrackingItemStatus CLOSED_PRIRODEX_CANCELLED = new TrackingItemStatus("CLOSED PRIRODEX CANCELLED", "This problem is closed.", true);

		/// <summary>
		/// Shares its Status with CANCELLED, which is earlier in the list, so lookup never reaches
		/// this instance or its message.
		/// </summary>
		public static readonly TrackingItemStatus Cancelled = new TrackingItemStatus("Cancelled", "This problem is closed.", true);
		/// <summary>
		/// Differs from CLOSED only by case, and the comparison ignores case, so
		/// GetStatus("Closed") returns CLOSED with message "CLOSED" rather than this instance.
		/// </summary>
		public static readonly TrackingItemStatus Closed = new TrackingItemStatus("Closed", "This problem is closed.", true);
		public static readonly TrackingItemStatus Closed_Obsolete = new TrackingItemStatus("Closed - Obsolete", "This problem is closed.", true);
		public static readonly TrackingItemStatus Closed_Incomplete = new TrackingItemStatus("Closed Incomplete", "Due to certain circumstances, we could not resolve this problem and has been closed for now.Please chat to us for more information.", true);
		public static readonly TrackingItemStatus Customer_Cancelled = new TrackingItemStatus("Customer Cancelled", "Thanks for letting us know.We are in the process of cancelling your problem.", true);
		public static readonly TrackingItemStatus Obsolete = new TrackingItemStatus("Obsolete", "This problem is closed.", true);
		public static readonly TrackingItemStatus Rejected = new TrackingItemStatus("Rejected", "Due to certain circumstances, we could not resolve this problem and has been closed for now.Please chat to us for more information.", true);
		public static readonly TrackingItemStatus Prirodex_cancelled = new TrackingItemStatus("Prirodex cancelled", "This problem is closed.", true);

		/// <summary>
		/// Every call appends to the shared registry, not just the calls from the static fields. An
		/// instance created at run time therefore also becomes a lookup candidate, placed after all
		/// the declared ones.
		/// </summary>
		public TrackingItemStatus(string status, string friendlyMessage, bool isPositive = false, bool isUnknown = false)
		{
			this.Status = status;
			this.FriendlyMessage = friendlyMessage;
			this.IsPositive = isPositive;
			this.IsUnknown = isUnknown;
			// Appending in construction order is what gives earlier declarations precedence in
			// GetStatus.
			_instances.Add(this);
		}

		/// <summary>
		/// Returns the customer message rather than the raw status, so string formatting and list
		/// display show the friendly text.
		/// </summary>
		public override string ToString()
		{
			return FriendlyMessage;
		}

		/// <summary>
		/// Scans the registry in declaration order, comparing with CurrentCultureIgnoreCase. Null
		/// matches nothing because Equals with a null argument returns false, and the ?? then
		/// supplies UNKNOWN. An unrecognised string such as "shipped" also yields UNKNOWN, so the
		/// result is never null.
		/// </summary>
		public static TrackingItemStatus GetStatus(string status)
		{
			return _instances.FirstOrDefault(x => x.Status.Equals(status, StringComparison.CurrentCultureIgnoreCase)) ?? UNKNOWN;
		}
	}
}
