/*
 * Holds one computed insight for a contact. It records call counts, summed call, recording and
 * transcription lengths, averages, and the dates and status of recent calls.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models
{
    [DataContract]
    public class InsightData
    {
        [DataMember(Order = 3)]
        public long TotalCallLengthInSeconds { get; set; }

        [DataMember(Order = 4)]
        public long TotalCallRecordingLengthInSeconds { get; set; }

        [DataMember(Order = 5)]
        public long TotalCallTranscriptionLengthInSeconds { get; set; }

        [DataMember(Order = 6)]
        public int TotalNoOfCalls { get; set; }

        [DataMember(Order = 7)]
        public int NoOfSuccessCalls { get; set; }

        [DataMember(Order = 8)]
        public int NoOfFailedCalls { get; set; }

        [DataMember(Order = 9)]
        public int NoOfDisconnectedCalls { get; set; }

        /// <summary>
        /// Averages are floats and can be fractional, whereas LastCallLengthInSeconds is a whole
        /// number of seconds.
        /// </summary>
        [DataMember(Order = 10)]
        public float AverageCallLengthInSeconds { get; set; }

        [DataMember(Order = 11)]
        public int LastCallLengthInSeconds { get; set; }

        [DataMember(Order = 12)]
        public float NoOfAverageCallsPerWeeks { get; set; }

        [DataMember(Order = 13)]
        public int ContinuosFailedCallsCount { get; set; }

        [DataMember(Order = 14)]
        public string InsightStatus { get; set; } = string.Empty;

        /// <summary>
        /// Dates that are never assigned stay at DateTime.MinValue.
        /// </summary>
        [DataMember(Order = 15)]
        public DateTime LastSuccessfulCallDate { get; set; }

        [DataMember(Order = 16)]
        public DateTime LastCalledDate { get; set; }

        [DataMember(Order = 17)]
        public DateTime Date { get; set; }

        [DataMember(Order = 18)]
        public string LastCallStatus { get; set; } = string.Empty;
        /// <summary>
        /// Id and ContactId are declared last but take Orders 1 and 2, so the contract lists them
        /// first whatever their place in the class.
        /// </summary>
        [DataMember(Order = 1)]
        public string Id { get; set; } = $"{Guid.NewGuid()}";

        [DataMember(Order = 2)]
        public string ContactId { get; set; } = string.Empty;
    }
}
