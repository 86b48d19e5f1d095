/*
 * A single JSON document seeds users, phone numbers, call records, usage events and audit events,
 * each under its collection name. Records link by id: calls name their tenant, team and user
 * through TenantCode, TeamId and UserId, phone numbers name their user through UsedById, and views
 * and usage events name users by UserId. The server tests count and filter these records, so
 * changing a value shifts their expectations.
 */
namespace CYVITIX.Analytics.Contract.Tests;

/// <summary>
/// The data the tests give the analytics server stand-in. Tenant ta: team tm1 with a1 (Ann Smith)
/// and a2 (Bob Jones); tenant tb: team tm2 with b1. Calls c1..c8 (ids ending 1..8); "{today}" is
/// replaced with today's date.
/// </summary>
public static class TestSeed
{
    /// <summary>
    /// Must equal the Id of the first call record in Json. Nothing derives one from the other, so
    /// editing only one breaks every lookup by C1.
    /// </summary>
    public const string C1 = "0b0e0c9a-0000-4000-8000-000000000001";

    /// <summary>
    /// Facts the tests count on: a1's only outbound call is c1; tenant ta has c1 to c4 in the
    /// two-day backfill range, with c4 the newest; c5 belongs to tenant tb. c4 has one child call
    /// whose last progress status equals the parent status, and it carries both bookmarks of its
    /// day. c6 is dated by the {today} placeholder, while c7 and c8 fall in earlier months. Status
    /// periods without To are still open, and the second phone number has no user.
    /// </summary>
    public const string Json = """
    {
      "Users": [
        { "Id": "a1", "TenantCode": "ta", "TeamId": "tm1", "FirstName": "Ann", "LastName": "Smith", "AuthInfo": { "ProviderUserId": "auth-a1" },
          "StatusPeriods": [ { "Status": "Available", "From": "2026-03-02T08:00:00Z", "To": "2026-03-02T12:00:00Z" },
                             { "Status": "Busy", "From": "2026-03-02T12:00:00Z", "To": "2026-03-02T13:00:00Z" },
                             { "Status": "Available", "From": "2026-03-02T13:00:00Z" } ],
          "ConnectedClients": [ { "Platform": "Desktop", "IsAvailable": true }, { "Platform": "Mobile", "IsAvailable": false } ] },
        { "Id": "a2", "TenantCode": "ta", "TeamId": "tm1", "FirstName": "Bob", "LastName": "Jones",
          "StatusPeriods": [ { "Status": "Available", "From": "2026-03-02T09:00:00Z", "To": "2026-03-02T10:00:00Z" }, { "Status": "Offline", "From": "2026-03-02T10:00:00Z" } ] },
        { "Id": "b1", "TenantCode": "tb", "TeamId": "tm2", "FirstName": "Cy", "LastName": "Bell",
          "StatusPeriods": [ { "Status": "Busy", "From": "2026-03-04T08:00:00Z" } ] }
      ],
      "PhoneNumbers": [
        { "TenantCode": "ta", "PhoneNumber": "+442000000001", "PhoneType": "Phone", "UsedById": "a1" },
        { "TenantCode": "ta", "PhoneNumber": "+442000000002", "PhoneType": "Phone" },
        { "TenantCode": "tb", "PhoneNumber": "+442000000003", "PhoneType": "Phone", "UsedById": "b1" }
      ],
      "CallRecords": [
        { "Id": "0b0e0c9a-0000-4000-8000-000000000001", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a1", "CampaignId": "cp", "ContactId": "k1",
          "Contact": { "RemoteId": "crm-k1", "FirstName": "Dee", "LastName": "Fox", "Phone": "+447700000001" }, "Opportunity": { "RemoteId": "opp-1", "Name": "Renewal" },
          "CalleeType": "Contact", "CustomerNumber": "+447700000001", "CalledVia": "+442000000001", "CallDirection": "Outbound", "CallMedium": "Phone",
          "CallOutcome": "Connected", "Status": "Completed", "CreatedDate": "2026-03-02T09:00:00Z", "CallDuration": 120, "RingDurationInSeconds": 5, "ActivityType": "Call",
          "OpenAICallSummary": "{\"Sentiment\":\"Positive\",\"ConversationSummary\":\"Agreed a renewal\",\"LeadingTopics\":[\"Renewal\",\"Pricing\"]}",
          "Note": { "Title": "Renewal", "MarkdownText": "send the contract" }, "PhoneRecordingUrl": "https://files.test/c1.mp3", "TranscriptUrl": "https://files.test/c1.txt",
          "Bookmarks": [ { "Id": "bk1", "CreatedDate": "2026-03-02T09:01:00Z", "Channel": "Agent", "BookmarkTemplate": { "Id": "tpl-x", "Name": "Pricing", "Colour": "red", "Icon": "tag" } } ],
          "Views": [ { "UserId": "a2", "ViewedAt": "2026-03-03T10:00:00Z" }, { "UserId": "a1", "ViewedAt": "2026-03-04T10:00:00Z" } ] },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000002", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a2", "CampaignId": "cp", "ContactId": "k2",
          "CustomerNumber": "+14155550100", "CalledVia": "+442000000002", "CallDirection": "Outbound", "CallMedium": "App", "CallOutcome": "Failed", "Status": "Completed",
          "CreatedDate": "2026-03-02T10:00:00Z", "CallDuration": 0, "RingDurationInSeconds": 20, "ActivityType": "Call" },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000003", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a1", "ContactId": "k1", "CustomerNumber": "+447700000001", "CalledVia": "+442000000001",
          "CallDirection": "Inbound", "CallMedium": "Phone", "CallOutcome": "Missed", "Status": "Completed", "CreatedDate": "2026-03-03T09:30:00Z", "CallDuration": 0, "RingDurationInSeconds": 12, "ActivityType": "Call" },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000004", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a1", "ContactId": "k3", "CustomerNumber": "+447700000003", "CalledVia": "+442000000001",
          "CallDirection": "Inbound", "CallMedium": "Phone", "CallOutcome": "Connected", "Status": "InProgress", "CreatedDate": "2026-03-03T11:00:00Z", "CallDuration": 60, "ActivityType": "Call",
          "CallFlow": { "ParentCallSid": "CA-p4", "ParentCallStatus": "in-progress", "ChildCalls": [ { "ChildCallSid": "CA-c4", "UserId": "a1", "CallSequenceNo": 1, "CallDuration": 60,
            "ProgressEvents": [ { "ProgressStatus": "ringing", "SequenceNumber": 0, "Timestamp": "2026-03-03T11:00:01Z" }, { "ProgressStatus": "in-progress", "SequenceNumber": 1, "Timestamp": "2026-03-03T11:00:04Z", "SipResponseCode": "200" } ] } ] },
          "Bookmarks": [ { "Id": "bk2", "CreatedDate": "2026-03-03T11:01:00Z", "Channel": "Customer", "BookmarkTemplate": { "Id": "tpl-x", "Name": "Pricing", "Colour": "red", "Icon": "tag" } },
                         { "Id": "bk3", "CreatedDate": "2026-03-03T11:02:00Z", "Channel": "Customer", "BookmarkTemplate": { "Id": "tpl-z", "Name": "Objection", "Colour": "blue", "Icon": "flag" } } ] },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000005", "TenantCode": "tb", "TeamId": "tm2", "UserId": "b1", "ContactId": "k9", "CustomerNumber": "+447700000009", "CalledVia": "+442000000003",
          "CallDirection": "Outbound", "CallMedium": "Phone", "CallOutcome": "Voicemail", "Status": "Completed", "CreatedDate": "2026-03-04T08:00:00Z", "CallDuration": 30, "ActivityType": "Call" },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000006", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a2", "ContactId": "k2", "CustomerNumber": "+14155550100", "CalledVia": "+442000000002",
          "CallDirection": "Outbound", "CallMedium": "Phone", "CallOutcome": "Connected", "Status": "Completed", "CreatedDate": "{today}T00:00:00Z", "CallDuration": 90, "ActivityType": "Call" },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000007", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a1", "ContactId": "k1", "CustomerNumber": "+447700000001", "CalledVia": "+442000000001",
          "CallDirection": "Inbound", "CallMedium": "Phone", "CallOutcome": "Connected", "Status": "Completed", "CreatedDate": "2025-12-15T10:00:00Z", "CallDuration": 200, "ActivityType": "Call" },
        { "Id": "0b0e0c9a-0000-4000-8000-000000000008", "TenantCode": "ta", "TeamId": "tm1", "UserId": "a2", "ContactId": "k2", "CustomerNumber": "+14155550100", "CalledVia": "+442000000002",
          "CallDirection": "Outbound", "CallMedium": "Phone", "CallOutcome": "Connected", "Status": "Completed", "CreatedDate": "2026-01-10T10:00:00Z", "CallDuration": 100, "ActivityType": "Call" }
      ],
      "PlatformUsageEvents": [
        { "TenantCode": "ta", "UserId": "a1", "ActionKey": "ViewAnalytics", "Timestamp": "2026-03-02T10:00:00Z", "DurationMs": 120 },
        { "TenantCode": "ta", "UserId": "a1", "ActionKey": "ViewInsights", "Timestamp": "2026-03-02T11:00:00Z", "DurationMs": 80, "IsError": true },
        { "TenantCode": "ta", "UserId": "a2", "ActionKey": "ViewAnalytics", "Timestamp": "2026-03-03T09:00:00Z", "DurationMs": 100 }
      ],
      "AuditEvents": [
        { "Id": "au1", "TenantCode": "ta", "UserId": "a1", "AuditEventType": "Login", "CreatedDate": "2026-03-02T08:00:00Z", "CreatedBy": "a1" },
        { "Id": "au2", "TenantCode": "ta", "UserId": "a1", "AuditEventType": "RecordingAccessed", "CreatedDate": "2026-03-03T10:00:00Z", "CreatedBy": "a1" },
        { "Id": "au3", "TenantCode": "ta", "UserId": "a2", "AuditEventType": "Login", "CreatedDate": "2026-03-03T09:00:00Z", "CreatedBy": "a2" }
      ]
    }
    """;
}
