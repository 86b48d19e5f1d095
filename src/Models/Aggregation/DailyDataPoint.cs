/*
 * Holds one day of a trend series: call count, disposition and sentiment scores as doubles, input
 * and output token counts as longs, and a CRM sync count.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Aggregation
{
    [DataContract]
    public class DailyDataPoint
    {
        [DataMember(Order = 1)]
        public DateTime Date { get; set; }

        [DataMember(Order = 2)]
        public int Calls { get; set; }

        [DataMember(Order = 3)]
        public double DispositionScore { get; set; }

        [DataMember(Order = 4)]
        public double SentimentScore { get; set; }

        [DataMember(Order = 5)]
        public long InputTokens { get; set; }

        [DataMember(Order = 6)]
        public long OutputTokens { get; set; }
      
        [DataMember(Order = 7)]
        public int CrmSyncCount { get; set; }
    }
}
