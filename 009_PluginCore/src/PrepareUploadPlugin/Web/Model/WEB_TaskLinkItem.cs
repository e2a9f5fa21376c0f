/*
 * Holds one task or comment link item for the web side: comment ID, title, type, linked flag,
 * description, status and type usage. All properties read and write their backing fields directly
 * and do no validation. On a new instance CommentID is 0, Linked is false and the strings are
 * null.
 */
using System;

namespace PluginCore.RPC
{
	public class WEB_TaskLinkItem
	{
		private int _commentId;

		private string _title;

		private string _type;

		private bool _linked;

		private string _description;

		private string _status;

		private CommentTypeUsageEnum _typeUsage;

		public int CommentID
		{
			get
			{
				return _commentId;
			}
			set
			{
				_commentId = value;
			}
		}

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		public bool Linked
		{
			get
			{
				return _linked;
			}
			set
			{
				_linked = value;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public string Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

		public CommentTypeUsageEnum TypeUsage
		{
			get
			{
				return _typeUsage;
			}
			set
			{
				_typeUsage = value;
			}
		}
	}
}
