/*
 * Checks the gateway on its own, with the analytics service's discovery entry set empty. Routes
 * that need that service answer 503 and name the missing contract, and authentication is checked
 * before the service is looked up. Each test builds and disposes its own gateway rather than using
 * the shared Platform.
 */
using System.Net;
using System.Net.Http.Json;

namespace CYVITIX.Analytics.Contract.Tests;

public class GatewayTests
{
    /// <summary>
    /// An empty discovery address leaves the gateway with nowhere to reach the analytics service.
    /// </summary>
    private static HostFactory<global::Program> WithoutAnalyticsService() => new(new() { ["Discovery:CYVITIX.Analytics"] = "" });

    [Theory]
    [InlineData("api/v3/analytics/daily-summary?tenantId=t1", "IAnalyticsV3Service")]
    [InlineData("api/v1/insights/team/call", "IInsightsService")]
    [InlineData("api/v2/analytics/live-calls", "IAnalyticsService")]
    public async Task A_route_answers_503_naming_its_contract_when_the_service_is_not_found(string route, string contract)
    {
        using var gateway = WithoutAnalyticsService();

        var response = await gateway.SignedInClient().GetAsync(route);

        Assert.Equal(HttpStatusCode.ServiceUnavailable, response.StatusCode);
        // The contract interface's name must appear in the JSON message field.
        Assert.Contains(contract, (await response.Content.ReadFromJsonAsync<Dictionary<string, object>>())!["message"].ToString());
    }

    [Fact]
    public async Task Sign_in_and_api_key_guard_their_routes_but_not_the_version_check()
    {
        using var gateway = WithoutAnalyticsService();
        var anonymous = gateway.CreateClient();
        var wrongToken = gateway.CreateClient();
        wrongToken.DefaultRequestHeaders.Authorization = new("Bearer", "not-listed");

        Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync("api/v3/analytics/daily-summary?tenantId=t1")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await wrongToken.GetAsync("api/v1/insights/team/call")).StatusCode);
        // A valid sign-in token is not enough here: without an X-Api-Key header this route answers
        // 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await gateway.SignedInClient().PostAsJsonAsync("api/v1/datadownload/search", new { })).StatusCode);
        // The version check passes without credentials and fails only for lack of the service.
        Assert.Equal(HttpStatusCode.ServiceUnavailable, (await anonymous.GetAsync("api/v1/appversion/check")).StatusCode);
    }
}
