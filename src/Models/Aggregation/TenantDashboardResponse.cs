/*
 * Summarizes a tenant's calls over a date range. It reports totals split by direction, result and
 * domestic versus international, plus duration, average scores, actions triggered and completed,
 * token usage, CRM syncs, active users, bookmark events and a per-day series of DailyDataPoint.
 * Unlike the responses above, it does not derive from GrpcResponse and has no Error member.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public class TenantDashboardResponse
    {
        [DataMember(Order = 1)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public DateTime FromDate { get; set; }

        [DataMember(Order = 3)]
        public DateTime ToDate { get; set; }

        [DataMember(Order = 4)]
        public int TotalCalls { get; set; }

        [DataMember(Order = 5)]
        public int InboundCalls { get; set; }

        [DataMember(Order = 6)]
        public int OutboundCalls { get; set; }

        [DataMember(Order = 7)]
        public int SuccessfulCalls { get; set; }

        [DataMember(Order = 8)]
        public int FailedCalls { get; set; }

        /// <summary>
        /// Total duration is whole minutes in a long, while the average below is in seconds as a
        /// double.
        /// </summary>
        [DataMember(Order = 9)]
        public long TotalDurationMinutes { get; set; }

        [DataMember(Order = 10)]
        public double AverageCallDurationSeconds { get; set; }

        [DataMember(Order = 11)]
        public double AverageDispositionScore { get; set; }

        [DataMember(Order = 12)]
        public double AverageSentimentScore { get; set; }

        [DataMember(Order = 13)]
        public int DomesticCalls { get; set; }

        [DataMember(Order = 14)]
        public int InternationalCalls { get; set; }

        /// <summary>
        /// Percentages are stored separately from the counts above, and this class computes
        /// neither.
        /// </summary>
        [DataMember(Order = 15)]
        public double DomesticCallPercent { get; set; }

        [DataMember(Order = 16)]
        public double InternationalCallPercent { get; set; }

        [DataMember(Order = 17)]
        public int TotalActionsTriggered { get; set; }

        [DataMember(Order = 18)]
        public int ActionsCompleted { get; set; }

        [DataMember(Order = 19)]
        public long TotalInputTokens { get; set; }

        [DataMember(Order = 20)]
        public long TotalOutputTokens { get; set; }

        [DataMember(Order = 21)]
        public int CrmSyncCount { get; set; }

        [DataMember(Order = 22)]
        public int ActiveUsers { get; set; }

        [DataMember(Order = 23)]
        public int TotalBookmarkEvents { get; set; }

        /// <summary>
        /// It has no initializer, so it stays null unless the producer assigns a list.
        /// </summary>
        [DataMember(Order = 24)]
        public List<DailyDataPoint> DailyTrend { get; set; }
    }
}
