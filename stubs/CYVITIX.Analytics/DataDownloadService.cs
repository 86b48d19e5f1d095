// Stand-in for the analytics server's data download: the seeded call records that match a request,
// mapped by CallRecordExtension, a page at a time.
using CYVITIX.Analytics.Contract.Models;
using CYVITIX.Analytics.Contract.Models.Data;
using CYVITIX.Analytics.Contract.Models.DataDownload;
using CYVITIX.Analytics.Contract.Services;
using CYVITIX.Service.Datastore.Postgres.Constants;
using CYVITIX.Service.Datastore.Postgres.DomainModels;
using ProtoBuf.Grpc;

namespace CYVITIX.Analytics;

public class DataDownloadService(Store store) : IDataDownloadService
{
    public Task<GenericListResponse<CallRecordForCallDetailsDB>> GetCallDetailsAsync(DataDownloadRequest request, CallContext context = default) => Store.Answer(() =>
    {
        var calls = store.Calls(period: Period.Resolve(request.From, request.To, null)).Where(c =>
            Store.Matches(request.Agents, c.UserId) && Store.Matches(request.Teams, c.TeamId) && Store.Matches(request.Contacts, c.ContactId)
            && Store.Matches(request.CallDirections, c.CallDirection) && Store.Matches(request.CallStatuses, c.Status) && Store.Matches(request.CallOutcomes, c.CallOutcome)
            && (request.CallDurations is not { Count: > 0 } || request.CallDurations.Any(d => c.CallDuration >= (d.From ?? 0) && c.CallDuration <= (d.To ?? int.MaxValue)))
            && (string.IsNullOrEmpty(request.ActivityType) || Store.Is(c.ActivityType, request.ActivityType))
            && (request.Bookmarks is not { Count: > 0 } || c.Bookmarks?.Any(b => request.Bookmarks.Contains(b.BookmarkTemplate?.Id ?? string.Empty)) == true)
            && (request.Keywords is not { Count: > 0 } || request.Keywords.Any(k => $"{c.OpenAICallSummary} {c.Note?.Title} {c.Note?.MarkdownText}".Contains(k, StringComparison.OrdinalIgnoreCase))));
        return Page(calls.OrderByDescending(c => c.CreatedDate).Select(ToDetails), request.Limit, request.Offset);
    });

    public Task<GenericListResponse<CallLogDB>> GetCallLogsAsync(CallLogsRequest request, CallContext context = default) => Store.Answer(() =>
        Page(store.Calls(period: Period.Resolve(request.From, request.To, null)).OrderByDescending(c => c.CreatedDate).Select(c => new CallLogDB
        {
            CallRecordId = c.Id,
            AgentName = Store.Name(store.Users.Find(u => u.Id == c.UserId)),
            ContactName = $"{c.Contact?.FirstName} {c.Contact?.LastName}".Trim(),
            ContactPhoneNumber = c.CustomerNumber ?? string.Empty,
            StartTime = c.CreatedDate,
            Duration = c.CallDuration,
            Direction = c.CallDirection,
            Outcome = c.CallOutcome,
            Status = c.Status,
            MicRecordingUrl = c.MicRecordingUrl ?? string.Empty,
            PhoneRecordingUrl = c.PhoneRecordingUrl ?? string.Empty,
            TranscriptUrl = c.TranscriptUrl ?? string.Empty,
        }), request.Limit, request.Offset));

    /// <summary>The call as a download row, with its callee from the stored details or the callee record.</summary>
    private CallRecordForCallDetailsDB ToDetails(CallRecord call)
    {
        var details = call.ToResponseModel(store.Users.Find(u => u.Id == call.UserId)!);
        if (call.CalleeDetails is not null || call.CalleeType is null)
            details.CalleeDetails = call.CalleeDetails is null ? new CalleeDetailsDB() : call.CalleeDetails.ToCalleeDetailsModel(details, call);
        else
            details.CalleeDetails = call.CalleeType switch
            {
                CalleeType.Contact => call.GetContactCalleeDetails(call.Account!, call.Contact!, details),
                CalleeType.Account => call.GetAccountCalleeDetails(call.Account!, details),
                CalleeType.User => call.GetUserCalleeDetails(store.Users.Find(u => u.Id == call.CalleeId)!, store.PhoneNumbers.ToArray()),
                _ => call.GetOpportunityCalleeDetails(call.Opportunity!),
            };
        return details;
    }

    public static GenericListResponse<T> Page<T>(IEnumerable<T> rows, int limit, int offset)
    {
        var all = rows.ToList();
        var page = all.Skip(Math.Max(offset, 0)).Take(Math.Max(limit, 0)).ToArray();
        return new GenericListResponse<T>(page) { Pagination = new Pagination { Total = all.Count, Count = page.Length, Offset = offset, Limit = limit } };
    }
}
