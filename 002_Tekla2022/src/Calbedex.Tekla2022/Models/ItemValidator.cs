/*
 * Validator for upload sessions with three private checks: the dirty flag, whether a model is
 * present, and whether the new sheets fit the layout rule's limit. The limit check logs the reason
 * whenever it fails.
 */
using System.Linq;

internal sealed class ItemValidator : EntityValidator2<UploadSession>
{
    bool IsDirty(UploadSession session)
    {
        return session.GetIsDirty();
    }

    bool HasModel(UploadSession session)
    {
        return session.GetHasModel();
    }

    bool IsWithinLimit(UploadSession session)
    {
        // A missing layout rule is logged as fatal and fails the check rather than throwing.
        if (session.GetLayoutRule() == null)
        {
            Logger.LogFatal(StringPool.GetString(744378837), null);
            return false;
        }

        // A limit of zero or less skips counting, which means no limit.
        if (session.GetLayoutRule().GetLimit() > 0)
        {
            // Counts only sheets whose native guid is not already among the scene's existing
            // files.
            int newCount = session.Scene.Sheets.Count(x => !session.Scene.GetExistingFiles().ContainsKey(x.GetNativeGuid()));
            int usedCount = session.GetLayoutRule().GetUsedCount();
            // With limit 10 and 8 used, 3 new sheets give 11 and fail, while 2 new sheets give
            // exactly 10 and pass.
            if (usedCount + newCount > session.GetLayoutRule().GetLimit())
            {
                Logger.LogError(string.Format(StringPool.GetString(744381993), newCount, usedCount, session.GetLayoutRule().GetLimit()), null);
                return false;
            }
        }

        return true;
    }
}
