/*
 * Abstracts posting a SlackMessage to a webhook URL, with the caller supplying the logger.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CYVITIX.Analytics.Contract.Models.Alerts;

namespace CYVITIX.Analytics.Contract.Services
{
    public interface ISlackNotifier
    {
        Task PostMessage(string webhookEndpoint, SlackMessage message, ILogger logger);
    }
}
