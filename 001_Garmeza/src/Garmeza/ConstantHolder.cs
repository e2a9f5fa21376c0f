internal sealed class ConstantHolder : GenerationException
{
   private static readonly string DefaultMessage = ResourceStrings.LookupString(-337270938);
}
