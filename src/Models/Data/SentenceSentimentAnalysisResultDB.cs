/*
 * One sentence's text and sentiment score under a fresh GUID id; unlike the call-level score,
 * Score is not nullable and reads 0 until set.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class SentenceSentimentAnalysisResultDB
{
  [DataMember(Order = 1)]
  public string Id { get; set; } = Guid.NewGuid().ToString();

  [DataMember(Order = 2)]
  public string Text { get; set; } = string.Empty;

  [DataMember(Order = 3)]
  public double Score { get; set; }
}
