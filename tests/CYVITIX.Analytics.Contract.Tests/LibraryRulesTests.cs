/*
 * Unit tests that call the mapping extensions and the request filters directly on objects built in
 * memory. CallRecord.ToResponseModel turns a stored record plus an agent User into a response
 * model, and the callee helpers then write further fields into that same model. The filter tests
 * wrap a DefaultHttpContext in hand-made ASP.NET Core contexts, invoke the filter once and read
 * context.Result: a null Result means the request was let through.
 */
using CYVITIX.Analytics.Contract;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Analytics.Contract.Models.DocumentChange;
using CYVITIX.Service.Base.Models.CallFlow;
using CYVITIX.Service.Datastore.Postgres.Constants;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using CYVITIX.Service.Datastore.Postgres.Enums;
using CYVITIX.Service.Datastore.Postgres.Models;
using CYVITIX.Service.Datastore.Postgres.Models.Call;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;

namespace CYVITIX.Analytics.Contract.Tests;

public class CallRecordMappingTests
{
    /// <summary>
    /// One agent shared by every mapping test. Its first and last names are expected joined by a
    /// single space as AgentName, and AuthInfo.ProviderUserId as AgentReference, so editing these
    /// values means editing the matching assertions.
    /// </summary>
    private static readonly User Agent = new() { Id = "u1", FirstName = "Ana", LastName = "Lee", AuthInfo = new() { ProviderUserId = "auth-1" } };

    [Fact]
    public void ToResponseModel_maps_summary_coaching_tips_and_sms_content()
    {
        // The three tips cover three note shapes: an Ai tip holding a JSON array, a Prompt tip
        // holding plain text, and an Ai tip that is not JSON. TemplateTitle is a number, and it is
        // expected to map to an empty string rather than be turned into text.
        var record = new CallRecord
        {
            Id = "c1",
            ActivityType = "SMS",
            Content = new() { ["Message"] = "See you", ["TemplateTitle"] = 5 },
            OpenAICallSummary = """{"Sentiment":"Positive","ConversationSummary":"Booked a demo","LeadingTopics":["Pricing","None"]}""",
            CoachingTips =
            [
                new AgentTips { Type = CoachingTip.Ai, TipsNote = """["Ask \\about budget"]""" },
                new AgentTips { Type = CoachingTip.Prompt, TipsNote = "Follow up" },
                new AgentTips { Type = CoachingTip.Ai, TipsNote = "not json" },
            ],
        };

        var model = record.ToResponseModel(Agent);

        Assert.Equal("c1", model.callRecordID);
        Assert.Equal("Ana Lee", model.AgentName);
        Assert.Equal("auth-1", model.AgentReference);
        // Summary and Sentiment come from the ConversationSummary and Sentiment fields of the JSON
        // held in OpenAICallSummary.
        Assert.Equal(("Booked a demo", "Positive"), (model.Summary, model.Sentiment));
        // "None" survives here because it sits beside another topic; the next test shows that a
        // list holding only "None" is dropped.
        Assert.Equal(["Pricing", "None"], model.Topics);
        Assert.Equal("See you", model.SmsContent.Message);
        Assert.Equal(string.Empty, model.SmsContent.TemplateTitle);
        // The note's JSON string escapes a backslash before "about", and the expected text has no
        // backslash, so the mapping removes it after parsing the array.
        Assert.Equal(["Ask about budget"], model.CoachingTips[0].TipsNote);
        // A Prompt note is not parsed; it is wrapped whole as a one-element list.
        Assert.Equal(["Follow up"], model.CoachingTips[1].TipsNote);
        // An Ai note that cannot be parsed yields an empty list instead of an exception.
        Assert.Empty(model.CoachingTips[2].TipsNote);
    }

    [Fact]
    public void ToResponseModel_blanks_summary_after_invalid_tip_and_drops_lone_none_topic()
    {
        // The summary JSON here is valid, yet a single tip of type Invalid is expected to blank
        // both Summary and Sentiment. That tip's own note is a valid array, but it still maps to
        // an empty list.
        var record = new CallRecord
        {
            OpenAICallSummary = """{"Sentiment":"Negative","ConversationSummary":"Hung up","LeadingTopics":["None"]}""",
            CoachingTips = [new AgentTips { Type = CoachingTip.Invalid, TipsNote = "[\"x\"]" }],
        };

        var model = record.ToResponseModel(Agent);

        Assert.Equal((string.Empty, string.Empty), (model.Summary, model.Sentiment));
        Assert.Empty(model.Topics);
        Assert.Empty(model.CoachingTips[0].TipsNote);
    }

