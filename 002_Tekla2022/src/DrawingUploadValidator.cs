/*
 * Validates a FileDocument with FluentValidation, switching rule groups on through three
 * conditions registered in the constructor. The nested Rules singleton supplies the predicate and
 * message methods. Its static delegate fields cache each method group the first time it is needed,
 * so later validator instances reuse the same delegate. Messages are built from pooled strings
 * joined with the document's Title and other properties. The private helpers split a combined
 * string at pooled markers and test whether a string parses as XML.
 */
using System;
using FluentValidation;
using System.Xml.Linq;
using System.Xml;

internal sealed partial class DrawingUploadValidator : EntityValidator2<FileDocument>
{
    public DrawingUploadValidator()
    {
        // Stop at class level ends validation once a rule fails, so later rules are not run.
        base.ClassLevelCascadeMode = CascadeMode.Stop;
        // Each condition reads its cached delegate, or creates and stores it on first use;
        // AddEnabledRules applies only when GetEnabled() is true.
        When(Rules.RdaValidRule ?? (Rules.RdaValidRule = Rules.Instance.IsRdaValid), AddEnabledRules);
        // IsThqMissing tests Owner == null and HasSecondaryValue tests Owner != null, so exactly
        // one of these two groups applies to any document.
        When(Rules.IsThqMissingRule ?? (Rules.IsThqMissingRule = Rules.Instance.IsThqMissing), AddMissingOwnerRules);
        When(Rules.HasSecondaryValueRule ?? (Rules.HasSecondaryValueRule = Rules.Instance.HasSecondaryValue), AddOwnerRules);
    }

    /// <summary>
    /// Returns the text before the first pooled marker: the whole string when the marker is absent,
    /// and empty when the marker starts the string. combinedValue must not be null, since IndexOf
    /// is called on it directly.
    /// </summary>
    private static string GetLeadingText(string combinedValue)
    {
        int index = combinedValue.IndexOf(StringPool.GetString(744366176), StringComparison.Ordinal);
        if (index == 0)
        {
            return string.Empty;
        }
        if (index == -1)
        {
            return combinedValue;
        }
        return combinedValue.Substring(0, index);
    }

    /// <summary>
    /// Returns the text from the first pooled marker to the end, marker included. When that marker
    /// is absent a second pooled marker is tried, and empty is returned if neither occurs.
    /// </summary>
    private static string GetTrailingText(string combinedValue)
    {
        int index = combinedValue.IndexOf(StringPool.GetString(744366176), StringComparison.Ordinal);
        if (index < 0)
        {
            index = combinedValue.IndexOf(StringPool.GetString(744366221), StringComparison.Ordinal);
        }
        return index < 0 ? string.Empty : combinedValue.Substring(index);
    }

