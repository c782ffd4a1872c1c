/*
 * Models a service entitlement reply in which the payload wraps one entitlement holding a list of
 * detail records and a summary. Every property binds by its own name except one that is explicitly
 * keyed.
 */
using System.Collections.Generic;

namespace ZentaNo.Responses
{
	public class GetServiceEntitlementResponse : BaseResponse
	{
		public GetServiceEntitlementPayload payload { get; set; }
	}

	public class GetServiceEntitlementPayload
	{
		public ServiceEntitlement serviceEntitlement { get; set; }
	}

	public class ServiceEntitlement
	{
		public EntitlementDetail entitlementDetail { get; set; }
		public EntitlementSummary entitlementSummary { get; set; }
	}

	public class EntitlementDetail
	{
		public List<EntitlementDetailRecord> entitlementDetailRecord { get; set; }
	}

	public class EntitlementDetailRecord
	{
		public string entitlementType { get; set; }
		public string entitlementStatus { get; set; }
		public string description { get; set; }
	}

	public class EntitlementSummary
	{
		public string EntitlementDescription { get; set; }
		/// <summary>
		/// The attribute sets the key to serviceDecription, so this property fills only from that
		/// key and not from one spelled serviceDescription.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("serviceDecription")]
		public string ServiceDescription { get; set; }
		public string EntitlementStatus { get; set; }
	}
}
