/*
 * Groups one bill month's most dialled number, longest call and consolidated usage details in
 * plain auto-properties.
 */
using System;
using System.Collections.Generic;
using ZentaNo.Responses;

namespace ZentaNo.Models
{
    public class UsageAnalysisModel
    {
        public DateTime BillMonth { get; set; }

        public MostDialledNumberModel MostDialedNumber { get; set; }

        public LongestVoiceCallModel LongestCall { get; set; }

        public List<GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel> ConsolidatedUsage { get; set; }
    }
}
