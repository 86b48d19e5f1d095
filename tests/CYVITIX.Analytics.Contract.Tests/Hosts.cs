/*
 * Starts the programs under test on real loopback ports and gives the tests helpers to call them.
 * Platform.InitializeAsync runs once for the collection: it starts a webhook receiver, writes the
 * seed to a temporary file, then starts the analytics server and the gateway with settings that
 * chain them. The gateway's discovery entry points at the server's URL, and the server's alert
 * settings point at the receiver. Tests go through Client, Data and Answer and read the JsonNode
 * answers with the JsonValues extensions.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;

namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>A program of the solution as its own Program builds it, with settings the test gives.</summary>
public sealed class HostFactory<TEntry>(Dictionary<string, string?> settings) : WebApplicationFactory<TEntry> where TEntry : class
{
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // Each key and value becomes a host setting of the program under test; an empty value is
        // passed as is, which GatewayTests uses to blank an address.
        foreach (var (key, value) in settings) builder.UseSetting(key, value);
    }

    /// <summary>A client that signs in with the gateway example's token.</summary>
    public HttpClient SignedInClient()
    {
        var client = CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", "dev-token");
        return client;
    }
}

/// <summary>
/// The analytics server stand-in over the test's seed and the gateway example, both on loopback
/// ports as the README starts them, and a webhook receiver for the alerts the server posts.
/// </summary>
public sealed class Platform : IAsyncLifetime
{
    /// <summary>
    /// A separate slim app that only records the bodies posted to it.
    /// </summary>
    private readonly WebApplication _webhooks = WebApplication.CreateSlimBuilder().Build();

    public ConcurrentQueue<string> Posted { get; } = new();

    public HostFactory<CYVITIX.Analytics.Program> Server { get; private set; } = null!;

    public HostFactory<global::Program> Gateway { get; private set; } = null!;

    public HttpClient Client { get; private set; } = null!;

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS pick a free port; the real address is known only after StartAsync, so
        // the URL is read afterwards for the alert settings.
        _webhooks.Urls.Add("http://127.0.0.1:0");
        // Any single-segment path is accepted, so both alert hooks land in Posted, in arrival
        // order.
        _webhooks.MapPost("/{hook}", async (HttpRequest request) => Posted.Enqueue(await new StreamReader(request.Body).ReadToEndAsync()));
        await _webhooks.StartAsync();
        var seed = Path.GetTempFileName();
        // Every {today} in the seed becomes the current UTC date as yyyy-MM-dd before the server
        // reads the file.
        await File.WriteAllTextAsync(seed, TestSeed.Json.Replace("{today}", $"{DateTime.UtcNow:yyyy-MM-dd}"));
        // The server's port is picked up front because the gateway's settings need the server's
        // URL.
        var serverUrl = $"http://127.0.0.1:{FreePort()}";

        Server = new(new()
        {
            ["AnalyticsContract:ServiceUrl"] = serverUrl,
            ["SeedFile"] = seed,
            ["Alerts:WebhookUrl"] = $"{_webhooks.Urls.First()}/alert",
            ["Alerts:SlackWebhookUrl"] = $"{_webhooks.Urls.First()}/slack",
        });
        // UseKestrel makes the factory listen on a real socket instead of the in-memory test
        // server, so the gateway can reach it over HTTP.
        Server.UseKestrel();
        Server.StartServer();
        Gateway = new(new()
        {
            ["AnalyticsContract:GatewayUrl"] = $"http://127.0.0.1:{FreePort()}",
            ["Discovery:CYVITIX.Analytics"] = serverUrl,
            ["SignIn:Tokens:0:UserId"] = "a1",
            ["SignIn:Tokens:0:TenantCode"] = "ta",
            ["ApiKeys:0"] = "test-key",
            ["Twilio:AuthToken"] = "test-twilio-token",
        });
        Gateway.UseKestrel();
        Gateway.StartServer();
        Client = Gateway.SignedInClient();
    }

    public async Task DisposeAsync()
    {
        // Disposed in reverse order of start, the gateway first since it calls the server.
        await Gateway.DisposeAsync();
        await Server.DisposeAsync();
        await _webhooks.DisposeAsync();
    }

    public HttpClient ApiKeyClient(string key)
    {
        var client = Gateway.CreateClient();
        // Carries only the API key header, with no bearer token.
        client.DefaultRequestHeaders.Add("X-Api-Key", key);
        return client;
    }

    /// <summary>GETs a route that must answer 200 and gives the answer's data.</summary>
    public async Task<JsonNode> Data(string route) => (await Answer(await Client.GetAsync(route), HttpStatusCode.OK))["data"]!;

    public static async Task<JsonNode> Answer(HttpResponseMessage response, HttpStatusCode expected)
    {
        var body = await response.Content.ReadAsStringAsync();
        // The body goes into the failure message, so a wrong status shows what the server said.
        Assert.True(response.StatusCode == expected, $"{response.StatusCode}: {body}");
        // An empty body yields an empty object, so indexing it gives null rather than a parse
        // error.
        return body.Length == 0 ? new JsonObject() : JsonNode.Parse(body)!;
    }

    /// <summary>Twilio's signature: the URL followed by each form field's name and value, in name order, under HMAC-SHA1.</summary>
    public static string TwilioSignature(string url, Dictionary<string, string> form, string token) =>
        Convert.ToBase64String(new HMACSHA1(Encoding.UTF8.GetBytes(token)).ComputeHash(Encoding.UTF8.GetBytes(
            url + string.Concat(form.OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + f.Value)))));

    private static int FreePort()
    {
        // Binding port 0 on loopback lets the OS pick a port, which is read and then released when
        // the listener is disposed, so the caller can bind it next.
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}

/// <summary>
/// Every test class marked with this collection shares one Platform, started once before them and
/// disposed after them all.
/// </summary>
[CollectionDefinition(nameof(Platform))]
public class PlatformCollection : ICollectionFixture<Platform>;

/// <summary>
/// Read a node as the given type; a missing node throws instead of giving a default.
/// </summary>
public static class JsonValues
{
    public static int Int(this JsonNode? node) => node!.GetValue<int>();

    public static double Number(this JsonNode? node) => node!.GetValue<double>();

    public static string Text(this JsonNode? node) => node!.GetValue<string>();

    public static IEnumerable<JsonNode> Items(this JsonNode? node) => node!.AsArray().Select(item => item!);
}
