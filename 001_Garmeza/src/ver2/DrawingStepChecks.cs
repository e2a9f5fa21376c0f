using System.IO;
using System.Linq;
using System.Text;

namespace a
{
    // The helpers that the drawing step of the App.Wizard export wizard (ver2/DrawingStep.cs) calls and that the
    // code base holds nowhere else in the build.

    /// <summary>Names of drawings that can't be uploaded.</summary>
    internal static class NameValidator
    {
        /// <summary>Whether the drawing's name holds characters that a file name may not hold, which blocks its upload.</summary>
        internal static bool HasInvalidCharacters(string name)
        {
            return name != null && name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0;
        }
    }

    /// <summary>Checks of a drawing upload against what the CAD service allows on the building.</summary>
    internal static class UploadChecks
    {
        /// <summary>
        /// Whether the drawings that the export adds exceed the drawings that the site still allows; the message says so.
        /// </summary>
        internal static bool ExceedsDrawingLimit(App.Wizard.DrawingExport options, ChangeSummary.UploadClient.SiteRestrictions restrictions, out string message)
        {
            message = null;
            int added = options.Entries.Count(entry => entry.Change == App.Wizard.DrawingExport.DrawingEntry.ChangeKind.New);
            if (restrictions.MaxDrawings > 0 && restrictions.UsedDrawings + added > restrictions.MaxDrawings)
            {
                message = string.Format("The site allows {0} drawings and holds {1}: {2} more cannot be uploaded.", restrictions.MaxDrawings, restrictions.UsedDrawings, added);
                return true;
            }
            return false;
        }
    }

    /// <summary>The shown names of the drawing properties that the discipline columns can be read from.</summary>
    internal static class UserPropertyNames
    {
        /// <summary>The property name with its words apart ("UpToDateStatus" shows as "Up To Date Status", "Title1" as "Title 1").</summary>
        internal static string ToDisplayName(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return propertyName;
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < propertyName.Length; i++)
            {
                char c = propertyName[i];
                if (i > 0 && (char.IsUpper(c) || (char.IsDigit(c) && !char.IsDigit(propertyName[i - 1]))))
                {
                    text.Append(' ');
                }
                text.Append(c);
            }
            return text.ToString();
        }
    }
}
