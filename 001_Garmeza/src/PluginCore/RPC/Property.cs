/*
 * Groups a PropertyValue, a ViewPropertyDefinition and a selected EnumerationItem as three
 * independent references that each start null; nothing links them, so the caller keeps them
 * consistent.
 */
namespace PluginCore.RPC
{
	public class Property
	{
		private PropertyValue value;

		private ViewPropertyDefinition definition;

		private EnumerationItem selectedEnumerationItem;

		public PropertyValue Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		public ViewPropertyDefinition Definition
		{
			get
			{
				return this.definition;
			}
			set
			{
				this.definition = value;
			}
		}

		public EnumerationItem SelectedEnumerationItem
		{
			get
			{
				return this.selectedEnumerationItem;
			}
			set
			{
				this.selectedEnumerationItem = value;
			}
		}

		public Property()
		{
		}
	}
}
