// Stand-in for the analytics gRPC server: hosts the seven code-first contracts of
// CYVITIX.Analytics.Contract over HTTP/2 without TLS on AnalyticsContract:ServiceUrl, answering from
// the seed file that the setting SeedFile names.
using CYVITIX.Analytics.Contract;
using CYVITIX.Analytics.Contract.Services;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using ProtoBuf.Grpc.Server;

namespace CYVITIX.Analytics;

public class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var contract = new AnalyticsContract();
        builder.Configuration.GetSection("AnalyticsContract").Bind(contract);
        builder.WebHost.UseUrls(contract.ServiceUrl);
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureEndpointDefaults(endpoint => endpoint.Protocols = HttpProtocols.Http2));

        builder.Services.AddCodeFirstGrpc();
        builder.Services.AddSingleton(provider => Store.Load(provider.GetRequiredService<IConfiguration>()));
        builder.Services.AddSingleton<IAlertNotifier, AlertNotifier>();
        builder.Services.AddSingleton<ISlackNotifier, SlackNotifier>();
        builder.Services.AddSingleton<AppVersionService>();
        builder.Services.AddSingleton<InsightsService>();
        builder.Services.AddSingleton<AggregationAdminService>();

        var app = builder.Build();
        app.MapGrpcService<AnalyticsService>();
        app.MapGrpcService<AnalyticsV3Service>();
        app.MapGrpcService<InsightsService>();
        app.MapGrpcService<InsightsV3Service>();
        app.MapGrpcService<AppVersionService>();
        app.MapGrpcService<AggregationAdminService>();
        app.MapGrpcService<DataDownloadService>();
        app.Run();
    }
}
