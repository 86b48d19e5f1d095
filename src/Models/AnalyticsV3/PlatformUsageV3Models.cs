/*
 * Shapes the platform-wide usage response: the overall window, the active tenant count, current
 * and previous-period totals, a dated series of points, per-tenant items and per-medium items. The
 * tenant items and both totals reuse EnrichedCallStats from the InsightsV3 models instead of
 * repeating its fields. Each member sits on one line with its DataMember Order, which is part of
 * the serialized contract and has to stay stable.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.InsightsV3;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV3;

[DataContract]
public class PlatformTenantUsageItem
{
    [DataMember(Order = 1)] public string      TenantCode      { get; set; } = string.Empty;
    /// <summary>
    /// Is initialized with new(), so a tenant item starts with a metrics object rather than null.
    /// </summary>
    [DataMember(Order = 2)] public EnrichedCallStats Metrics   { get; set; } = new();
    [DataMember(Order = 3)] public int         PeakActiveUsers { get; set; }
    [DataMember(Order = 4)] public int         ActiveDays      { get; set; }
    [DataMember(Order = 5)] public int         PreviousPeriodCalls { get; set; }
    [DataMember(Order = 6)] public double      ChangePercentage { get; set; }
    /// <summary>
    /// Is held as a string rather than a DateTime and is nullable, so it may be absent.
    /// </summary>
    [DataMember(Order = 7)] public string?     LastActiveDate  { get; set; }
    /// <summary>
    /// Unlike the other lists in this file, this one has no initializer, so it is null until
    /// assigned.
    /// </summary>
    [DataMember(Order = 8)] public List<PlatformTenantDailyPoint> Daily { get; set; }
}

[DataContract]
public class PlatformUsagePoint
{
    [DataMember(Order = 1)]  public string Date               { get; set; } = string.Empty;
    [DataMember(Order = 2)]  public int    Calls              { get; set; }
    [DataMember(Order = 3)]  public int    InboundCalls       { get; set; }
    [DataMember(Order = 4)]  public int    OutboundCalls      { get; set; }
    [DataMember(Order = 5)]  public int    SuccessfulCalls    { get; set; }
    [DataMember(Order = 6)]  public int    FailedCalls        { get; set; }
    [DataMember(Order = 7)]  public int    VoicemailCalls     { get; set; }
    [DataMember(Order = 8)]  public long   DurationSeconds    { get; set; }
    [DataMember(Order = 9)]  public int    ActiveTenants      { get; set; }
    [DataMember(Order = 10)] public long   TotalTokens        { get; set; }
    [DataMember(Order = 11)] public int    CrmSyncCount       { get; set; }
}

[DataContract]
public class PlatformMediumUsageItem
{
    [DataMember(Order = 1)] public string Medium            { get; set; } = string.Empty;
    [DataMember(Order = 2)] public int    Calls             { get; set; }
    [DataMember(Order = 3)] public int    InboundCalls      { get; set; }
    [DataMember(Order = 4)] public int    OutboundCalls     { get; set; }
    [DataMember(Order = 5)] public long   DurationSeconds   { get; set; }
    [DataMember(Order = 6)] public int    TenantCount       { get; set; }
}

[DataContract]
public class PlatformUsageV3Response : GrpcResponse
{
    /// <summary>
    /// Takes Order 1 here, whereas the V2 responses give Error the last number; the Order values,
    /// not the position in the class, fix each member's place in the contract.
    /// </summary>
    [DataMember(Order = 1)] public override GrpcError         Error           { get; set; }
    [DataMember(Order = 2)] public DateTime                   From            { get; set; }
    [DataMember(Order = 3)] public DateTime                   To              { get; set; }
    [DataMember(Order = 4)] public int                        ActiveTenantCount { get; set; }
    [DataMember(Order = 5)] public EnrichedCallStats          Totals           { get; set; } = new();
    /// <summary>
    /// Is initialized like Totals, so both period summaries exist on a new response even when the
    /// producer fills only one.
    /// </summary>
    [DataMember(Order = 6)] public EnrichedCallStats          PreviousTotals   { get; set; } = new();
    [DataMember(Order = 7)] public List<PlatformUsagePoint>       Series        { get; set; } = [];
    [DataMember(Order = 8)] public List<PlatformTenantUsageItem>  Tenants       { get; set; } = [];
    [DataMember(Order = 9)] public List<PlatformMediumUsageItem>  Mediums       { get; set; } = [];
}
