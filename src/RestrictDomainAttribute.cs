/*
 * Rejects any request whose host name is not in a fixed list, answering 400 Bad Request before the
 * action runs.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

public class RestrictDomainAttribute : Attribute, IAuthorizationFilter
{
    public IEnumerable<string> AllowedHosts { get; }

    public RestrictDomainAttribute(params string[] allowedHosts)
    {
        AllowedHosts = allowedHosts;
    }

    public void OnAuthorization(AuthorizationFilterContext context)
    {
        // Request.Host.Host leaves out any port, so list entries must be bare host names. The
        // comparison below ignores case.
        var host = context.HttpContext.Request.Host.Host; // Get the domain

        // If no hosts were passed to the constructor, every request is rejected.
        if (!AllowedHosts.Contains(host, StringComparer.OrdinalIgnoreCase))
        {
            context.Result = new BadRequestObjectResult("Host is not allowed");
        }
    }
}
