// Stand-in for the maker's datastore records (CYVITIX.Service.Datastore.Postgres): the fields that
// CallRecordExtension maps and that the analytics server stand-in reads from its seed data.
using CYVITIX.Service.Base.Models.CallFlow;
using CYVITIX.Service.Datastore.Postgres.Constants;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Service.Datastore.Postgres.Models;
using CYVITIX.Service.Datastore.Postgres.Models.Call;
using CYVITIX.Service.Datastore.Postgres.Models.User;

namespace CYVITIX.Service.Datastore.Postgres.DomainModels;

public class CallRecord
{
    public string Id { get; set; } = $"{Guid.NewGuid()}";
    public string TenantCode { get; set; } = string.Empty;
    public string? TeamId { get; set; }
    public Team? Team { get; set; }
    public string? UserId { get; set; }
    public string? CampaignId { get; set; }
    public Campaign? Campaign { get; set; }
    public string? ContactId { get; set; }
    public Contact? Contact { get; set; }
    public Account? Account { get; set; }
    public Opportunity? Opportunity { get; set; }
    public string? CustomerNumber { get; set; }
    public string? CalledVia { get; set; }
    public string CallDirection { get; set; } = string.Empty;
    public string CallMedium { get; set; } = string.Empty;
    public string CallOutcome { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public DateTime? CreatedDate { get; set; }
    public int CallDuration { get; set; }
    public int? RingDurationInSeconds { get; set; }
    public string? ActivityType { get; set; }
    public CrmLinkData? CrmLinkData { get; set; }
    public CallFlow? CallFlow { get; set; }
    public List<Bookmark>? Bookmarks { get; set; }
    public List<ActionItem>? ActionItems { get; set; }
    public List<CallView>? Views { get; set; }
    public string? CallInitiatorUserName { get; set; }
    public string? CallRecordWrapUpStatus { get; set; }
    public CallTargetType CallTargetType { get; set; }
    public bool? CallWasDiverted { get; set; }
    public bool? CallWasForwarded { get; set; }
    public List<ConferenceCallProgressEvent>? ConferenceCallEvents { get; set; }
    public ConferenceCallStatus? ConferenceCallStatus { get; set; }
    public bool? IsConferenceCall { get; set; }
    public Note? Note { get; set; }
    public List<AgentTips>? CoachingTips { get; set; }
    public Dictionary<string, object>? Content { get; set; }
    public string? OpenAICallSummary { get; set; }
    public CalleeType? CalleeType { get; set; }
    public string? CalleeId { get; set; }
    public CalleeDetails? CalleeDetails { get; set; }
    public string? MicRecordingUrl { get; set; }
    public string? PhoneRecordingUrl { get; set; }
    public string? TranscriptUrl { get; set; }
}

public class User
{
    public string Id { get; set; } = string.Empty;
    public string TenantCode { get; set; } = string.Empty;
    public string? TeamId { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public AuthInfo? AuthInfo { get; set; }
    public List<UserStatus> StatusPeriods { get; set; } = [];
    public List<ConnectedClient> ConnectedClients { get; set; } = [];
}

public class AuthInfo
{
    public string? ProviderUserId { get; set; }
}

public class Team
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}

public class Campaign
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}

public class Account
{
    public string? RemoteId { get; set; }
    public string? Name { get; set; }
    public string? Phone { get; set; }
}

public class Contact
{
    public string? RemoteId { get; set; }
    public ContactType? ContactType { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Phone { get; set; }
    public string? MobilePhone { get; set; }
}

public class Opportunity
{
    public string? RemoteId { get; set; }
    public string? Name { get; set; }
}

public class TenantPhoneNumber
{
    public string TenantCode { get; set; } = string.Empty;
    public string PhoneNumber { get; set; } = string.Empty;
    public PhoneType PhoneType { get; set; }
    public string? UsedById { get; set; }
}

public class CrmLinkData
{
    public string? CallActivityId { get; set; }
    public string? CallTaskRemoteId { get; set; }
}
