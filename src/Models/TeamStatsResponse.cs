/*
 * Returns team statistics as three TeamAnalyticsData sets, for the team, the team average and a
 * single user, or a GrpcError in their place.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class TeamStatsResponse : GrpcResponse
{
    public TeamStatsResponse(TeamAnalyticsData team, TeamAnalyticsData teamAverage, TeamAnalyticsData user)
    {
        Team = team;
        TeamAverage = teamAverage;
        User = user;
    }

    /// <summary>
    /// The error constructor leaves Team, TeamAverage and User null. JsonIgnore hides Error from
    /// JSON output, while gRPC still sends it as field 1.
    /// </summary>
    public TeamStatsResponse(GrpcError error) => Error = error;

    protected TeamStatsResponse() { }

    [JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public TeamAnalyticsData Team { get; set; }

    [DataMember(Order = 3)]
    public TeamAnalyticsData TeamAverage { get; set; }

    [DataMember(Order = 4)]
    public TeamAnalyticsData User { get; set; }
}
