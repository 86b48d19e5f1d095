/*
 * Serializes an alert with Newtonsoft.Json and posts it to a webhook URL supplied by the caller.
 * It logs the JSON payload before sending, and logs the response body when the status code is not
 * in the 2xx range.
 */
using System.Text;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CYVITIX.Analytics.Contract.Models.Alerts;
using CYVITIX.Analytics.Contract.Services;

namespace  CYVITIX.Analytics.Contract;

public class AlertNotifier: IAlertNotifier
{
    public async Task PostMessage(string webhookEndpoint, AlertMessage message, ILogger logger)
    {
        using var client = new HttpClient();
        var content = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
        
        logger.LogInformation($"Sending the alert message with content: {await content.ReadAsStringAsync().ConfigureAwait(false)} and message: {message}");
        
        var response = await client.PostAsync(webhookEndpoint, content).ConfigureAwait(false);

        // A failed status is only logged, and the method returns normally. Exceptions from
        // PostAsync, such as an unreachable host, still reach the caller.
        if (!response.IsSuccessStatusCode)
        {
            var errorContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            logger.LogError($"There was an issue posting the alert. The error is: {errorContent}");
        }
    }
}
