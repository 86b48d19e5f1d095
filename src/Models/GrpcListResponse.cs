/*
 * Provides a generic list response for any element type. It has the same Error and Data
 * constructors as the named responses, plus an optional Pagination.
 */
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models;

[DataContract]
public class GenericListResponse<T> : GrpcListResponse<T>
{
    public GenericListResponse(T[] data)
    {
        Data = data;
    }

    public GenericListResponse(GrpcError error)
    {
        Error = error;
        Data = [];
    }

    protected GenericListResponse()
    {
        Data = [];
    }

    [System.Text.Json.Serialization.JsonIgnore]
    [DataMember(Order = 1)]
    public override GrpcError? Error { get; set; }


    [DataMember(Order = 2)]
    public override T[] Data { get; set; }

    /// <summary>
    /// Pagination stays null unless a caller sets it after construction, because no constructor
    /// takes it.
    /// </summary>
    [DataMember(Order = 3)]
    public Pagination? Pagination { get; set; }
}

/// <summary>
/// Every field is a nullable int, so a missing total or limit differs from a value of zero.
/// </summary>
[DataContract]
public class Pagination
{
    [DataMember(Order = 1)]
    public int? Total { get; set; }

    [DataMember(Order = 2)]
    public int? Count { get; set; }

    [DataMember(Order = 3)]
    public int? Offset { get; set; }

    [DataMember(Order = 4)]
    public int? Limit { get; set; }
}
