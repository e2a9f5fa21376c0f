/*
 * Wraps element data as a basepoint model whose identity is its Id string alone. Two instances
 * with the same Id compare equal and hash alike under Equals, == and GetHashCode, whatever their
 * other properties.
 */
using System;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal sealed class PluginWeb_Basepoint : IEquatable<PluginWeb_Basepoint>
    {
        /// <summary>
        /// Accepts a null nativeData, which leaves DisplayName, Id and Details null and
        /// IsProjectBasepoint false.
        /// </summary>
        public PluginWeb_Basepoint(IElementInfo nativeData)
        {
            DisplayName = nativeData?.Name;
            Id = nativeData?.Guid;
            IsProjectBasepoint = nativeData?.IsLocked ?? false;
            // Details is filled only for a locked element and stays null otherwise.
            Details = IsProjectBasepoint ? MessageCatalog.Default.ToDotFormat() : null;
        }

        #region --- Public Variables / Props ---

        public string DisplayName { get; set; }
        public string Id { get; set; }
        public bool IsProjectBasepoint { get; set; }
        public string Details { get; set; }
        #endregion
        #region --- Public Methods ---

        public override bool Equals(object obj)
        {
            return Equals(obj as PluginWeb_Basepoint);
        }

        public bool Equals(PluginWeb_Basepoint other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The match is ordinal and case-sensitive, so two instances whose Id is null are
            // equal.
            return string.Equals(Id, other.Id, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // A null Id hashes to 0, which keeps the hash consistent with null Ids being equal. Id
            // is settable, so changing it also changes the hash.
            return Id is null ? 0 : Id.GetHashCode();
        }

        public static bool operator ==(PluginWeb_Basepoint left, PluginWeb_Basepoint right)
        {
            // This check also covers both sides being null, which yields true.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left is null || right is null)
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(PluginWeb_Basepoint left, PluginWeb_Basepoint right)
        {
            return !(left == right);
        }
        #endregion
    }
}
