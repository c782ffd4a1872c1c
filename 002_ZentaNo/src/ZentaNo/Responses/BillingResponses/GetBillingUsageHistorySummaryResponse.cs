/*
 * Models a tabular usage summary as rows of name–value columns. Each column is found by its
 * ColumnName string rather than by a typed property, and every value arrives as a string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class GetBillingUsageHistorySummaryResponse : BaseResponse
    {
        public class BillingUsageSummaryResult
        {
            [JsonProperty("resultRow")]
            public List<ResultsRow> ResultRow { get; set; }
        }

        public class ResultsRow
        {
            /// <summary>
            /// Columns keep the order they have in the JSON array.
            /// </summary>
            [JsonProperty("column")]
            public List<Column> Column { get; set; }
        }

        public class Column
        {
            [JsonProperty("columnName")]
            public string ColumnName { get; set; }
            [JsonProperty("columnValue")]
            public string ColumnValue { get; set; }
        }

        [JsonProperty("payload")]
        public BillingUsageSummaryResult Payload { get; set; }
    }
}
