/*
 * Describes the analytics service for discovery: a fixed name, a version read from this assembly,
 * and a settable key and URLs that default to empty and localhost.
 */
using System;
using CYVITIX.Service.Base.Models.Discovery;

namespace CYVITIX.Analytics.Contract;

public class AnalyticsContract : IServiceContract
{
    public string ServiceName => "CYVITIX.Analytics";

    public string ServiceVersion { get; } = $"{typeof(AnalyticsContract).Assembly.GetName().Version!}";

    public string SecurityKey { get; set; } = string.Empty;

    public string ServiceUrl { get; set; } = "https://localhost:5051";

    public string GatewayUrl { get; set; } = "https://localhost:5000";
}
