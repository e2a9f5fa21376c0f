/// <summary>
/// Helpers of the discipline and custom property columns. The option lists that the web page offers number their
/// entries downwards from GetStartIndex(), below the ids of the plug-in's fixed properties (-985 .. -997).
/// Partial: the helpers of other parts (file names, titles by guid) can join it in their own files.
/// </summary>
internal static partial class DisciplineHelper
{
    private const int StartIndex = -1000;

    public static int GetStartIndex()
    {
        return StartIndex;
    }
}
