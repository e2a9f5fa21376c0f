internal sealed class ReportLabels : GenerationException
{
    private static readonly string Caption = ResourceStrings.LookupString(-337272383);
}
