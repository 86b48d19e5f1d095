/*
 * Data-contract enum of three aggregation job states, each serialized as an enum member.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public enum AggregationJobStatusType
    {
        [EnumMember]
        NotStarted,
        [EnumMember]
        InProgress,
        [EnumMember]
        Completed,
    }
}
