using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;

namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>The gateway example as its Program builds it, with settings the test gives.</summary>
public sealed class GatewayFactory(Dictionary<string, string?> settings) : WebApplicationFactory<Program>
{
    protected override void ConfigureWebHost(IWebHostBuilder builder)
        => builder.ConfigureAppConfiguration(configuration => configuration.AddInMemoryCollection(settings));

    /// <summary>A client that signs in with the example's token.</summary>
    public HttpClient SignedInClient()
    {
        var client = CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", "dev-token");
        return client;
    }
}
