/*
 * Pairs an overall call sentiment score, which is null when unset, with per-sentence scores in a
 * list that starts empty.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallSentimentAnalysisResultDB
{
  [DataMember(Order = 1)]
  public double? Score { get; set; }
  [DataMember(Order = 2)]
  public List<SentenceSentimentAnalysisResultDB> SentenceLevelScores { get; set; } = [];
}
