/*
 * Describes the nested JSON of a previous-test-results reply so Newtonsoft.Json can build it in
 * one pass. The payload holds a list of per-type entries, and each entry holds a list of cached
 * results. Each cached result holds one request result, whose test sets hold name/value result
 * pairs. All types are nested inside the response class, so outside code names them through it.
 * Each JsonProperty key fixes which JSON field fills its property.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetPreviousEntityTestsResponse : BaseResponse
    {
        /// <summary>
        /// The payload is a single object, not an array; the list of entries sits one level down.
        /// </summary>
        [JsonProperty("payload")]
        public PreviousEntityTest Payload { get; set; }

        public class PreviousEntityTest
        {
            /// <summary>
            /// Each item groups the cached runs of one test type; the list is null when the key is
            /// absent.
            /// </summary>
            [JsonProperty("entityPreviousTestResults")]
            public List<EntityPreviousTestResult> EntityPreviousTestResults { get; set; }
        }

        public class ReportedContext
        {
            [JsonProperty("hostID")]
            public string HostID { get; set; }
            [JsonProperty("hostRef")]
            public string HostRef { get; set; }
            [JsonProperty("serviceAffectingInd")]
            public string ServiceAffectingInd { get; set; }
        }

        public class TestSubject
        {
            [JsonProperty("entityID")]
            public string EntityID { get; set; }
            [JsonProperty("entityType")]
            public string EntityType { get; set; }
        }

        public class Result
        {
            [JsonProperty("resultName")]
            public string ResultName { get; set; }
            [JsonProperty("resultValue")]
            public string ResultValue { get; set; }
        }

        public class TestSet
        {
            [JsonProperty("resultCategory")]
            public string ResultCategory { get; set; }
            [JsonProperty("probableRootCause")]
            public string ProbableRootCause { get; set; }
            [JsonProperty("subTestResultTitle")]
            public string SubTestResultTitle { get; set; }
            [JsonProperty("subTestResultCode")]
            public string SubTestResultCode { get; set; }
            [JsonProperty("subTestResultSummary")]
            public string SubTestResultSummary { get; set; }
            [JsonProperty("subTestResultFriendlySummary")]
            public string SubTestResultFriendlySummary { get; set; }
            /// <summary>
            /// The JSON key is the singular result while the property is plural. The attribute ties
            /// them, so the property can be renamed freely but the key text must stay result.
            /// </summary>
            [JsonProperty("result")]
            public List<Result> Results { get; set; }
        }

        public class TestResults
        {
            [JsonProperty("testSet")]
            public List<TestSet> TestSet { get; set; }
        }

        public class TestRequestResult
        {
            [JsonProperty("testResultCode")]
            public string TestResultCode { get; set; }
            [JsonProperty("testResultSummary")]
            public string TestResultSummary { get; set; }
            /// <summary>
            /// Newtonsoft.Json parses the JSON text into a DateTime. A missing key leaves
            /// DateTime.MinValue, and a JSON null makes deserialisation of the whole reply fail.
            /// </summary>
            [JsonProperty("testResultDate")]
            public DateTime TestResultDate { get; set; }
            [JsonProperty("comment")]
            public string Comment { get; set; }
            [JsonProperty("probableRootCause")]
            public string ProbableRootCause { get; set; }
            [JsonProperty("testResults")]
            public TestResults TestResults { get; set; }
        }

        public class CachedResult
        {
            [JsonProperty("testRequestID")]
            public string TestRequestID { get; set; }
            [JsonProperty("reportedContext")]
            public ReportedContext ReportedContext { get; set; }
            [JsonProperty("testSubject")]
            public TestSubject TestSubject { get; set; }
            [JsonProperty("interactionStatus")]
            public string InteractionStatus { get; set; }
            [JsonProperty("testRequestResult")]
            public TestRequestResult TestRequestResult { get; set; }
            /// <summary>
            /// TestType appears at both the cached-result and the entry level. The two are bound
            /// independently, and nothing here checks that they agree.
            /// </summary>
            [JsonProperty("testType")]
            public string TestType { get; set; }
        }

        public class EntityPreviousTestResult
        {
            [JsonProperty("cachedResults")]
            public List<CachedResult> CachedResults { get; set; }
            [JsonProperty("testType")]
            public string TestType { get; set; }
            [JsonProperty("testSummary")]
            public string TestSummary { get; set; }
            [JsonProperty("serviceAffectingInd")]
            public string ServiceAffectingInd { get; set; }
            /// <summary>
            /// TimeToLive and ExecutionTime are non-nullable ints. A missing key leaves 0, which
            /// can't be told apart from a real zero, and a number outside int range fails
            /// deserialisation.
            /// </summary>
            [JsonProperty("timeToLive")]
            public int TimeToLive { get; set; }
            [JsonProperty("executionTime")]
            public int ExecutionTime { get; set; }
            /// <summary>
            /// Available stays a string, so whatever flag text arrives is kept unchanged.
            /// </summary>
            [JsonProperty("available")]
            public string Available { get; set; }
            [JsonProperty("testDescription")]
            public string TestDescription { get; set; }
        }
    }
}
