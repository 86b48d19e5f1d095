/*
 * Posts a SlackMessage as JSON to a webhook URL using a new HttpClient per call, logging the
 * payload before sending and the response body on a non-success status.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CYVITIX.Analytics.Contract.Models.Alerts;
using Newtonsoft.Json;
using System.Text;

namespace CYVITIX.Analytics.Contract.Services
{
    public class SlackNotifier : ISlackNotifier
    {
        public async Task PostMessage(string webhookEndpoint, SlackMessage message, ILogger logger)
        {
            using (var client = new HttpClient())
            {
                var stringContent = new StringContent(JsonConvert.SerializeObject(message),   
                                                Encoding.UTF8, "application/json");
                // Reads the serialized payload back as a string solely for the log entry.
                logger.LogInformation($"Sending the alert message with content: {await stringContent.ReadAsStringAsync().ConfigureAwait(false)} and message: {message}");
                var response = await client.PostAsync(webhookEndpoint, stringContent).ConfigureAwait(false);
                // Non-success statuses are only logged, not thrown; PostAsync itself can still
                // throw on network failure.
                if (response.IsSuccessStatusCode == false)
                {
                    var errorMessage = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    logger.LogError("There was an issue posting the alert. The error is: " + errorMessage);
                }
            }
        }
    }
}
