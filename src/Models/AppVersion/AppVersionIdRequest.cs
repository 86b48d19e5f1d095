/*
 * Request carrying only the Guid of one app version.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class AppVersionIdRequest
{
    [DataMember(Order = 1)]
    public Guid Id { get; set; }
}
