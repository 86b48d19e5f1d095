/*
 * Defines the request bodies for the insight and analytics calls. Each property's DataMember Order
 * fixes its position in the contract, so existing numbers have to stay unchanged when fields are
 * added.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class ContactInsightRequest
{
    [DataMember(Order = 1)]
    public string ContactId { get; set; } = string.Empty;
}

[DataContract]
public class ContactsInsightRequest
{
    [DataMember(Order = 1)]
    public string[] ContactIds { get; set; } = [];
}

[DataContract]
public class CallStatsInsightRequest
{
    [DataMember(Order = 1)]
    public string TeamId { get; set; } = string.Empty;

    /// <summary>
    /// Unset DateTime fields stay at DateTime.MinValue, and nothing in these types checks that From
    /// comes before To.
    /// </summary>
    [DataMember(Order = 2)]
    public DateTime From { get; set; }

    [DataMember(Order = 3)]
    public DateTime To { get; set; }
}

[DataContract]
public class AgentCallStatsInsightRequest
{
    /// <summary>
    /// CallDirection is free text with an empty default, and this type accepts any value.
    /// </summary>
    [DataMember(Order = 1)]
    public string CallDirection { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string TeamId { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public DateTime From { get; set; }

    [DataMember(Order = 4)]
    public DateTime To { get; set; }
}

[DataContract]
public class TrendingBookmarksRequest
{
    [DataMember(Order = 1)]
    public DateTime From { get; set; }

    [DataMember(Order = 2)]
    public DateTime To { get; set; }
}

[DataContract]
public class AgentAvailabilityStatsRequest
{
    /// <summary>
    /// Unlike ContactIds, UserIds has no initializer and stays null until a caller assigns it.
    /// </summary>
    [DataMember(Order = 1)]
    public string[] UserIds { get; set; }

    [DataMember(Order = 2)]
    public DateTime From { get; set; }

    [DataMember(Order = 3)]
    public DateTime To { get; set; }
}

[DataContract]
public class CampaignAnalyticsRequest
{
    [DataMember(Order = 1)]
    public string CampaignId { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string UserId { get; set; } = string.Empty;
}
