/*
 * Declares async posting of an alert message to a webhook endpoint, with a caller-supplied logger.
 */
namespace CYVITIX.Analytics.Contract.Services;

using Microsoft.Extensions.Logging;
using CYVITIX.Analytics.Contract.Models.Alerts;


public interface IAlertNotifier
{
    public Task PostMessage(string webhookEndpoint, AlertMessage message,ILogger logger);
}
