using System.Linq;

namespace ChangeSummary
{
    /// <summary>Checks of the change-summary upload against what the CAD service allows on the building.</summary>
    internal static class ModelUploader
    {
        /// <summary>
        /// The upload that the plug-in's start is running, when it runs one: the wizard's first page picks the Box account
        /// of the chosen site on it and reads the address of that account's Box service from it. Null when no upload runs.
        /// </summary>
        public static IAccountSession Instance;

        /// <summary>The Box account part of a running upload.</summary>
        public interface IAccountSession
        {
            void SelectAccount(int accountId);

            string GetProjectName();
        }

        /// <summary>
        /// Whether the drawings that the package adds exceed the drawings that the site still allows; the message says so.
        /// </summary>
        public static bool HasErrors(DrawingPackage options, UploadClient.SiteRestrictions restrictions, out string message)
        {
            message = null;
            int added = options.Entries.Count(entry => entry.State == DrawingPackage.DrawingEntry.EntryState.New);
            if (restrictions.MaxDrawings > 0 && restrictions.UsedDrawings + added > restrictions.MaxDrawings)
            {
                message = string.Format("The site allows {0} drawings and holds {1}: {2} more cannot be uploaded.", restrictions.MaxDrawings, restrictions.UsedDrawings, added);
                return true;
            }
            return false;
        }
    }
}
