/*
 * Extension helpers. The two SetItems overloads replace the fbs and fbt lists on a pa target,
 * either loaded through ShapeClipper or taken as given, and then reverse fbt in place. ToRequest
 * and ToInfo copy ViewConfiguration values into a new ajn or a new ReportSettings.
 */
using System.Collections.Generic;

internal static class MappingExtensions
{
    public static void SetItems(this pa target, string path, Dictionary<string, string[]> filters) {
	// The old lists are cleared before they are replaced, so any other holder of those lists sees
	// them empty. The null checks allow the first call, when no lists are set yet.
	target.fbs?.Clear();
	target.fbt?.Clear();
	target.fbs = ShapeClipper.LoadShapes(path, out target.fbt, filters, false);
	target.fbt.Reverse();
}
    public static void SetItems(this pa target, List<XmlElementBase2> elements, List<FileCatalog.CatalogEntry> entries) {
	target.fbs?.Clear();
	target.fbt?.Clear();
	target.fbs = elements;
	// The caller's entries list is stored, not copied, so the Reverse below also reorders the
	// caller's list.
	target.fbt = entries;
	target.fbt.Reverse();
}
    internal static ajn ToRequest(this ViewConfiguration en) {
		ajn csharpsucks = new ajn();
	csharpsucks.jsy(en.GetPosition());
	csharpsucks.jsw(en.IsPositionDirty);
	csharpsucks.jta(1.16);
	csharpsucks.jte(en.GetOptions());
    return csharpsucks;
}
internal static ReportSettings ToInfo(this ViewConfiguration en) {
    ReportSettings csharpsucks = new ReportSettings();
	csharpsucks.Subtitle = en.GetLabel();
	csharpsucks.Footer = en.GetTag();
	csharpsucks.IsEnabled = en.GetVisible();
    return csharpsucks;
}
}
