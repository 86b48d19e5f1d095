/*
 * Wraps a single text string and, unlike its neighbors, carries no serialization attributes.
 */
namespace CYVITIX.Analytics.Contract.Models.Alerts
{
    public class AlertMessage
    {
        public string text { get; set; }
    }
}
