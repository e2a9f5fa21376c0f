/*
 * Builds three text labels from a CommentSession by wrapping its Key between a prefix and a suffix
 * looked up in ResourceStrings. Each builder uses its own prefix, and all three share the same
 * suffix. The nested Labels class also exposes three static string delegates and a single shared
 * Instance.
 */
using System;

internal sealed class TalLabelProvider : EntityValidator2<CommentSession>
{
    [System.Serializable]
    private sealed class Labels
    {
        public static System.Func<CommentSession, string> TalTextFirst;
        public static System.Func<CommentSession, string> TalTextSecond;
        public static System.Func<CommentSession, string> TalTextThird;
        public static readonly Labels Instance = new Labels();

        internal string BuildFirstLabel(CommentSession session)
        {
            var prefix = ResourceStrings.LookupString(-337336893);
            // Only the prefix differs between the three builders. If Key is null, string
            // concatenation treats it as empty rather than throwing.
            return prefix + session.Key + ResourceStrings.LookupString(-337337329);
        }

        internal string BuildSecondLabel(CommentSession session)
        {
            var prefix = ResourceStrings.LookupString(-337337221);
            return prefix + session.Key + ResourceStrings.LookupString(-337337329);
        }

        internal string BuildThirdLabel(CommentSession session)
        {
            var prefix = ResourceStrings.LookupString(-337337153);
            return prefix + session.Key + ResourceStrings.LookupString(-337337329);
        }
    }
}
