/*
 * Carries a Slack message body; lowercase `text` becomes the JSON key.
 */
namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    public class SlackMessage
    {
        public string text { get; set; }
    }
}