    [Fact]
    public void ToResponseModel_gives_empty_values_for_a_summary_it_cannot_read()
    {
        // Unreadable summary text must not throw; every summary-derived field falls back to empty.
        var model = new CallRecord { OpenAICallSummary = "not json at all" }.ToResponseModel(Agent);

        Assert.Equal((string.Empty, string.Empty), (model.Summary, model.Sentiment));
        Assert.Empty(model.Topics);
    }

    [Fact]
    public void ToResponseModel_reads_email_content_stored_as_json_and_empties_other_activities()
    {
        // Newtonsoft turns the JSON array into a JArray rather than a CLR list, which is what
        // content read back from JSON storage looks like, so the mapping has to read through it.
        // RecipientsCc arrives as a lone string instead of an array and is expected to give an
        // empty list.
        var content = JsonConvert.DeserializeObject<Dictionary<string, object>>("""{"Subject":"Offer","Recipients":["a@x.io"],"RecipientsCc":"b@x.io"}""");

        var email = new CallRecord { ActivityType = "Email", Content = content }.ToResponseModel(Agent);
        // The same content under ActivityType "Call" is expected to leave both the email and SMS
        // parts with empty strings, so content is read as email only for "Email".
        var call = new CallRecord { ActivityType = "Call", Content = content }.ToResponseModel(Agent);

        Assert.Equal("Offer", email.EmailContent.Subject);
        Assert.Equal(["a@x.io"], email.EmailContent.Recipients);
        Assert.Empty(email.EmailContent.RecipientsCc);
        Assert.Equal(string.Empty, call.EmailContent.Subject);
        Assert.Equal(string.Empty, call.SmsContent.Message);
    }

    [Fact]
    public void Callee_details_fill_the_contact_or_account_fields_of_the_call()
    {
        var record = new CallRecord { CalleeType = CalleeType.Contact, CalleeId = "remote-9" };
        var model = record.ToResponseModel(Agent);

        // ToCalleeDetailsModel both returns a details object and writes into the passed model. For
        // an Account callee it fills the account name, reference and phone fields, and RemoteId
        // becomes Reference.
        var stored = new CalleeDetails { CalleeType = CalleeType.Account, Name = "Acme", PhoneNumber = "+441", RemoteId = "acc-1" }
            .ToCalleeDetailsModel(model, record);
        // On a null receiver the details fall back to the record's CalleeType and CalleeId.
        var missing = ((CalleeDetails)null!).ToCalleeDetailsModel(model, record);
        // All three calls write into the same model, so the account fields set above must survive
        // this contact call. A contact of type Unknown is named "Unknown", and MobilePhone becomes
        // ContactPhoneNumber.
        var unknown = record.GetContactCalleeDetails(new Account(), new Contact { ContactType = ContactType.Unknown, MobilePhone = "+442" }, model);

        Assert.Equal(("Acme", "acc-1", "+441"), (model.AccountName, model.AccountReference, model.AccountPhoneNumber));
        Assert.Equal(("Acme", CalleeType.Account, "acc-1"), (stored.Name, stored.CalleeType, stored.Reference));
        Assert.Equal((CalleeType.Contact, "remote-9"), (missing.CalleeType, missing.Reference));
        Assert.Equal(("Unknown", "+442"), (model.ContactName, model.ContactPhoneNumber));
        Assert.Equal("Unknown", unknown.Name);
    }

    [Fact]
    public void Call_flow_takes_every_event_of_the_child_that_reached_the_parent_status_last()
    {
        // Both children ring at the same moment and differ only in when they reach "answered".
        ChildCall Child(string sid, string time) => new()
        {
            ChildCallSid = sid,
            ProgressEvents = [new() { ProgressStatus = "ringing", Timestamp = "2026-01-01T10:00:00Z" }, new() { ProgressStatus = "answered", Timestamp = time }],
        };
        var flow = new CallFlow { ParentCallStatus = "answered", ChildCalls = [Child("early", "2026-01-01T10:00:05Z"), Child("late", "2026-01-01T10:00:09Z")] };

        // The expected result is every event of the child that reached the parent status last, in
        // the original order, with ProgressStatus as Type and Timestamp as StartTime. Events from
        // the two children are not merged.
        var events = flow.ToCallFlowDBModel();

        Assert.Equal(["ringing", "answered"], events.Select(e => e.Type));
        Assert.Equal("2026-01-01T10:00:09Z", events[1].StartTime);
        // When no child ever reached the parent status, the result is an empty list rather than a
        // fallback child.
        Assert.Empty(new CallFlow { ParentCallStatus = "completed", ChildCalls = flow.ChildCalls }.ToCallFlowDBModel());
    }
}

