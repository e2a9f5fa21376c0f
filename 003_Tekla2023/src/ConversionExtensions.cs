/*
 * Fills an aow's two lists either by parsing a source string through btk.rxq or from lists the
 * caller built, and turns an nf settings object into ScalingOptions or a bmu filter. Both
 * AssignResults overloads clear the old lists before replacing them and then reverse the second
 * list.
 */
using System.Collections.Generic;

internal static class ConversionExtensions
{
    public static void AssignResults(this aow target, string source, Dictionary<string, string[]> lookup)
    {
        target.lcs?.Clear();
        target.lct?.Clear();
        // btk.rxq returns the first list and writes the second straight into lct through its out
        // parameter.
        target.lcs = btk.rxq(source, out target.lct, lookup, false);
        target.lct.Reverse();
    }

    public static void AssignResults(this aow target, List<Shape> shapes, List<BoundsCalculator.bkk> bounds)
    {
        target.lcs?.Clear();
        target.lct?.Clear();
        target.lcs = shapes;
        target.lct = bounds;
        // The bounds list passed in is reversed in place, so the caller's list changes order as
        // well.
        target.lct.Reverse();
    }

    internal static ScalingOptions ToLayoutOptions(this nf settings)
    {
        ScalingOptions options = new ScalingOptions();
        options.SetActiveProfile(settings.feq());
        options.SetEnabled(settings.fcx);
        options.SetScaleFactor(1.16);
        options.SetProperties(settings.fds());
        return options;
    }

    internal static bmu ToSearchFilter(this nf settings)
    {
        bmu filter = new bmu();
        filter.qly = settings.fdm();
        filter.qlz = settings.fdo();
        filter.qma = settings.fdq();
        return filter;
    }
}
