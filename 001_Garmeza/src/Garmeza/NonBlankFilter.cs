internal sealed class NonBlankFilter : EntityValidator2<string>
{
   private bool HasNoControlChar(string value)
   {
      return !FileNameHelper.ContainsControlChar(value);
   }
}
