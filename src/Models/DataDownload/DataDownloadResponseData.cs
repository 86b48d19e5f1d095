/*
 * Holds a single Test string, empty by default, as its only field.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.DataDownload;

[DataContract]
public class DataDownloadResponseData
{
    [DataMember(Order = 1)] public string Test { get; set; } = string.Empty;
}
