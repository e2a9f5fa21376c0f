internal sealed class Defaults : GenerationException
{
    private static readonly string DefaultMessage = ResourceStrings.LookupString(-337272729);
}
