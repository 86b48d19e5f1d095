// Stand-in for the maker's action decorators (CYVITIX.Service.Base): a per-client request limit,
// the platform usage record (a log line here) and the shared-access-token marker of stored URLs.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CYVITIX.Service.Base.Decorators
{
    /// <summary>Allows each client MaxRequests calls of the action within TimeWindow seconds; 429 past it.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class LimitRequestAttribute : ActionFilterAttribute
    {
        private static readonly ConcurrentDictionary<string, Queue<DateTime>> Calls = new();

        public int MaxRequests { get; set; }

        public int TimeWindow { get; set; }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var http = context.HttpContext;
            var client = http.User.Identity?.Name ?? http.Connection.RemoteIpAddress?.ToString() ?? string.Empty;
            var calls = Calls.GetOrAdd($"{context.ActionDescriptor.DisplayName}|{client}", _ => new Queue<DateTime>());
            var now = DateTime.UtcNow;
            lock (calls)
            {
                while (calls.Count > 0 && calls.Peek() <= now.AddSeconds(-TimeWindow)) calls.Dequeue();
                if (calls.Count >= MaxRequests)
                {
                    context.Result = new StatusCodeResult(StatusCodes.Status429TooManyRequests);
                    return;
                }
                calls.Enqueue(now);
            }
        }
    }

    /// <summary>Records each use of the controller's actions under the given action name.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class TrackPlatformUsageAttribute(string actionKey) : ActionFilterAttribute
    {
        public string ActionKey { get; } = actionKey;

        /// <summary>The route value that names the resource used; empty for none.</summary>
        public string ResourceIdRouteKey { get; set; } = string.Empty;

        public override void OnActionExecuted(ActionExecutedContext context)
        {
            var http = context.HttpContext;
            var resourceId = string.IsNullOrEmpty(ResourceIdRouteKey) ? null : http.GetRouteValue(ResourceIdRouteKey);
            http.RequestServices.GetRequiredService<ILogger<TrackPlatformUsageAttribute>>().LogInformation(
                "Platform usage {ActionKey} by {User}: {Path} {Status} resource {ResourceId}",
                ActionKey, http.User.Identity?.Name, http.Request.Path, http.Response.StatusCode, resourceId);
        }
    }
}

namespace CYVITIX.Service.Base.Attributes
{
    /// <summary>Marks a stored file URL that gets a shared access token before it is handed out.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttachSharedAccessTokenAttribute : Attribute
    {
    }
}
