using System;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    /// <summary>
    /// The tenant code and the day whose aggregation job status is asked for.
    /// </summary>
    [DataContract]
    public class AggregationStatusRequest
    {
        [DataMember(Order = 1)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public DateTime Date { get; set; }
    }
}
