/*
 * Metrics for one day: total calls split into successful and voicemail, input and output token
 * totals, CRM sync count and average sentiment.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.InsightsV3;

[DataContract]
public class DailyInsightPoint
{    
    [DataMember(Order = 1)]
    public DateTime Date { get; set; }

    [DataMember(Order = 2)]
    public int TotalCalls { get; set; }

    [DataMember(Order = 3)]
    public int SuccessfulCalls { get; set; }

    [DataMember(Order = 4)]
    public int VoicemailCalls { get; set; }    

    /// <summary>
    /// Token totals are long rather than int, so a day can exceed about 2.1 billion tokens without
    /// overflow.
    /// </summary>
    [DataMember(Order = 5)]
    public long TotalInputTokens { get; set; }

    [DataMember(Order = 6)]
    public long TotalOutputTokens { get; set; }

    [DataMember(Order = 7)]
    public int CrmSyncCount { get; set; }

    /// <summary>
    /// AverageSentimentScore is a double that cannot be null, so a day with no scores reads 0
    /// rather than null.
    /// </summary>
    [DataMember(Order = 8)]
    public double AverageSentimentScore { get; set; }
}
