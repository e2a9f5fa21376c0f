internal sealed class OperationResult2
{
    public string ErrorMessage { get; set; }

    public ExportErrorCode ErrorCode { get; set; }

    public bool BimRollbackSucceed { get; set; }

    public string CorrelationId { get; set; }

    public string AggregationId { get; set; }
}
