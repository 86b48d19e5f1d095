/*
 * Carries no fields: an empty message used as a parameterless list request.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.AppVersion;

[DataContract]
public class AppVersionListRequest
{
}
