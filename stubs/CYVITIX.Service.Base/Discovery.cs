// Stand-in for the maker's service discovery (CYVITIX.Service.Base): a service's gRPC address comes
// from configuration ("Discovery:<service name>") instead of a registry.
using System.Collections.Concurrent;
using Grpc.Net.Client;
using Microsoft.Extensions.Configuration;
using ProtoBuf.Grpc.Client;

namespace CYVITIX.Service.Base.Models.Discovery
{
    /// <summary>Describes a service that clients find by its name.</summary>
    public interface IServiceContract
    {
        string ServiceName { get; }
    }
}

namespace CYVITIX.Service.Base.Services.Discovery
{
    /// <summary>Hands out a client for the service contract T, or null when it cannot be found.</summary>
    public interface IDiscoverableService<T> where T : class
    {
        Task<T> GetServiceAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>Marks a discoverable client that follows changes of the service's address.</summary>
    public interface IServiceUpdateListener
    {
    }

    public class DiscoverableService<T> : IDiscoverableService<T> where T : class
    {
        /// <summary>One channel per address, shared by every client of that address.</summary>
        private static readonly ConcurrentDictionary<string, GrpcChannel> Channels = new();

        private readonly IConfiguration _configuration;

        public DiscoverableService(IServiceProvider services, IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public virtual string ServiceName => typeof(T).Name;

        public virtual Task<T> GetServiceAsync(CancellationToken cancellationToken = default)
            => GetServiceAsync(ServiceName, cancellationToken);

        /// <summary>
        /// Reads the address configured for the service name and returns the code-first gRPC
        /// client for T over it; null when no address is configured.
        /// </summary>
        public Task<T> GetServiceAsync(string serviceName, CancellationToken cancellationToken)
        {
            var address = _configuration[$"Discovery:{serviceName}"];
            if (string.IsNullOrWhiteSpace(address))
                return Task.FromResult<T>(null!);

            var channel = Channels.GetOrAdd(address, url => GrpcChannel.ForAddress(url));
            return Task.FromResult(channel.CreateGrpcService<T>());
        }
    }
}

namespace CYVITIX.Service.Base.Services.Context
{
    /// <summary>What the host knows of the signed-in caller of the current request.</summary>
    public interface IRequestData
    {
        string UserId { get; }

        string TenantCode { get; }
    }
}
