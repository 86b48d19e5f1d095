/*
 * Client's current version string, empty by default, sent for an update check.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class VersionCheckRequest
{
    [DataMember(Order = 1)]
    public string CurrentVersion { get; set; } = string.Empty;
}
