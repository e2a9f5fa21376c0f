/*
 * A LinkedFile subtype that reports a fixed element name and kind, both read from the string pool.
 */
namespace Tekla2022.Adapters.UiShell
{
    internal sealed class DefaultBinding : LinkedFile
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public override string GetElementName()
        {
            return StringPool.GetString(744384571);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public override string GetKind()
        {
            // Uses the same pool key as GetElementName, so the kind and the name always match.
            return StringPool.GetString(744384571);
        }
    }
}
