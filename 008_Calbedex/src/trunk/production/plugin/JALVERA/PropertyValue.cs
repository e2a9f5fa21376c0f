/*
 * Holds one property's value in several parallel forms: stored text, display text, a date, a
 * date-time and a list of selections, alongside master and instance identifiers. Each slot is set
 * on its own; nothing here derives one form from another or checks that they agree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PluginCore.RPC;

namespace PluginCore.JALVERA
{
    public class PropertyValue
    {
        #region Private Variables
        private int mMasterID;
        private string mName;
        private string mStoredValue;
        private string mDisplayValue;
        private SimpleDate mDateValue;
        private SimpleDateTime mDateTimeValue;
        /// <summary>
        /// This list starts null and is not created here, so a caller must assign a list before
        /// adding selections.
        /// </summary>
        private List<string> mListSelectionValues;
        private string mInstanceID;

        #endregion

        #region Public Properties

        public int MasterID { get => mMasterID; set => mMasterID = value; }
        public string Name { get => mName; set => mName = value; }
        public string StoredValue { get => mStoredValue; set => mStoredValue = value; }
        public string DisplayValue { get => mDisplayValue; set => mDisplayValue = value; }

        [DataMember(IsRequired = false)]
        public SimpleDate DateValue { get => mDateValue; set => mDateValue = value; }

        [DataMember(IsRequired = false)]
        public SimpleDateTime DateTimeValue { get => mDateTimeValue; set => mDateTimeValue = value; }

        [DataMember(IsRequired = false)]
        public List<string> ListSelectionValues { get => mListSelectionValues; set => mListSelectionValues = value; }

        [DataMember(IsRequired = false)]
        public string InstanceID { get => mInstanceID; set => mInstanceID = value; }
        #endregion
    }
}
