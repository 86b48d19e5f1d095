/*
 * Defines the response envelopes returned by the insight and analytics calls. Each one overrides
 * Error with DataMember Order 1 and System.Text.Json's JsonIgnore, so the error travels in the
 * data contract but is left out of JSON output. List responses offer three constructors: one
 * taking data, one taking a GrpcError, and a parameterless one. The error and parameterless
 * constructors both set Data to an empty array, so Data is null only if a caller passes null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class ContactInsightResponse : GrpcListResponse<InsightData>
{
    public ContactInsightResponse(InsightData[] insights)
    {
        Data = insights;
    }

    public ContactInsightResponse(GrpcError error)
    {
        Error = error;
        Data = [];
    }

    protected ContactInsightResponse()
    {
        Data = [];
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    /// <summary>
    /// Data takes Order 2 after Error, and every list response in this file repeats the same
    /// 1-then-2 numbering.
    /// </summary>
    [DataMember(Order = 2)]
    public override InsightData[] Data { get; set; }
}

[DataContract]
public class ContactsInsightResponse : GrpcListResponse<InsightData>
{
    public ContactsInsightResponse(InsightData[] insights)
    {
        Data = insights;
    }

    public ContactsInsightResponse(GrpcError error)
    {
        Error = error;
        Data = [];
    }

    protected ContactsInsightResponse()
    {
        Data = [];
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public override InsightData[] Data { get; set; }
}

[DataContract]
public class CallStatsInsightResponse : GrpcResponse
{

    /// <summary>
    /// Only this constructor sets TeamId. After the error or parameterless constructor, both TeamId
    /// and CallStats are null.
    /// </summary>
    public CallStatsInsightResponse(string teamId, CallStatsInsightData callStats)
    {
        TeamId = teamId;
        CallStats = callStats;
    }

    public CallStatsInsightResponse(GrpcError error)
    {
        Error = error;
    }

    protected CallStatsInsightResponse() { }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public string TeamId { get; set; }

    [DataMember(Order = 3)]
    public CallStatsInsightData? CallStats { get; set; }
}

[DataContract]
public class AgentCallStatsInsightResponse : GrpcListResponse<AgentStatsInsightData>
{
    /// <summary>
    /// Unlike the other list responses, this constructor is public, so code outside the class
    /// hierarchy can create an empty result with new.
    /// </summary>
    public AgentCallStatsInsightResponse()
    {
        Data = [];
    }

    public AgentCallStatsInsightResponse(AgentStatsInsightData[] insights)
    {
        Data = insights;
    }

    public AgentCallStatsInsightResponse(GrpcError error)
    {
        Error = error;
        Data = [];
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public override AgentStatsInsightData[] Data { get; set; }
}

[DataContract]
public class TrendingBookmarksResponse : GrpcListResponse<TrendingBookmarkData>
{
    public TrendingBookmarksResponse(TrendingBookmarkData[] data)
    {
        this.Data = data;
    }

    public TrendingBookmarksResponse(GrpcError error)
    {
        Error = error;
        this.Data = [];
    }

    protected TrendingBookmarksResponse()
    {
        Data = [];
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public override TrendingBookmarkData[] Data { get; set; }
}

[DataContract]
public class AgentAvailabilityStatsResponse : GrpcListResponse<AgentStatusStatData>
{
    public AgentAvailabilityStatsResponse(AgentStatusStatData[] insights)
    {
        Data = insights;
    }

    public AgentAvailabilityStatsResponse(GrpcError error)
    {
        Error = error;
        Data = [];
    }

    protected AgentAvailabilityStatsResponse()
    {
        Data = [];
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public override AgentStatusStatData[] Data { get; set; }
}

[DataContract]
public class CampaignAnalyticsResponse : GrpcResponse
{
    /// <summary>
    /// An instance created this way has Team, TeamAverage and User all null, and no Error.
    /// </summary>
    public CampaignAnalyticsResponse() { }

    /// <summary>
    /// Takes three separate snapshots so that a user's figures can sit beside the team totals and
    /// the team average in one reply.
    /// </summary>
    public CampaignAnalyticsResponse(CampaignAnalyticsData team, CampaignAnalyticsData teamAverage, CampaignAnalyticsData user)
    {
        Team = team;
        TeamAverage = teamAverage;
        User = user;
    }

    /// <summary>
    /// The error constructor leaves all three snapshots null, so callers need to check Error before
    /// reading them.
    /// </summary>
    public CampaignAnalyticsResponse(GrpcError error)
    {
        Error = error;
    }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public CampaignAnalyticsData? Team { get; set; }

    [DataMember(Order = 3)]
    public CampaignAnalyticsData? TeamAverage { get; set; }


    [DataMember(Order = 4)]
    public CampaignAnalyticsData? User { get; set; }
}
