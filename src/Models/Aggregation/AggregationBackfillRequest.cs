/*
 * Carries a backfill request for one tenant from FromDate to ToDate. The DataMember Order values
 * are protobuf field tags and must stay fixed for existing callers.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public class AggregationBackfillRequest
    {
        [DataMember(Order = 1)]
        public string TenantCode { get; set; }

        [DataMember(Order = 2)]
        public DateTime FromDate { get; set; }

        [DataMember(Order = 3)]
        public DateTime ToDate { get; set; }

        [DataMember(Order = 4)] 
        public bool? ForceReaggregation { get; set; }
    }
}
