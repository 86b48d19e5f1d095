/*
 * Reports a backfill's outcome: the echoed tenant and range, the number of tenants processed, the
 * days that succeeded or failed, and one error string per problem. Error overrides the base member
 * and is sent over gRPC but left out of JSON.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public class AggregationBackfillResponse : GrpcResponse
    {
        public AggregationBackfillResponse()
        {
        }

        public AggregationBackfillResponse(GrpcError error)
        {
            this.Error = error;
        }

        [DataMember(Order = 1), JsonIgnore]
        public override GrpcError? Error { get; set; }

        /// <summary>
        /// Tag 2 is unused. Tags identify fields on the wire, so renumbering them breaks existing
        /// clients.
        /// </summary>
        [DataMember(Order = 3)]
        public string TenantCode { get; set; }

        [DataMember(Order = 4)]
        public DateTime FromDate { get; set; }

        [DataMember(Order = 5)]
        public DateTime ToDate { get; set; }

        [DataMember(Order = 6)]
        public int TenantsProcessed { get; set; }

        [DataMember(Order = 7)]
        public int DaysSucceeded { get; set; }

        [DataMember(Order = 8)]
        public int DaysFailed { get; set; }

        /// <summary>
        /// Starts as an empty list, so producers can append without a null check.
        /// </summary>
        [DataMember(Order = 9)]
        public List<string> Errors { get; set; } = [];
    }
}