public class FilterTests
{
    /// <summary>
    /// Builds an action context with empty route data, no filters, no arguments and a plain object
    /// as the controller. This is enough for a filter that only reads the request.
    /// </summary>
    private static ActionExecutingContext ActionContext(HttpContext http) =>
        new(new ActionContext(http, new RouteData(), new ActionDescriptor()), [], new Dictionary<string, object?>(), new object());

    /// <summary>
    /// The cases show that the host check ignores case and ignores the port: the allowed entry has
    /// no port, while the request uses 8443.
    /// </summary>
    [Theory]
    [InlineData("calls.example.com", false)]
    [InlineData("CALLS.example.com", false)]
    [InlineData("evil.example.com", true)]
    public void RestrictDomain_refuses_hosts_outside_its_list(string host, bool refused)
    {
        var http = new DefaultHttpContext();
        http.Request.Host = new HostString(host, 8443);
        var context = new AuthorizationFilterContext(new ActionContext(http, new RouteData(), new ActionDescriptor()), []);

        new RestrictDomainAttribute("calls.example.com").OnAuthorization(context);

        // A refused host gets a BadRequestObjectResult; an allowed host leaves Result unset.
        Assert.Equal(refused, context.Result is BadRequestObjectResult);
    }

    [Theory]
    [InlineData("secret", false)]
    [InlineData("other", true)]
    [InlineData(null, true)]
    public async Task ValidateTwilioRequest_lets_only_a_matching_signature_through(string? signingToken, bool refused)
    {
        // The signature covers the full URL including the query string. The filter therefore has
        // to rebuild exactly this URL from the scheme, host, path and query set below.
        const string url = "https://gateway.example.com/api/v1/analytics/twilioalert?accountName=acme";
        var form = new Dictionary<string, string> { ["Level"] = "ERROR", ["Sid"] = "NO1" };
        var http = new DefaultHttpContext();
        http.Request.Scheme = "https";
        http.Request.Host = new HostString("gateway.example.com");
        http.Request.Path = "/api/v1/analytics/twilioalert";
        http.Request.QueryString = new QueryString("?accountName=acme");
        // The form content type makes the form pairs available to the filter, which includes them
        // in the signature check.
        http.Request.ContentType = "application/x-www-form-urlencoded";
        http.Request.Form = new FormCollection(form.ToDictionary(f => f.Key, f => new StringValues(f.Value)));
        // When the token is null no header is sent, and that is expected to be refused just like a
        // wrong signature.
        if (signingToken is not null)
            http.Request.Headers["X-Twilio-Signature"] = Platform.TwilioSignature(url, form, signingToken);
        // Only a signature computed with the token held under Twilio:AuthToken matches.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["Twilio:AuthToken"] = "secret" }).Build();
        var context = ActionContext(http);
        var reached = false;

        // The next delegate only records whether the filter passed control on; the test returns
        // null because it never uses the executed context.
        await new ValidateTwilioRequestFilter(configuration).OnActionExecutionAsync(context, () =>
        {
            reached = true;
            return Task.FromResult<ActionExecutedContext>(null!);
        });

        Assert.Equal(!refused, reached);
        // A refusal is expected as a bare 403 StatusCodeResult; a pass leaves Result null.
        Assert.Equal(refused ? 403 : null, (context.Result as StatusCodeResult)?.StatusCode);
    }

    [Theory]
    [InlineData("CallRecord", true)]
    [InlineData("callrecord", false)]
    public void ValidDocumentType_matches_configured_names_exactly(string documentType, bool valid)
    {
        var configuration = new AnalyticalRecordConfiguration { DocumentTypeNames = ["CallRecord", "SmsRecord"] };

        // Matching is case-sensitive: the lower-case variant of a configured name is rejected.
        Assert.Equal(valid, configuration.ValidDocumentType(documentType));
    }
}
