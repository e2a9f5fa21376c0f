/// <summary>
/// Converts a ValidationReport into a CommentThread holding its overall error and per-file results;
/// a null report yields null.
/// </summary>
internal static class ValidationExtensions2
{
    internal static CommentThread ToValidationResult(this ValidationReport source)
    {
        if (source == null) return null;

        var result = new CommentThread();
        result.SetText(source.OverallError);
        result.SetComments(source.FileValidationResults?.ConvertAll(s => s.ToResult()));
        return result;
    }
}
