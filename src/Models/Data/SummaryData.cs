/*
 * Plain class without DataContract attributes. Sentiment and summary start empty, and
 * LeadingTopics starts as an empty list.
 */
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

public class SummaryData
{
    public string Sentiment { get; set; } = string.Empty;
    public string ConversationSummary { get; set; } = string.Empty;
    public List<string> LeadingTopics { get; set; } = new();
}
