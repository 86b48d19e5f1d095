/*
 * Emotion scores for one call, each an optional double, so a missing score stays null instead of
 * reading zero.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallEmotionAnalysisResultDB
{
    [DataMember(Order = 1)]
    public double? Anger { get; set; }

    [DataMember(Order = 2)]
    public double? Disgust { get; set; }

    [DataMember(Order = 3)]
    public double? Fear { get; set; }

    [DataMember(Order = 4)]
    public double? Joy { get; set; }

    [DataMember(Order = 5)]
    public double? Sadness { get; set; }
}
