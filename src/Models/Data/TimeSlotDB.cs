/*
 * One weekday's time slot. Day, start and end are strings, so their format is not checked here,
 * and IsActive may be null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class TimeSlotDB
{
    [DataMember(Order = 1)] public string DayOfTheWeek { get; set; } = string.Empty;

    [DataMember(Order = 2)] public bool? IsActive { get; set; }

    [DataMember(Order = 3)] public string StartTime { get; set; } = string.Empty;

    [DataMember(Order = 4)] public string EndTime { get; set; } = string.Empty;
}
