/*
 * Supplies one discovery client per analytics interface, each marked with SingletonService(false).
 * Every class reads the service name from its own AnalyticsContract and passes it to the base
 * DiscoverableService lookup. ServiceName and the name used in GetServiceAsync therefore always
 * agree. Beyond supplying the name, all lookup work happens in the DiscoverableService base class.
 */
using Microsoft.Extensions.Configuration;
using CYVITIX.Service.Base.Services.Discovery;
using ServiceRegister;

namespace CYVITIX.Analytics.Contract.Services;

/// <summary>
/// Every discoverable client below looks up the same service name, "CYVITIX.Analytics", and differs
/// only in the interface it returns. Adding a new interface means copying this pattern with that
/// interface as the type argument.
/// </summary>
[SingletonService(false)]
public class DiscoverableInsightsService : DiscoverableService<IInsightsService>, IServiceUpdateListener
{
    /// <summary>
    /// Only this contract's constant ServiceName is read. Its version, key and URL defaults play no
    /// part in the lookup.
    /// </summary>
    private readonly AnalyticsContract _contract = new();

    /// <summary>
    /// Both arguments go straight to the base class, and this constructor adds no setup of its own.
    /// </summary>
    public DiscoverableInsightsService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    /// <summary>
    /// Calls the base overload that takes an explicit name. The token defaults to none, so a lookup
    /// is not cancelled unless the caller passes a token.
    /// </summary>
    public override Task<IInsightsService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

[SingletonService(false)]
public class DiscoverableInsightsV3Service : DiscoverableService<IInsightsV3Service>, IServiceUpdateListener
{
    /// <summary>
    /// Each client builds its own contract instance, but every one returns the same fixed name.
    /// </summary>
    private readonly AnalyticsContract _contract = new();

    public DiscoverableInsightsV3Service(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<IInsightsV3Service> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

[SingletonService(false)]
public class DiscoverableAnalyticsService : DiscoverableService<IAnalyticsService>, IServiceUpdateListener
{
    private readonly AnalyticsContract _contract = new();

    public DiscoverableAnalyticsService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    /// <summary>
    /// Same delegation as the insights clients: the returned task comes straight from the base
    /// lookup, with no extra awaiting or error handling here.
    /// </summary>
    public override Task<IAnalyticsService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

[SingletonService(false)]
public class DiscoverableAnalyticsV3Service : DiscoverableService<IAnalyticsV3Service>, IServiceUpdateListener
{
    private readonly AnalyticsContract _contract = new();

    public DiscoverableAnalyticsV3Service(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<IAnalyticsV3Service> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

[SingletonService(false)]
public class DiscoverableAppVersionService : DiscoverableService<IAppVersionService>, IServiceUpdateListener
{
    private readonly AnalyticsContract _contract = new();

    public DiscoverableAppVersionService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    /// <summary>
    /// ServiceName is an expression-bodied property, so it reads the contract each time instead of
    /// storing a copy.
    /// </summary>
    public override string ServiceName => _contract.ServiceName;

    public override Task<IAppVersionService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

[SingletonService(false)]
public class DiscoverableAggregationAdminService : DiscoverableService<IAggregationAdminService>, IServiceUpdateListener
{
    private readonly AnalyticsContract _contract = new();

    public DiscoverableAggregationAdminService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    /// <summary>
    /// Returns the base task unchanged, so any failure to find the service comes from
    /// DiscoverableService, not from this class.
    /// </summary>
    public override Task<IAggregationAdminService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}
[SingletonService(false)]
public class DiscoverableDataDownloadService : DiscoverableService<IDataDownloadService>, IServiceUpdateListener
{
    private readonly AnalyticsContract _contract = new();

    public DiscoverableDataDownloadService(IServiceProvider services, IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    /// <summary>
    /// The cancellation token is forwarded to the base lookup as given.
    /// </summary>
    public override Task<IDataDownloadService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}
