/*
 * One dropdown option with a key, display value, details and ID. BoxProperty builds its key-value
 * pairs from Key and DisplayValue.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class BoxPropertyDropdownEntry
    {
        public string Key { get; set; }
        public string DisplayValue { get; set; }
        public string Details { get; set; }
        public string Id { get; set; }
    }
}
