/*
 * Request for one user's statistics over a From to To window, identified by UserId and serialized
 * in DataMember Order.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class UserStatsRequest
{
    [DataMember(Order = 1)]
    public string UserId { get; set; }

    [DataMember(Order = 2)]
    public DateTime From { get; set; }

    [DataMember(Order = 3)]
    public DateTime To { get; set; }
}
