// Stand-in for the maker's datastore enums and constants (CYVITIX.Service.Datastore.Postgres):
// the types that the contract's models name, with plain values.
namespace CYVITIX.Service.Datastore.Postgres.Enums
{
    public enum ActionType { CreateTask, SendEmail, SendSms, UpdateRecord }
    public enum AppType { Desktop, Mobile, Web }
    public enum AuditEventType { Login, Logout, CallStarted, CallEnded, RecordingAccessed, SettingsChanged }
    public enum BookmarkNotifier { None, User, Team }
    public enum BookmarkTrigger { Manual, Keyword, Ai }
    public enum BookmarkType { Manual, Automatic }
    public enum BookmarkVisibility { Private, Team, Organisation }
    public enum CallEventOccurenceType { Once, Recurring }
    public enum CallMedium { Phone, App, Web }
    public enum CallTargetType { Contact, Account, User, Opportunity, Number }
    public enum CallType { Outbound, Inbound }
    public enum CoachingTip { Ai, Prompt, Invalid }
    public enum ConferenceCallStatus { None, InProgress, Completed }
    public enum ContactType { Lead, Contact, Unknown }
    public enum DataSource { Internal, Crm }
    public enum DeviceType { Windows, Mac, Android, IOS }
    public enum EmailBodyType { Text, Html }
    public enum EmailDirection { Outgoing, Incoming }
    public enum EmailProvider { Smtp, Google, Microsoft }
    public enum EmailStatus { Draft, Sent, Failed }
    public enum ScheduleType { Call, Meeting }
    public enum SmsDeliveryStatus { Sent, Delivered, Failed }
    public enum SocialPlatformType { LinkedIn, Twitter, Facebook }
    public enum SpeakerType { Agent, Customer }
}

namespace CYVITIX.Service.Datastore.Postgres.Constants
{
    public enum CalleeType { Contact, Account, User, Opportunity }
    public enum PhoneType { Phone, Fax }
}
