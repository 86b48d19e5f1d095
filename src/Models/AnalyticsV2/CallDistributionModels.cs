/*
 * Carries a call distribution query and its answer across the gRPC contract. The request names a
 * tenant, a date window or time-range label, and a distribution mode. The response nests its
 * results as tenant, then item, then inbound and outbound direction data, then per-status counts.
 * Each DataMember Order number is part of the serialized contract, so renumbering or reusing one
 * breaks peers built on the existing numbers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for call distribution analytics
/// Simple request without signals, pagination, or sorting
/// </summary>
[DataContract]
public class CallDistributionRequest
{
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
    
    [DataMember(Order = 2)]
    public DateTime? StartDate { get; set; }
    
    [DataMember(Order = 3)]
    public DateTime? EndDate { get; set; }
    
    [DataMember(Order = 4)]
    public string? TimeRange { get; set; }
    
    /// <summary>
    /// Defaults to "mediumwise" when a request object is built in code without setting it, so
    /// callers that omit the mode get that one.
    /// </summary>
    [DataMember(Order = 5)]
    public string DistributionType { get; set; } = "mediumwise"; // "mediumwise" or "numberwise"
}

/// <summary>
/// gRPC Response model for call distribution analytics
/// </summary>
[DataContract]
public class CallDistributionResponse : GrpcResponse
{
    /// <summary>
    /// Has no initializer, so this list is null until the producer assigns it and readers need a
    /// null check before iterating.
    /// </summary>
    [DataMember(Order = 1)]
    public List<TenantDistribution> Distributions { get; set; }
    
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}

[DataContract]
public class TenantDistribution
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; }
    
    /// <summary>
    /// Also has no initializer, so a tenant entry can carry a null item list.
    /// </summary>
    [DataMember(Order = 2)]
    public List<CallDistributionItem> Distributions { get; set; }
}

[DataContract]
public class CallDistributionItem
{
    [DataMember(Order = 1)]
    public string Type { get; set; } // "caller" or medium type
    
    [DataMember(Order = 2)]
    public CallDirectionData Inbound { get; set; }
    
    [DataMember(Order = 3)]
    public CallDirectionData Outbound { get; set; }
}

[DataContract]
public class CallDirectionData
{
    [DataMember(Order = 1)]
    public int International { get; set; }
    
    [DataMember(Order = 2)]
    public int Domestic { get; set; }
    
    [DataMember(Order = 3)]
    public double InternationalDuration { get; set; }
    
    [DataMember(Order = 4)]
    public double DomesticDuration { get; set; }

    [DataMember(Order = 5)]
    public List<CallStatuses> Statuses { get; set; }
}

[DataContract]
public class CallStatuses
{
    [DataMember(Order = 1)]
    public string Status { get; set; }

    /// <summary>null = direction not applicable for this medium</summary>
    [DataMember(Order = 2)]
    public int? Count { get; set; }
}
