/*
 * Three AI analysis kinds: sentiment, conversation summary and leading topics.
 */
namespace CYVITIX.Analytics.Contract.Models
{
    public enum AiEnum
    {
        Sentiment,
        ConversationSummary,
        LeadingTopics
    }
}
