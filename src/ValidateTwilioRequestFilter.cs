/*
 * The form fields are gathered into a dictionary and checked, with the request's display URL and
 * the header, by a RequestValidator built once from configuration. On a mismatch the filter sets a
 * 403 result and skips next, so the action never runs.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using Twilio.Security;

namespace CYVITIX.Analytics.Contract
{
    /// <summary>
    /// Lets a request through only when its X-Twilio-Signature header matches the signature of its
    /// URL and form values under the auth token configured at Twilio:AuthToken; 403 otherwise.
    /// </summary>
    public class ValidateTwilioRequestFilter : IAsyncActionFilter
    {
        private readonly RequestValidator _validator;

        public ValidateTwilioRequestFilter(IConfiguration configuration)
        {
            // A missing Twilio:AuthToken setting gives an empty-string token rather than an
            // exception here.
            _validator = new RequestValidator(configuration["Twilio:AuthToken"] ?? string.Empty);
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var request = context.HttpContext.Request;
            var parameters = new Dictionary<string, string>();
            // A body that is not form content leaves the dictionary empty, so only the URL takes
            // part in the check.
            if (request.HasFormContentType)
            {
                // A field sent more than once becomes one comma-joined value, because
                // StringValues.ToString joins multiple values with commas.
                foreach (var field in await request.ReadFormAsync().ConfigureAwait(false))
                    parameters[field.Key] = field.Value.ToString();
            }

            var signature = request.Headers["X-Twilio-Signature"].ToString();
            // An empty or absent header is rejected without calling the validator.
            if (string.IsNullOrEmpty(signature) || !_validator.Validate(request.GetDisplayUrl(), parameters, signature))
            {
                context.Result = new StatusCodeResult(StatusCodes.Status403Forbidden);
                return;
            }

            await next().ConfigureAwait(false);
        }
    }
}
