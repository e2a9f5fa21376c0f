/*
 * Combines two IBoxItemMarker results into the first one. If either side is null the other is
 * returned unchanged. Otherwise three pairs of collections go to atz.mde: thj, the views from ptq,
 * and thk. Target's collection always comes first and source's second, with a function that reads
 * a value from each element. Target itself is what gets returned.
 */
using System.Collections.Generic;

internal static class ResultMerger
{
    public static IBoxItemMarker MergeResults(IBoxItemMarker target, IBoxItemMarker source)
    {
        // When both arguments are null, source is returned, so the result is null.
        if (target == null)
        {
            return source;
        }

        if (source == null)
        {
            return target;
        }

        // All three atz.mde calls keep the same argument order: target's collection, then
        // source's, then the element selector.
        atz.mde(target.thj, 
            source.thj, 
            static (fw item) => item.szb);

        {
            System.Collections.Generic.List<IProjectView> targetViews = target.ptq();
            System.Collections.Generic.List<IProjectView> sourceViews = source.ptq();
            System.Func<IProjectView, LongId> viewIdSelector = static (IProjectView view) => view.GetIdentifier();
            atz.mde(targetViews, 
                sourceViews, 
                viewIdSelector);
        }

        atz.mde(target.thk, 
            source.thk, 
            static (BoxItem boxItem) => boxItem.__nf6476f921dbaba7b69b7d0c0());
        return target;
    }
}
