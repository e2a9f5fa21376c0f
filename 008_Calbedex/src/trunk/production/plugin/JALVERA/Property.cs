/*
 * Groups a property's value with its view definition and the enumeration item chosen for it; each
 * of the three references is set on its own, and nothing here keeps them in step.
 */
using PluginCore.RPC;
namespace PluginCore.JALVERA
{
    public class Property
    {
        #region Private Variables
        private PropertyValue mValue;
        private ViewPropertyDefinition mDefinition;
        private EnumerationItem mSelectedEnumerationItem;
        #endregion
        #region Public Properties
        public PropertyValue Value { get => mValue; set => mValue = value; }
        public ViewPropertyDefinition Definition { get => mDefinition; set => mDefinition = value; }
        public EnumerationItem SelectedEnumerationItem { get => mSelectedEnumerationItem; set => mSelectedEnumerationItem = value; }
        #endregion
    }

}
