/*
 * Applies ValidateTwilioRequestFilter to a controller or action. MVC creates the filter with
 * constructor arguments taken from dependency injection.
 */
using Microsoft.AspNetCore.Mvc;

namespace CYVITIX.Analytics.Contract
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ValidateTwilioRequestAttribute : TypeFilterAttribute
    {
        public ValidateTwilioRequestAttribute() : base(typeof(ValidateTwilioRequestFilter))
        {
        }
    }
}
