// Stand-in for the maker's call flow model (CYVITIX.Service.Base): a parent call and the child
// calls it rang, each with its progress events.
namespace CYVITIX.Service.Base.Models.CallFlow;

public class CallFlow
{
    public string ParentCallSid { get; set; } = string.Empty;

    public string ParentCallStatus { get; set; } = string.Empty;

    public List<ChildCall> ChildCalls { get; set; } = [];
}

public class ChildCall
{
    public string ChildCallSid { get; set; } = string.Empty;

    public string UserId { get; set; } = string.Empty;

    public int CallSequenceNo { get; set; }

    public int CallDuration { get; set; }

    public List<ProgressEvent> ProgressEvents { get; set; } = [];
}

public class ProgressEvent
{
    public string ProgressStatus { get; set; } = string.Empty;

    public int SequenceNumber { get; set; }

    public string Timestamp { get; set; } = string.Empty;

    public string? SipResponseCode { get; set; }
}
