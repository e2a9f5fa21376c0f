using System;
using Calbedex.Plugins.Core.Client.Shared.Extensions;

namespace Calbedex.Plugins.Core.Client.Shared.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayNameAttribute : Attribute
    {
        /// <summary>
        /// Used to display human-friendly names for enums, or to act as a user-defined string value.
        /// </summary>
        /// <example>[DisplayName("NameOfYourDesire")] PropertyX = 1,</example>
        public string DisplayName { get; set; }

        public DisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }
    }
}
