/*
 * Copies an IBoundedValue's name, id and enabled flag for the web layer, adding the project origin
 * coordinate system text from CommandFactory.Current only when enabled. Equality, hashing and the
 * == and != operators compare Id alone, with ordinal comparison.
 */
using System;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal sealed class PluginWeb_Basepoint : IEquatable<PluginWeb_Basepoint>
	{
		public PluginWeb_Basepoint(IBoundedValue nativeData)
		{
			DisplayName = nativeData?.Name;
			Id = nativeData?.Guid;
			// A null nativeData leaves DisplayName and Id null and the flag false, so Details also
			// stays null.
			IsProjectBasepoint = nativeData?.IsEnabled() ?? false;
			Details = IsProjectBasepoint
				? CommandFactory.Current.GetProjectOriginCoordinateSystem()
				: null;
		}

		public string DisplayName { get; set; }

		public string Id { get; set; }

		public bool IsProjectBasepoint { get; set; }

		public string Details { get; set; }

		public override bool Equals(object obj)
		{
			return Equals(obj as PluginWeb_Basepoint);
		}

		public bool Equals(PluginWeb_Basepoint other)
		{
			if ((object)other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// Two instances whose Ids are both null compare equal, which agrees with GetHashCode
			// returning 0 for a null Id.
			return string.Equals(Id, other.Id, StringComparison.Ordinal);
		}

		public override int GetHashCode()
		{
			return Id?.GetHashCode() ?? 0;
		}

		public static bool operator ==(PluginWeb_Basepoint left, PluginWeb_Basepoint right)
		{
			if (ReferenceEquals(left, right))
			{
				return true;
			}
			if ((object)left == null || (object)right == null)
			{
				return false;
			}
			return left.Equals(right);
		}

		public static bool operator !=(PluginWeb_Basepoint left, PluginWeb_Basepoint right)
		{
			return !(left == right);
		}
	}
}
