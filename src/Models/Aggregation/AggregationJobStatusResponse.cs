/*
 * Describes an aggregation job for one tenant and day: a status value plus row counts per category
 * (tenant, user, team, bookmark, bookmark action, call outcome and hourly tenant). Error overrides
 * the base member, travels as tag 1 over gRPC and is excluded from JSON.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public class AggregationJobStatusResponse : GrpcResponse
    {
        public AggregationJobStatusResponse()
        {
        }

        /// <summary>
        /// The error-only constructor sets just Error. Counts stay zero, TenantCode stays an empty
        /// string and Date stays default.
        /// </summary>
        public AggregationJobStatusResponse(GrpcError error)
        {
            this.Error = error;
        }

        [DataMember(Order = 1), JsonIgnore]
        public override GrpcError? Error { get; set; }

        [DataMember(Order = 2)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public DateTime Date { get; set; }

        [DataMember(Order = 4)]
        public AggregationJobStatusType Status { get; set; }

        [DataMember(Order = 5)]
        public int TenantUsageCount { get; set; }

        [DataMember(Order = 6)]
        public int UserUsageCount { get; set; }

        [DataMember(Order = 7)]
        public int TeamUsageCount { get; set; }

        [DataMember(Order = 8)]
        public int BookmarkUsageCount { get; set; }

        [DataMember(Order = 9)]
        public int BookmarkActionUsageCount { get; set; }

        [DataMember(Order = 10)]
        public int CallOutcomeUsageCount { get; set; }

        [DataMember(Order = 11)]
        public int HourlyTenantUsageCount { get; set; }
    }
}
