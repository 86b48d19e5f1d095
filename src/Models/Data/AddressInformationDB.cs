/*
 * Postal address held as five strings, each empty rather than null when unset, and numbered 1 to 5
 * in field order.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Analytics.Contract.Models.Data;

[DataContract]
public class AddressInformationDB
{
    [DataMember(Order = 1)]
    public string Street { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string City { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string County { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string PostalCode { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string Country { get; set; } = string.Empty;
}
