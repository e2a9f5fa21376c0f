/// <summary>
/// Generation exception tagged with ErrorCode2.AesDescription; a null message falls back to a
/// resource default.
/// </summary>
internal sealed class ConstantHolder : GenerationException
{
   private static readonly string DefaultMessage = ResourceStrings.LookupString(-337270938);

   public ConstantHolder(string message)
      : base(message ?? DefaultMessage, ErrorCode2.AesDescription)
   {
   }
}
