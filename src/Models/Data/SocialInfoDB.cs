/*
 * Links a record to a social platform by type and remote reference. The platform may be null.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class SocialInfoDB
{
    [DataMember(Order = 1)] public SocialPlatformType? SocialPlatform { get; set; }

    [DataMember(Order = 2)] public string RemoteReference { get; set; } = string.Empty;
}
