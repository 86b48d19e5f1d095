/*
 * Basic user details. PhotoUrl carries AttachSharedAccessToken, the same marker TranscriptionDB
 * puts on its TranscriptionUrl.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Attributes;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class UserInfoDB
{
    [DataMember(Order = 1)] public string UserId { get; set; } = string.Empty;

    [DataMember(Order = 2)] public string DisplayName { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    [AttachSharedAccessToken]
    public string PhotoUrl { get; set; } = string.Empty;
}
