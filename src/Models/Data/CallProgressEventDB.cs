/*
 * Callback payload that tracks a call's progress: account and call ids, callback source, status,
 * sequence number, endpoints, direction, timestamp, duration, location details for each party and
 * a verification status. Almost every value is a string that defaults to empty. Only
 * SequenceNumber and CallDuration are nullable ints, so those two stay null when not supplied
 * instead of becoming zero.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class CallProgressEventDB
{
    [DataMember(Order = 1)]
    public string AccountSid { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string ParentCallSid { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string CallSid { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string CallbackSource { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string CallStatus { get; set; } = string.Empty;

    /// <summary>
    /// SequenceNumber is null when the payload carries no number, which keeps it apart from a real
    /// zero.
    /// </summary>
    [DataMember(Order = 6)]
    public int? SequenceNumber { get; set; }

    [DataMember(Order = 7)]
    public string To { get; set; } = string.Empty;

    [DataMember(Order = 8)]
    public string From { get; set; } = string.Empty;

    [DataMember(Order = 9)]
    public string Direction { get; set; } = string.Empty;

    /// <summary>
    /// Timestamp stays a raw string and is not parsed into a DateTime, so it must be parsed before
    /// it can be compared or sorted as time.
    /// </summary>
    [DataMember(Order = 10)]
    public string Timestamp { get; set; } = string.Empty;

    [DataMember(Order = 11)]
    public int? CallDuration { get; set; }

    /// <summary>
    /// The Called, To, Caller and From groups repeat zip, city, state and country in parallel, and
    /// their order numbers run from 12 to 27 in mixed field order. A new member needs the next free
    /// number, 29.
    /// </summary>
    [DataMember(Order = 12)]
    public string CalledZip { get; set; } = string.Empty;

    [DataMember(Order = 13)]
    public string CalledCity { get; set; } = string.Empty;

    [DataMember(Order = 14)]
    public string CalledState { get; set; } = string.Empty;

    [DataMember(Order = 15)]
    public string CalledCountry { get; set; } = string.Empty;

    [DataMember(Order = 16)]
    public string ToCity { get; set; } = string.Empty;

    [DataMember(Order = 17)]
    public string ToState { get; set; } = string.Empty;

    [DataMember(Order = 18)]
    public string ToZip { get; set; } = string.Empty;

    [DataMember(Order = 19)]
    public string ToCountry { get; set; } = string.Empty;

    [DataMember(Order = 20)]
    public string CallerCity { get; set; } = string.Empty;

    [DataMember(Order = 21)]
    public string CallerCountry { get; set; } = string.Empty;

    [DataMember(Order = 22)]
    public string CallerZip { get; set; } = string.Empty;

    [DataMember(Order = 23)]
    public string CallerState { get; set; } = string.Empty;

    [DataMember(Order = 24)]
    public string FromCountry { get; set; } = string.Empty;

    [DataMember(Order = 25)]
    public string FromCity { get; set; } = string.Empty;

    [DataMember(Order = 26)]
    public string FromZip { get; set; } = string.Empty;

    [DataMember(Order = 27)]
    public string FromState { get; set; } = string.Empty;

    [DataMember(Order = 28)]
    public string VerificationStatus { get; set; } = string.Empty;
}
