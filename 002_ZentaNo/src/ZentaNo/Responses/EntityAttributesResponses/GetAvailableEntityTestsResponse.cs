/*
 * Holds the tests available for an entity. These properties have no JsonProperty attributes, so
 * Json.NET matches them to JSON keys by name and ignores case when deserializing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
   public class GetAvailableEntityTestsResponse : BaseResponse
    {
        public GetAvailableEntityTestsPayload payload { get; set; }
    }

    public class GetAvailableEntityTestsPayload
    {
        public List<AvailableEntityTest> availableEntityTests { get; set; }
    }

    public class AvailableEntityTest
    {
        public string testType { get; set; }
        public string testSummary { get; set; }
        public int timeToLive { get; set; }
        public int executionTime { get; set; }
        /// <summary>
        /// available is a string, not a bool, so its value has to be compared as text.
        /// </summary>
        public string available { get; set; }
        public string testDescription { get; set; }
    }
}
