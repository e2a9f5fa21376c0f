/*
 * Describes one property for the RPC layer: its definition ID, type and name, a string value, an
 * optional date value, and dropdown choices.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class PririLorProperty
	{
		public EntityID PropertyDefinitionMasterID { get; set; }
		public PropertyTypeEnum PropertyType { get; set; }
		public string DummyString { get; set; }
		public DateTime? DummyDateTime { get; set; }
		public List<string> DropdownValues { get; set; }
		public string PropertyName { get; set; }
	}

}
