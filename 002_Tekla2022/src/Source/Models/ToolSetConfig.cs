/*
 * Pairs a vector with an optional argument, printed as "vector := argument", and holds predicates
 * for file documents within a validator. The predicates live in a serializable nested class that
 * has one shared instance and two static delegate caches, both starting as null.
 */
using System;

struct FormattedValue
{
    public Vec3 vector;
    public object argument;

    public FormattedValue(Vec3 vector, object argument = null)
    {
        this.vector = vector;
        this.argument = argument;
    }

    public override string ToString() => string.Format("{0} := {1}", this.vector, this.argument);
}

sealed class SelectableItemList : EntityValidator2<FileDocument>
{
    [Serializable]
    sealed class ItemPredicates
    {
        public static Func<FileDocument, bool> FilterCache = null;
        public static Func<FileDocument, string> FormatCache = null;
        public static readonly ItemPredicates Instance = new ItemPredicates();

        /// <summary>
        /// True only for a document that has no owner and is at revision zero.
        /// </summary>
        internal bool IsUnassigned(FileDocument document) =>
            document.Owner == null && document.Revision == 0;

        internal string Describe(FileDocument document) =>
            StringPool.GetString(744367263) + document.Title + StringPool.GetString(744367240);
    }
}
