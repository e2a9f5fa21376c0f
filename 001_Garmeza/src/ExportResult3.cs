sealed class ExportResult3 : ge
{

    [System.Runtime.CompilerServices.SpecialName]
    public override string __nb387fa33e5bae972b0afeefa()
    {
        return ResourceStrings.LookupString(-337338332);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337338352);
    }
}
