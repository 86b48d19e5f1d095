/*
 * Pairs a user id with that user's CallInsights record. The protected constructor leaves
 * CallInsights null until a caller assigns it.
 */
using CYVITIX.Service.Datastore.Postgres.Models.Insights;

namespace CYVITIX.Analytics.Contract.Models.Signals;

public class UserCallInsight
{
    public UserCallInsight(string userId, CallInsights callInsights)
    {
        UserId = userId;
        CallInsights = callInsights;
    }

    protected UserCallInsight()
    {
        UserId = string.Empty;
        CallInsights = null!;
    }

    public string UserId { get; set; }
    public CallInsights CallInsights { get; set; }
}
