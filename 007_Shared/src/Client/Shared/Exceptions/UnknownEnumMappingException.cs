/*
 * Out-of-range argument error for an enum value that has no mapping; its message names that value.
 */
using System;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    public class UnknownEnumMappingException : ArgumentOutOfRangeException
    {
        public UnknownEnumMappingException(Enum unknownEnum) : base(nameof(unknownEnum), unknownEnum, $"Tried to map unknown enum {unknownEnum}")
        {
        }
    }
}
