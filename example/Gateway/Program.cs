// The gateway's part, as a short example: loads AnalyticsModule, registers its discoverable
// clients, signs callers in and serves the module's controllers under API versioning.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Asp.Versioning;
using CYVITIX.Analytics.Contract;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Base.Authentication;
using CYVITIX.Service.Base.Services.Context;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;
using ServiceRegister;

// Binds the "AnalyticsContract" section onto a contract object and listens on its GatewayUrl. It
// then registers MVC with the module assembly as an extra source of controllers, API versioning,
// the module's services, a per-request IRequestData and two authentication schemes. The pipeline
// runs authentication, then authorization, then the mapped controllers, so authorization and the
// controllers see the user the default scheme set.
var builder = WebApplication.CreateBuilder(args);
var contract = new AnalyticsContract();
// Bind copies only the keys that are present; properties with no matching key keep their initial
// values.
builder.Configuration.GetSection("AnalyticsContract").Bind(contract);
builder.WebHost.UseUrls(contract.GatewayUrl);

// With the suppression on, MVC validation does not mark non-nullable reference properties as
// required, so a missing string field alone gives no 400. AddApplicationPart lets controller
// discovery scan AnalyticsModule's assembly as well as the gateway's.
builder.Services.AddControllers(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
    .AddApplicationPart(typeof(AnalyticsModule).Assembly);
builder.Services.AddApiVersioning(options => options.DefaultApiVersion = new ApiVersion(1, 0)).AddMvc();
builder.Services.AddModule<AnalyticsModule>();
builder.Services.AddHttpContextAccessor();
// User is read when IRequestData is first resolved in a request's scope. With no HttpContext or no
// claims, both fields are empty strings.
builder.Services.AddScoped<IRequestData>(provider => RequestData.From(provider.GetRequiredService<IHttpContextAccessor>().HttpContext?.User));
// A singleton is enough because ConfiguredApiKeys rereads the ApiKeys section on every check.
builder.Services.AddSingleton<IApiKeyValidation, ConfiguredApiKeys>();
// Only the default token scheme runs in UseAuthentication; "ApiKey" runs only where an endpoint or
// policy names it.
builder.Services.AddAuthentication(TokenAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, TokenAuthenticationHandler>(TokenAuthenticationHandler.SchemeName, null)
    .AddScheme<AuthenticationSchemeOptions, ApiKeyAuthenticationHandler>("ApiKey", null);
builder.Services.AddAuthorization();

var app = builder.Build();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();

/// <summary>The signed-in caller of a request, from the claims the sign-in gave.</summary>
internal sealed class RequestData : IRequestData
{
    public string UserId { get; set; } = string.Empty;

    public string TenantCode { get; set; } = string.Empty;

    /// <summary>
    /// FindFirstValue takes the first matching claim, and a null user or missing claim gives an
    /// empty string.
    /// </summary>
    public static RequestData From(ClaimsPrincipal? user) => new()
    {
        UserId = user?.FindFirstValue(ClaimTypes.NameIdentifier) ?? string.Empty,
        TenantCode = user?.FindFirstValue(TokenAuthenticationHandler.TenantClaim) ?? string.Empty,
    };
}

/// <summary>The API keys this gateway accepts, from the setting ApiKeys.</summary>
internal sealed class ConfiguredApiKeys(IConfiguration configuration) : IApiKeyValidation
{
    /// <summary>
    /// A null or empty key fails before configuration is read, and a missing ApiKeys section gives
    /// an empty array. Matching is exact and case-sensitive: with ApiKeys ["abc"], "abc" passes and
    /// "ABC" fails.
    /// </summary>
    public bool IsValidApiKey(string userApiKey)
        => !string.IsNullOrEmpty(userApiKey) && (configuration.GetSection("ApiKeys").Get<string[]>() ?? []).Contains(userApiKey);
}

/// <summary>The "ApiKey" scheme: the X-Api-Key header, accepted when IApiKeyValidation says so.</summary>
internal sealed class ApiKeyAuthenticationHandler(
    IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IApiKeyValidation validation)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        // An absent header gives an empty string. Several values are joined with commas, so they
        // match no single configured key.
        var key = Request.Headers["X-Api-Key"].ToString();
        // No header gives NoResult, which leaves the request anonymous rather than failed; a
        // header with an unknown value gives Fail.
        if (!validation.IsValidApiKey(key))
            return Task.FromResult(string.IsNullOrEmpty(key) ? AuthenticateResult.NoResult() : AuthenticateResult.Fail("Unknown API key"));

        // The key becomes the only claim, as Name. With no NameIdentifier or tenant claim,
        // RequestData.From yields empty UserId and TenantCode for these callers.
        var identity = new ClaimsIdentity([new Claim(ClaimTypes.Name, key)], Scheme.Name);
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme.Name)));
    }
}

public partial class Program;
