// Stand-in for the platform's sign-in service: a bearer token is accepted when the setting
// SignIn:Tokens lists it, and stands for the user and tenant listed beside it.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace CYVITIX.Service.Base.Authentication;

public sealed class TokenAuthenticationHandler(
    IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IConfiguration configuration)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string SchemeName = "Bearer";

    public const string TenantClaim = "tenant";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var header = Request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            return Task.FromResult(AuthenticateResult.NoResult());

        var token = header["Bearer ".Length..].Trim();
        var entry = configuration.GetSection("SignIn:Tokens").GetChildren().FirstOrDefault(t => t["Token"] == token);
        if (entry is null)
            return Task.FromResult(AuthenticateResult.Fail("Unknown token"));

        var identity = new ClaimsIdentity(
            [new Claim(ClaimTypes.NameIdentifier, entry["UserId"] ?? string.Empty), new Claim(ClaimTypes.Name, entry["UserId"] ?? string.Empty), new Claim(TenantClaim, entry["TenantCode"] ?? string.Empty)],
            Scheme.Name);
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme.Name)));
    }
}
