/*
 * Holds one task-link row: a comment ID, title, type, description, status, a type-usage enum value
 * and a Linked flag. Each property reads and writes its own private field with no checks.
 */
using System;

namespace PluginCore.RPC
{
    public class WEB_TaskLinkItem
    {
        /// <summary>
        /// CommentID reads and writes this field.
        /// </summary>
        private int cid;
        private string title;
        private string type;
        /// <summary>
        /// Starts false, so a new item is unlinked until Linked is set.
        /// </summary>
        private bool linked;
        private string description;
        private string status;
        /// <summary>
        /// Until TypeUsage is set, this holds the enum's zero value.
        /// </summary>
        private CommentTypeUsageEnum typeUsage;

        public int CommentID
        {
            get { return cid; }
            set { cid = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        public bool Linked
        {
            get { return linked; }
            set { linked = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public CommentTypeUsageEnum TypeUsage
        {
            get { return typeUsage; }
            set { typeUsage = value; }
        }
    }
}
