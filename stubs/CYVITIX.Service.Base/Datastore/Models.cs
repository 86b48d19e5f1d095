// Stand-in for the maker's datastore value models (CYVITIX.Service.Datastore.Postgres.Models):
// the parts of a call record, a user's status periods and clients, as CallRecordExtension and the
// analytics server stand-in read them.
using CYVITIX.Service.Datastore.Postgres.Constants;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Service.Datastore.Postgres.Models
{
    public class AgentTips
    {
        public DateTime? CreatedAt { get; set; }
        public string? SelectedText { get; set; }
        public CoachingTip? Type { get; set; }
        public string? TipsNote { get; set; }
    }
}

namespace CYVITIX.Service.Datastore.Postgres.Models.Call
{
    public class AuditEvent
    {
        public string Id { get; set; } = $"{Guid.NewGuid()}";
        public string TenantCode { get; set; } = string.Empty;
        public string UserId { get; set; } = string.Empty;
        public AuditEventType AuditEventType { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string CreatedBy { get; set; } = string.Empty;
        public Dictionary<string, string>? Metadata { get; set; }
    }

    public class Bookmark
    {
        public string Id { get; set; } = $"{Guid.NewGuid()}";
        public string? RemoteId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int? DurationIntoCallInSeconds { get; set; }
        public BookmarkTemplate? BookmarkTemplate { get; set; }
        public SpeakerType? Channel { get; set; }
        public List<TranscriptionSegment> TranscriptionSegments { get; set; } = [];
    }

    public class BookmarkTemplate
    {
        public string Id { get; set; } = string.Empty;
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? Colour { get; set; }
        public string? Icon { get; set; }
        public BookmarkType? BookmarkType { get; set; }
    }

    public class ActionItem
    {
        public string? ActionTriggerId { get; set; }
        public string? RemoteId { get; set; }
    }

    public class CallView
    {
        public string UserId { get; set; } = string.Empty;
        public DateTime ViewedAt { get; set; }
    }

    public class CalleeDetails
    {
        public CalleeType CalleeType { get; set; }
        public string? Name { get; set; }
        public string? PhoneNumber { get; set; }
        public string? RemoteId { get; set; }
    }

    public class ConferenceCallProgressEvent
    {
        public string StatusCallbackEvent { get; set; } = string.Empty;
        public string Timestamp { get; set; } = string.Empty;
    }

    public class Note
    {
        public string? Title { get; set; }
        public string? MarkdownText { get; set; }
    }

    public class TranscriptionSegment
    {
        public string Content { get; set; } = string.Empty;
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public string SpeakerName { get; set; } = string.Empty;
        public SpeakerType? SpeakerType { get; set; }
    }
}

namespace CYVITIX.Service.Datastore.Postgres.Models.Insights
{
    /// <summary>A user's call insights; the contract only names the type.</summary>
    public class CallInsights
    {
    }
}

namespace CYVITIX.Service.Datastore.Postgres.Models.User
{
    /// <summary>One period a user spent in a status; To is null while it lasts.</summary>
    public class UserStatus
    {
        public string Status { get; set; } = string.Empty;
        public DateTime From { get; set; }
        public DateTime? To { get; set; }
    }

    public class ConnectedClient
    {
        public string Platform { get; set; } = string.Empty;
        public bool IsAvailable { get; set; }
    }
}
