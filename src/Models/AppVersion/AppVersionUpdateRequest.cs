/*
 * Pairs the Guid of the version to change with its new values. Request starts as an empty
 * AppVersionRequest.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class AppVersionUpdateRequest
{
    [DataMember(Order = 1)]
    public Guid Id { get; set; }
    
    [DataMember(Order = 2)]
    public AppVersionRequest Request { get; set; } = new();
}
