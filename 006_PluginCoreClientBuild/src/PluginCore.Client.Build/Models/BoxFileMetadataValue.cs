/*
 * Carries one metadata value for a file, which can be a string, date or list value, under a
 * numeric metadata id, and implements both IBoxPropertyValue and IBoxPropertyId.
 */
using System;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxFileMetadataValue : IBoxPropertyValue, IBoxPropertyId
    {
        public long MetadataId { get; set; }
        public string StringValue { get; set; }
        public DateTime? DateValue { get; set; }
        public KeyValueStringString ListValue { get; set; }

        public RPC_ID GetPropertyId() => (RPC_ID)MetadataId;
        public string GetStringValue() => StringValue;
        public DateTime? GetDateValue() => DateValue;
        public KeyValueStringString GetListValue() => ListValue;

        /// <summary>
        /// Builds an instance from any IBoxPropertyValue, copying its three values and converting
        /// its RPC_ID to long. GetPropertyId casts the long back, so the id passes through
        /// MetadataId in both directions.
        /// </summary>
        public static BoxFileMetadataValue From(IBoxPropertyValue boxPropertyValue)
        {
            return new BoxFileMetadataValue
            {
                MetadataId = ((long)(boxPropertyValue.GetPropertyId())),
                StringValue = boxPropertyValue.GetStringValue(),
                DateValue = boxPropertyValue.GetDateValue(),
                ListValue = boxPropertyValue.GetListValue()
            };
        }
    }
}
