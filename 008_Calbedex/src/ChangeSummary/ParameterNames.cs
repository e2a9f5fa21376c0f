using System.Text;

namespace ChangeSummary
{
    /// <summary>The shown names of the drawing properties that the discipline columns can be read from.</summary>
    internal static class ParameterNames
    {
        /// <summary>The property name with its words apart ("UpToDateStatus" shows as "Up To Date Status", "Title1" as "Title 1").</summary>
        public static string GetDisplayName(string propertyName)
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
