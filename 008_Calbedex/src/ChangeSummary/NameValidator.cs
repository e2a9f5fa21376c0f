using System.IO;

namespace ChangeSummary
{
    /// <summary>Names that can't go on Calbedex as a file name.</summary>
    internal static class NameValidator
    {
        /// <summary>Whether the drawing's name holds characters that a file name may not hold, which blocks its upload.</summary>
        public static bool IsLocked(string name)
        {
            return name != null && name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0;
        }
    }
}
