using System;

internal sealed class LabelRuleSet : EntityValidator2<CommentSession>
{
    [Serializable]
    private sealed class LabelSelectors
    {
        public static Func<CommentSession, string> CaptionSelector;
        public static Func<CommentSession, string> TitleSelector;
        public static readonly LabelSelectors Instance = new LabelSelectors();

        internal string FormatLabel(CommentSession session)
        {
            return ResourceStrings.LookupString(-337335563) + session.Key + ResourceStrings.LookupString(-337364304);
        }

        internal string EmptyLabel(CommentSession session)
        {
            return ResourceStrings.LookupString(-337335598);
        }
    }
}
