/// <summary>
/// The outcome of processing a list of uploaded ids (IPayloadBuilder.ProcessIds).
/// </summary>
public enum JobOutcome
{
    Success,
    Incomplete,
    Failed,
    BidSent,
    BidWait,
    BidRejected
}
