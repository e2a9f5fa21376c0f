/// <summary>
/// The legacy project change of the comment page (CommentServiceCommands.BoxCommentChangeProject, kept for old
/// pages): no longer supported, as in the first commit's copy of the same commands.
/// </summary>
internal static class LegacyCommentUtilities
{
    internal static void SelectProject()
    {
        throw new System.NotSupportedException();
    }
}
