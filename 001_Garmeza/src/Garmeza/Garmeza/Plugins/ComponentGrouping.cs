/*
 * Builds one ElementGroup per document record by pairing the record's guid with the export
 * packages that reference it. Every combined item first gets a new SnapshotInfo. Packages whose
 * ProjectIdentifier equals the guid feed FindProvider, and packages that match only through
 * Signature become ExportSessions in BuildSessions.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

internal static class ComponentGrouping
{
    public static List<ElementGroup> BuildGroups(PluginDocument document, List<ExportPackage> packages)
    {
        List<ElementGroup> groups = new List<ElementGroup>();
        foreach (ComponentInfo file in document.GetCombinedItems())
        {
            file.SetSnapshot(new SnapshotInfo(document, file));
        }
        foreach (DefaultRule record in document.Records)
        {
            string guid = record.Guid;
            // A package matches when its ProjectIdentifier or its Signature equals the record
            // guid. For example, guid A keeps P1 (ProjectIdentifier A) and also P2
            // (ProjectIdentifier B, Signature A).
            List<ExportPackage> matching = packages
                .Where(p => p.ProjectIdentifier == guid || p.Signature == guid)
                .ToList();
            SettingsProvider provider = FindProvider(document.FileSet.Items, matching, guid, record.GetExportName());
            List<ExportSession> sessions = BuildSessions(document.DisciplineSet.Entries, matching, guid, record.GetExportName());
            groups.Add(new ElementGroup(guid, provider, sessions));
        }
        return groups;
    }

    private static List<ExportSession> BuildSessions(List<WebFileRecord> files, List<ExportPackage> packages, string parentGuid, string id)
    {
        List<ExportSession> sessions = new List<ExportSession>();
        // Leaves out the record's own package, so P2 above becomes a session tied to the web file
        // whose native guid is B.
        foreach (ExportPackage package in packages.Where(p => p.ProjectIdentifier != parentGuid).ToList())
        {
            WebFileRecord file = files.FirstOrDefault(f => f.GetNativeGuid() == package.ProjectIdentifier);
            // A referenced project with no matching web file aborts the whole build with a
            // DataException.
            if (file == null)
            {
                throw new DataException(ResourceStrings.LookupString(-337336498));
            }
            sessions.Add(new ExportSession(file, package, parentGuid, id));
        }
        return sessions;
    }

    private static SettingsProvider FindProvider(List<IfcUploadFile> files, List<ExportPackage> packages, string key, string id)
    {
        IfcUploadFile file = files.FirstOrDefault(f => f.GetNativeGuid() == key);
        ExportPackage package = packages.FirstOrDefault(p => p.ProjectIdentifier == key);
        // The upload file and the package must both exist, or the group gets a null provider.
        if (file != null && package != null)
        {
            return new SettingsProvider(file, package, id);
        }
        return null;
    }
}