    /// <summary>
    /// Only XmlException becomes false; any other exception from XDocument.Parse reaches the
    /// caller.
    /// </summary>
    private static bool IsWellFormedXml(string sValue)
    {
        bool result;
        try
        {
            XDocument.Parse(sValue);
            result = true;
        }
        catch (XmlException)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Singleton holding the predicates and message builders; each static field caches one delegate
    /// over a method of Instance, filled by the null-coalescing assignment seen in the constructor.
    /// </summary>
    [Serializable]
    private sealed class Rules
    {
        public static Func<FileDocument, bool> RdaValidRule;
        public static Func<FileDocument, string> DefaultMessageRule;
        public static Func<byte[], bool> HasMinimumLengthRule;
        public static Func<FileDocument, string> NameMessageRule;
        public static Func<FileDocument, string> NameLengthMessageRule;
        public static Func<FileDocument, bool> HasKeyValueRule;
        public static Func<FileDocument, string> NameSuffixMessageRule;
        public static Func<FileDocument, bool> IsThqMissingRule;
        public static Func<FileDocument, bool> HasNonEmptyLabelRule;
        public static Func<FileDocument, string> NameCodeMessageRule;
        public static Func<FileDocument, bool> IsMissingSecondaryRule;
        public static Func<FileDocument, string> SecondValueMessageRule;
        public static Func<FileDocument, string> ThirdValueMessageRule;
        public static Func<FileDocument, string> FourthValueMessageRule;
        public static Func<FileDocument, bool> HasSecondaryValueRule;
        public static Func<FileDocument, string> PrefixedMessageRule;
        public static Func<FileDocument, string> CodeMessageRule;
        public static Func<FileDocument, string> FieldMessageRule;
        public static Func<FileDocument, string> ListMessageRule;
        public static Func<FileDocument, string> ItemMessageRule;
        public static Func<FileDocument, string> ValueMessageRule;
        public static Func<FileDocument, bool> HasMhlValueRule;
        public static Func<FileDocument, string> ThicknessMessageRule;
        public static Func<FileDocument, string> WidthMessageRule;
        public static Func<FileDocument, string> HeightMessageRule;
        public static readonly Rules Instance = new Rules();
        internal bool IsRdaValid(FileDocument x)
        {
            return x.GetEnabled();
        }
        internal string DefaultMessage(FileDocument x)
        {
            return StringPool.GetString(744367272);
        }
        /// <summary>
        /// Requires strictly more than 8 bytes: an 8-byte array fails and a 9-byte one passes,
        /// while a null array throws.
        /// </summary>
        internal bool HasMinimumLength(byte[] x)
        {
            return x.Length > 8;
        }
        /// <summary>
        /// NameMessage and NameSuffixMessage share the pooled prefix and differ only in the suffix
        /// after Title.
        /// </summary>
        internal string NameMessage(FileDocument y)
        {
            return StringPool.GetString(744367299) + y.Title + StringPool.GetString(744367347);
        }
        internal string NameLengthMessage(FileDocument y)
        {
            // Fills the pooled template with Title and the length of Data, so Data must be
            // non-null for the message to be built.
            return string.Format(StringPool.GetString(744367416), y.Title, y.Data.Length);
        }
        internal bool HasKeyValue(FileDocument x)
        {
            // Passes whenever MimeType is set, even to an empty string.
            return x.MimeType != null;
        }
        internal string NameSuffixMessage(FileDocument y)
        {
            return StringPool.GetString(744367299) + y.Title + StringPool.GetString(744367474);
        }
        /// <summary>
        /// IsThqMissing and IsMissingSecondary both test Owner == null, so either selects the same
        /// documents.
        /// </summary>
        internal bool IsThqMissing(FileDocument x)
        {
            return x.Owner == null;
        }
        internal bool HasNonEmptyLabel(FileDocument x)
        {
            // Unlike HasKeyValue, this fails on an empty FileName as well as on null.
            return !string.IsNullOrEmpty(x.FileName);
        }
        internal string NameCodeMessage(FileDocument y)
        {
            return StringPool.GetString(744367500) + y.Title + StringPool.GetString(744367547);
        }
        internal bool IsMissingSecondary(FileDocument x)
        {
            return x.Owner == null;
        }
        /// <summary>
        /// These three builders fill pooled templates with Title plus Version, Revision or Priority
        /// respectively.
        /// </summary>
        internal string SecondValueMessage(FileDocument y)
        {
            return string.Format(StringPool.GetString(744367599), y.Title, y.Version);
        }
        internal string ThirdValueMessage(FileDocument y)
        {
            return string.Format(StringPool.GetString(744366632), y.Title, y.Revision);
        }
        internal string FourthValueMessage(FileDocument y)
        {
            return string.Format(StringPool.GetString(744366751), y.Title, y.Priority);
        }
        internal bool HasSecondaryValue(FileDocument x)
        {
            return x.Owner != null;
        }
        /// <summary>
        /// The builders from here down join a shared pooled prefix, the Title and a suffix that
        /// differs per message; ThicknessMessage alone uses another prefix.
        /// </summary>
        internal string PrefixedMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744366827);
        }
        internal string CodeMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744366859);
        }
        internal string FieldMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744366912);
        }
        internal string ListMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744366953);
        }
        internal string ItemMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744367039);
        }
        internal string ValueMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744367061);
        }
        /// <summary>
        /// True when Owner.mhl() returns non-null; Owner itself is read without a null test of its
        /// own.
        /// </summary>
        internal bool HasMhlValue(FileDocument x)
        {
            return x.Owner.mhl() != null;
        }
        internal string ThicknessMessage(FileDocument y)
        {
            return StringPool.GetString(744367081) + y.Title + StringPool.GetString(744366098);
        }
        internal string WidthMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744366119);
        }
        internal string HeightMessage(FileDocument y)
        {
            return StringPool.GetString(744366790) + y.Title + StringPool.GetString(744366151);
        }
    }
}
