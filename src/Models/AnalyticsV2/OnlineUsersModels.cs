using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Analytics.Contract.Models.AnalyticsV2;

/// <summary>
/// gRPC Request model for get_online_users_v2
/// </summary>
[DataContract]
public class OnlineUsersRequest
{
    /// <summary>
    /// This is the only filter. The type allows null.
    /// </summary>
    [DataMember(Order = 1)]
    public string? TenantId { get; set; }
}

/// <summary>
/// gRPC Response model for user online status
/// </summary>
[DataContract]
public class OnlineUsersResponse : GrpcResponse
{
    /// <summary>
    /// This defaults to empty, so no online users gives an empty list, not null.
    /// </summary>
    [DataMember(Order = 1)]
    public List<OnlineUser> OnlineUsers { get; set; } = new();
    
    [DataMember(Order = 2)]
    public override GrpcError Error { get; set; }
}

/// <summary>
/// Represents an online user with their connected clients
/// </summary>
[DataContract]
public class OnlineUser
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;
    
    [DataMember(Order = 2)]
    public string Name { get; set; } = string.Empty;
    
    [DataMember(Order = 3)]
    public string StatusId { get; set; } = string.Empty;
    
    [DataMember(Order = 4)]
    public bool IsAvailable { get; set; }
    
    [DataMember(Order = 5)]
    public List<ConnectedClient> ConnectedClients { get; set; } = new();
    
    [DataMember(Order = 6)]
    public DateTime? LastActiveTime { get; set; }
    
    /// <summary>
    /// Nullable but defaulted to empty. An omitted field stays empty on receive, but a sender that
    /// sets it to null makes it null.
    /// </summary>
    [DataMember(Order = 7)]
    public string? ActiveCallId { get; set; } = string.Empty;
}

/// <summary>
/// Represents a connected client/device
/// </summary>
[DataContract]
public class ConnectedClient
{
    [DataMember(Order = 1)]
    public string Platform { get; set; } = string.Empty;
    
    [DataMember(Order = 2)]
    public bool IsAvailable { get; set; }
}
