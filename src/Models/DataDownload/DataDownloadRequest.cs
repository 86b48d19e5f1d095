/*
 * Filter set for downloading call data, paged by Limit (default 50) and Offset (default 0) within
 * an optional From–To window.
 */
using System.Runtime.Serialization;
using CYVITIX.Analytics.Contract.Models.Data;

namespace CYVITIX.Analytics.Contract.Models.DataDownload;

[DataContract]
public class DataDownloadRequest
{
    /// <summary>
    /// Every filter list is nullable but starts empty, so code reading them must handle both null
    /// and an empty list.
    /// </summary>
    [DataMember(Order = 1)] public List<string>? Keywords { get; set; } = new List<string>();

    [DataMember(Order = 2)] public List<string>? Agents { get; set; } = new List<string>();

    [DataMember(Order = 3)] public List<string>? Teams { get; set; } = new List<string>();

    [DataMember(Order = 4)] public List<string>? Contacts { get; set; } = new List<string>();

    [DataMember(Order = 5)] public List<string>? Bookmarks { get; set; } = new List<string>();

    [DataMember(Order = 6)] public List<string>? CallDirections { get; set; } = new List<string>();

    [DataMember(Order = 7)] public List<string>? CallStatuses { get; set; } = new List<string>();

    [DataMember(Order = 8)] public List<string>? CallOutcomes { get; set; } = new List<string>();

    [DataMember(Order = 9)] public List<CallDurationData>? CallDurations { get; set; } = new List<CallDurationData>();

    /// <summary>
    /// ActivityType starts as an empty string rather than null.
    /// </summary>
    [DataMember(Order = 10)] public string? ActivityType { get; set; } = string.Empty;

    /// <summary>
    /// To has field number 11 and From has 12, the reverse of CallLogsRequest's numbering.
    /// </summary>
    [DataMember(Order = 11)] public DateTime? To { get; set; }

    [DataMember(Order = 12)] public DateTime? From { get; set; }

    [DataMember(Order = 13)] public int Limit { get; set; } = 50;

    [DataMember(Order = 14)] public int Offset { get; set; }
}
