/*
 * Request contract for team statistics: team and user ids, a From to To window, and a set of
 * string array filters, each placed on the wire by its DataMember Order.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class TeamStatsRequest
{
    /// <summary>
    /// JsonIgnore means a JSON body cannot set TeamId, yet DataMember Order 1 still carries it on
    /// the gRPC wire.
    /// </summary>
    [JsonIgnore]
    [DataMember(Order = 1)]
    public string TeamId { get; set; }

    [DataMember(Order = 2)]
    public string UserId { get; set; }

    [DataMember(Order = 3)]
    public DateTime From { get; set; }

    [DataMember(Order = 4)]
    public DateTime To { get; set; }

    /// <summary>
    /// None of the filter arrays has an initializer, so a filter that was never sent is null rather
    /// than an empty array.
    /// </summary>
    [DataMember(Order = 5)]
    public string[] Keywords { get; set; }

    [DataMember(Order = 6)]
    public string[] AccountIds { get; set; }

    [DataMember(Order = 7)]
    public string[] BookmarkIds { get; set; }

    [DataMember(Order = 8)]
    public string[] Sentiments { get; set; }

    [DataMember(Order = 9)]
    public string[] CallDirections { get; set; }

    [DataMember(Order = 10)]
    public string[] CallStatuses { get; set; }

    [DataMember(Order = 11)]
    public string[] CallMediums { get; set; }
}
