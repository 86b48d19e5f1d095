using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for tenant statistics
/// </summary>
[DataContract]
public class TenantStatsRequest
{
    /// <summary>
    /// The only filter for tenant statistics. The type allows null.
    /// </summary>
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
}
