/*
 * Pairs a user id with a list of that user's UserStatus entries. The protected constructor starts
 * with an empty id and an empty list, never null.
 */
using CYVITIX.Service.Datastore.Postgres.Models.User;

namespace CYVITIX.Analytics.Contract.Models.Signals;

public class UserStatusInsight
{
    public UserStatusInsight(string userId, List<UserStatus> userStatuses)
    {
        UserId = userId;
        UserStatuses = userStatuses;
    }

    protected UserStatusInsight()
    {
        UserId = string.Empty;
        UserStatuses = [];
    }

    public string UserId { get; set; }
    public List<UserStatus> UserStatuses { get; set; }
}
