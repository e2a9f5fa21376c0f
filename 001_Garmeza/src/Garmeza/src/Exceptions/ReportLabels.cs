/// <summary>
/// An exception with ErrorCode2.PasswordProtection that falls back to a looked-up caption when the
/// message is null.
/// </summary>
internal sealed class ReportLabels : GenerationException
{
    private static readonly string Caption = ResourceStrings.LookupString(-337272383);

    public ReportLabels(string message)
        : base(message ?? Caption, ErrorCode2.PasswordProtection)
    {
    }
}
