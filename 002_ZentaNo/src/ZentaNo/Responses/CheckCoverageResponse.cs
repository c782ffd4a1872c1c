/*
 * Plain data classes that Newtonsoft.Json fills from a coverage-check reply. The root carries an
 * error code, an error string and a message, a Results object whose Items list wraps one Payload
 * each, and an AddressVerify list of DuplicateAddresses candidates. Each Payload nests AccessInfo,
 * then DataAccessInfo, then a list of DataAccess port records, alongside string boundary flags and
 * int speeds with separate unit strings. Every property is bound by an explicit JsonProperty name,
 * so the C# names can change freely but the attribute strings must match the wire keys, including
 * their mixed casing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class CheckCoverageResponse
    {
        [JsonProperty(PropertyName = "errorCode")]
        public int ErrorCode { get; set; }

		[JsonProperty(PropertyName = "errorString")]
        public string ErrorString { get; set; }

		[JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

		[JsonProperty(PropertyName = "results")]
        public Results Results { get; set; }

        /// <summary>
        /// Unlike the camel-case keys above, this key is capitalised; it is null when the reply has
        /// no such key, so callers must check it before iterating.
        /// </summary>
        [JsonProperty(PropertyName = "AddressVerify")]
        public List<DuplicateAddresses> AddressVerify { get; set; } 
    }

    public class DataAccess
    {
        /// <summary>
        /// Port counts arrive as ints; a key that is absent leaves 0, which cannot be told apart
        /// from a real zero count.
        /// </summary>
        [JsonProperty(PropertyName = "assignablePorts")]
        public int AssignablePorts { get; set; }

		[JsonProperty(PropertyName = "availablePortCount")]
        public int AvailablePortCount { get; set; }

		[JsonProperty(PropertyName = "maximumExchangeSpeed")]
        public int MaximumExchangeSpeed { get; set; }

		[JsonProperty(PropertyName = "totalPortCount")]
        public int TotalPortCount { get; set; }

		[JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// This wrapper and AccessInfo mirror two nested JSON objects, so reaching a port record takes
    /// Payload.AccessInfo.DataAccessInfo.DataAccess.
    /// </summary>
    public class DataAccessInfo
    {
        [JsonProperty(PropertyName = "dataAccess")]
        public List<DataAccess> DataAccess { get; set; }
    }

    public class AccessInfo
    {
        [JsonProperty(PropertyName = "dataAccessInfo")]
        public DataAccessInfo DataAccessInfo { get; set; }
    }

    public class Payload
    {
        [JsonProperty(PropertyName = "SEQUENCE_ID")]
        public string SequenceId { get; set; }

		[JsonProperty(PropertyName = "AMID")]
        public string AMId { get; set; }

		[JsonProperty(PropertyName = "ADDRESS")]
        public string Address { get; set; }

		/// <summary>
		/// Coordinates are kept as the strings sent, so nothing here parses them and callers must
		/// convert them before doing any arithmetic.
		/// </summary>
		[JsonProperty(PropertyName = "LAT")]
        public string Lat { get; set; }

		/// <summary>
		/// The LON key binds to a property named Long.
		/// </summary>
		[JsonProperty(PropertyName = "LON")]
        public string Long { get; set; }

		[JsonProperty(PropertyName = "TM3G")]
        public string TM3G { get; set; }

		[JsonProperty(PropertyName = "TMLTE")]
        public string TMLTE { get; set; }

        [JsonProperty(PropertyName = "TMLTEADV")]
        public string TMLTEADV { get; set; }

		[JsonProperty(PropertyName = "FTTHBoundary")]
        public string FTTHBoundary { get; set; }

		[JsonProperty(PropertyName = "VDSLBoundary")]
        public string VDSLBoundary { get; set; }

		[JsonProperty(PropertyName = "DSLBoundary")]
        public string DSLBoundary { get; set; }

		/// <summary>
		/// Each int speed pairs with the unit string that follows it, so the number alone does not
		/// give a rate; a missing speed key reads as 0.
		/// </summary>
		[JsonProperty(PropertyName = "CBRSpeed")]
        public int CBRSpeed { get; set; }

		[JsonProperty(PropertyName = "CBRSpeedUnit")]
        public string CBRSpeedUnit { get; set; }

		[JsonProperty(PropertyName = "DPSpeed")]
        public int DPSpeed { get; set; }

		[JsonProperty(PropertyName = "DPSpeedUnit")]
        public string DPSpeedUnit { get; set; }

		[JsonProperty(PropertyName = "accessInfo")]
        public AccessInfo AccessInfo { get; set; }

		[JsonProperty(PropertyName = "fibreProductSpeed")]
        public int FibreProductSpeed { get; set; }

		[JsonProperty(PropertyName = "fibreProductSpeedUnit")]
        public string FibreProductSpeedUnit { get; set; }

		[JsonProperty(PropertyName = "productSpeed")]
        public int ProductSpeed { get; set; }

		[JsonProperty(PropertyName = "productSpeedUnit")]
        public string ProductSpeedUnit { get; set; }
    }

    /// <summary>
    /// One candidate address row; DIST and the LR coordinates stay strings, so ordering candidates
    /// by distance needs the caller to parse them.
    /// </summary>
    public class DuplicateAddresses
    {
        [JsonProperty(PropertyName = "AMID")]
        public string AMID { get; set; }

        [JsonProperty(PropertyName = "DIST")]
        public string DIST { get; set; }

        [JsonProperty(PropertyName = "LR_Address")]
        public string LR_Address { get; set; }

        [JsonProperty(PropertyName = "LR_LAT")]
        public string LR_LAT { get; set; }

        [JsonProperty(PropertyName = "LR_LON")]
        public string LR_LON { get; set; }

    }

    /// <summary>
    /// This wrapper exists because each element of the items array is an object holding a payload
    /// key, not the payload itself.
    /// </summary>
    public class ResponseItem
    {
        [JsonProperty(PropertyName = "payload")]
        public Payload Payload { get; set; }
    }
    
    public class Results
    {
        [JsonProperty(PropertyName = "items")]
        public List<ResponseItem> Items { get; set; }

    }
}
