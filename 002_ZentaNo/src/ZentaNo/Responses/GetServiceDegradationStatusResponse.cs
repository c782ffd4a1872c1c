/*
 * Models a service degradation reply as a chain of objects that ends in an array of fault records
 * and one summary. No property here has a JsonProperty attribute. Newtonsoft.Json therefore binds
 * each property by its own name, matched without regard to case, so renaming a property changes
 * which key fills it.
 */
namespace ZentaNo.Responses
{
	public class GetServiceDegradationStatusResponse : BaseResponse
	{
		public GetServiceDegradationStatusPayload payload { get; set; }
	}

	public class GetServiceDegradationStatusPayload
	{
		public ServiceDegradationStatus serviceDegradationStatus { get; set; }
	}

	public class ServiceDegradationStatus
	{
		public DegradationDetail degradationDetail { get; set; }
		public DegradationSummary degradationSummary { get; set; }
	}

	public class DegradationDetail
	{
		/// <summary>
		/// The property shares its name with its element type and binds from that key in any
		/// casing. A missing key leaves null, not an empty array.
		/// </summary>
		public DegradationDetailRecord[] DegradationDetailRecord { get; set; }
	}

	public class DegradationDetailRecord
	{
		public string faultType { get; set; }
		public string faultDescription { get; set; }
		public string faultCode { get; set; }
		public string referenceNumber { get; set; }
		public string additionalInfo { get; set; }
		/// <summary>
		/// Dates and repair times stay strings, so no format is assumed or checked here.
		/// </summary>
		public string faultRegistrationDate { get; set; }
		public string estimatedTimeToRepair { get; set; }
	}

	public class DegradationSummary
	{
		public string degradationDescription { get; set; }
		public string maxEstimatedTimeToRepair { get; set; }
		public string keyDescription { get; set; }
		public string degradationStatus { get; set; }
	}
}
