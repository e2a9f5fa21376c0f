/*
 * Holds the upload settings for one model export and converts them to and from an XML fragment
 * whose root element is named by ExportABXElementName. BuildSettingsXml writes a header, the
 * discipline attributes, the user-defined attribute pairs and the selected attribute keys, and can
 * put the component's external ID in front. LoadFromXml finds the root element inside such text
 * and reads the same parts back. Each collection exists twice: an internal copy filled only by
 * parsing, and an available copy that callers edit and that writing uses. Parsing ends by copying
 * the internal copy into the available one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Upload.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using ModelGeneration = Calbedex.Plugins.Core.Upload.Models.ModelGeneration;
    public partial class UploadSettings
    {
        /// <summary>
        /// Filter count read from and written to the filterCount attribute; it stays 0 when the
        /// attribute is absent, unparsable or above the supported maximum.
        /// </summary>
        private int revisionNumber;
        public Dictionary<string, ObjectCopy> SettingEntries;
        /// <summary>
        /// Backing field of selectedDiscipline, the object that ReadDiscipline fills in place.
        /// </summary>
        private PluginWeb_DisciplineSelection modelDiscipline;
        /// <summary>
        /// Discipline that WriteDisciplineAttributes writes; after a LoadFromXml it is the same
        /// instance as modelDiscipline, so an edit to one shows in the other.
        /// </summary>
        private PluginWeb_DisciplineSelection drawingDiscipline;
        private string name;
        private ModelGeneration generation;
        /// <summary>
        /// Attribute-name to value maps: the internal one is rebuilt on every parse, and the
        /// available one is what TryGetSetting, AddOrUpdateSetting and WriteSettingElements work
        /// on.
        /// </summary>
        private Dictionary<string, string> userDefinedAttributesInternal = new Dictionary<string, string>();
        private Dictionary<string, string> userDefinedAttributesAvailable = new Dictionary<string, string>();
        /// <summary>
        /// Selected attribute keys, split the same way into a parsed internal list and an editable
        /// available list.
        /// </summary>
        private List<string> userDefinedAttributeEnabledInternal = new List<string>();
        private List<string> userDefinedAttributeEnabledAvailable = new List<string>();

        /// <summary>
        /// Starts with count 0, no model identifier, the default generation and two separate empty
        /// discipline objects; they only become one shared object when ReadDiscipline runs.
        /// </summary>
        public UploadSettings()
        {
            SetItemCount(0);
            selectedDiscipline = new PluginWeb_DisciplineSelection();
            SetExportDiscipline(new PluginWeb_DisciplineSelection());
            SetModelIdentifier(null);
            SettingEntries = new Dictionary<string, ObjectCopy>();
        }

        public int GetItemCount()
        {
            return revisionNumber;
        }

        private void SetItemCount(int value)
        {
            revisionNumber = value;
        }

        private PluginWeb_DisciplineSelection selectedDiscipline
        {
            get { return modelDiscipline; }
            set { modelDiscipline = value; }
        }

        public PluginWeb_DisciplineSelection GetExportDiscipline()
        {
            return drawingDiscipline;
        }

        public void SetExportDiscipline(PluginWeb_DisciplineSelection value)
        {
            drawingDiscipline = value;
        }

        private Dictionary<string, string> userDefinedAttributesInternalProperty
        {
            get { return userDefinedAttributesInternal; }
            set { userDefinedAttributesInternal = value; }
        }

        private Dictionary<string, string> userDefinedAttributesAvailableProperty
        {
            get { return userDefinedAttributesAvailable; }
            set { userDefinedAttributesAvailable = value; }
        }

        private List<string> userDefinedAttributeEnabledInternalProperty
        {
            get { return userDefinedAttributeEnabledInternal; }
            set { userDefinedAttributeEnabledInternal = value; }
        }

        private List<string> userDefinedAttributeEnabledAvailableProperty
        {
            get { return userDefinedAttributeEnabledAvailable; }
            set { userDefinedAttributeEnabledAvailable = value; }
        }

        public string GetModelIdentifier()
        {
            return name;
        }

        public void SetModelIdentifier(string value)
        {
            name = value;
        }

        public ModelGeneration GetGeneration()
        {
            return generation;
        }

        private void SetGeneration(ModelGeneration value)
        {
            generation = value;
        }

        /// <summary>
        /// LoadFromXml searches for "&lt;" plus this name, so a derived class that overrides it
        /// changes what is written and what is found on reading.
        /// </summary>
        protected virtual string ExportABXElementName => @"ObjDTO";

        public virtual string GetDefaultSuffix() => string.Empty;

        /// <summary>
        /// Cuts the text at the first "&lt;filter", so "Part A&lt;filter count='2'/&gt;" becomes
        /// "Part A"; null, or text without the marker, comes back unchanged.
        /// </summary>
        public static string TrimTrailingMarker(string name)
        {
            if (name != null && name.Contains("<filter"))
            {
                name = name.Substring(0, name.IndexOf("<filter"));
            }

            return name;
        }

        /// <summary>
        /// Overwrites an existing key or adds a new one, and does nothing when
        /// Logger.IsNullArgument reports the available dictionary as null.
        /// </summary>
        public void AddOrUpdateSetting(string attributeName, string value)
        {
            if (!Logger.IsNullArgument(userDefinedAttributesAvailableProperty, "userDefinedAttributesAvailable"))
            {
                if (userDefinedAttributesAvailableProperty.ContainsKey(attributeName))
                {
                    userDefinedAttributesAvailableProperty[attributeName] = value;
                }
                else
                {
                    userDefinedAttributesAvailableProperty.Add(attributeName, value);
                }
            }
        }

        /// <summary>
        /// With a filterCount of "3" and a maximum of 5 this returns 3; a missing root, a missing
        /// attribute or a value such as "abc" gives 0.
        /// </summary>
        private static int ParseFilterCount(XDocument doc)
        {
            XAttribute filterCountAttr = doc?.Root?.Attribute(XName.Get("filterCount"));

            if (filterCountAttr == null || !int.TryParse(filterCountAttr.Value, out int filterCount))
            {
                return 0;
            }

            // The maximum is the number of entries StringPairs.BuildCombinations returns for the
            // two filter prefixes.
            int maxFilters = StringPairs.BuildCombinations(@"FILTER_SELECTED", @"FILTER").Count;
            if (filterCount <= maxFilters)
            {
                return filterCount;
            }
            else
            {
                Logger.LogDebug(string.Format("This task is using {0} filters but UploadToVC only supports {1} filters, so only the first {1} filters are used by UploadToVC.", maxFilters, filterCount), null);
                return 0;
            }
        }

        /// <summary>
        /// Copies the argument, so later changes to the caller's dictionary do not reach these
        /// settings; a null argument makes the Dictionary constructor throw.
        /// </summary>
        public void RestoreSettings(Dictionary<string, string> userDefinedDictionary)
        {
            this.userDefinedAttributesAvailableProperty = new Dictionary<string, string>(userDefinedDictionary);
        }

        /// <summary>
        /// Replaces the editable values with a fresh copy of the last parsed ones, so edits made
        /// since that parse are dropped.
        /// </summary>
        public void CommitParsedValues()
        {
            this.userDefinedAttributesAvailableProperty = new Dictionary<string, string>(this.userDefinedAttributesInternalProperty);
        }

        /// <summary>
        /// Returns a copy, so a caller can change the result without touching the settings.
        /// </summary>
        public Dictionary<string, string> CloneSettings()
        {
            Dictionary<string, string> potentialDefinedDictionary = new Dictionary<string, string>(this.userDefinedAttributesAvailableProperty);
            return potentialDefinedDictionary;
        }

        /// <summary>
        /// Gives false and a null value when the available dictionary is null or the key is not in
        /// it.
        /// </summary>
        public bool TryGetSetting(string udaKey, out string definedValude)
        {
            definedValude = null;

            Dictionary<string, string> potentialDefinedDictionary = this.userDefinedAttributesAvailableProperty;

            if (potentialDefinedDictionary == null)
            {
                return false;
            }

            Dictionary<string, string>.KeyCollection potentialDefinedDictionaryKeys = potentialDefinedDictionary.Keys;
            if (potentialDefinedDictionaryKeys == null)
            {
                return false;
            }

            return potentialDefinedDictionary.TryGetValue(udaKey, out definedValude);
        }

        /// <summary>
        /// Produces the external ID, if there is one, followed directly by the serialized element;
        /// LoadFromXml later skips that prefix by searching for the root tag.
        /// </summary>
        public virtual string BuildSettingsXml(string folderPath, ComponentInfo component, PluginDocument document)
        {
            Guid newGuid = new Guid();

            string guidString = string.Empty;

            // The ID is added only when it is non-empty and differs from the text of a Guid built
            // by its parameterless constructor.
            if (!string.IsNullOrEmpty(component?.GetExternalId()))
            {
                string name = component?.GetExternalId();
                if (name != newGuid.ToString())
                {
                    guidString += component.GetExternalId();
                }
            }

            // The order of the calls fixes the order of attributes and child elements in the
            // output; the preview element always comes first among the children.
            var filterElem = new XElement(ExportABXElementName);
            WriteHeaderElement(filterElem, folderPath);
            
            WriteDisciplineAttributes(filterElem);
            WriteSettingElements(filterElem);
            WriteSelectedItemElements(filterElem);
            guidString += filterElem.ToString();
            return guidString;
        }

        /// <summary>
        /// Parses from the first "&lt;filter" onward; a null argument throws at IndexOf, and
        /// malformed XML after the marker makes XDocument.Parse throw.
        /// </summary>
        public static int ReadItemCountFromText(string filterString)
        {
            string marker = "<filter";
            int index = filterString.IndexOf(marker, StringComparison.Ordinal);
            if (index >= 0)
            {
                filterString = filterString.Substring(index);
                return ParseFilterCount(XDocument.Parse(filterString));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Empty input, or text without the root tag, leaves every setting unchanged; otherwise the
        /// count, name, discipline, both attribute collections and the generation are read in turn.
        /// </summary>
        public virtual void LoadFromXml(string filterString)
        {
            if (string.IsNullOrEmpty(filterString))
            {
                return;
            }

            string marker = "<" + ExportABXElementName;
            int index = filterString.IndexOf(marker, StringComparison.Ordinal);
            if (index < 0)
            {
                return;
            }

            filterString = filterString.Substring(index);

            XDocument doc = XDocument.Parse(filterString);
            // ParseFilterCount turns an absent or invalid count into 0, so this call always sets a
            // value.
            SetItemCount(ParseFilterCount(doc));
            
            // A missing name attribute keeps the current identifier rather than clearing it.
            XAttribute nameAttribute = doc.Root.Attribute(XName.Get("name"));
            if (nameAttribute != null)
            {
                SetModelIdentifier(nameAttribute.Value);
            }

            ReadDiscipline(doc);
            ReadUserDefinedDictionary(doc);
            ReadSelectedDefinedDictionary(doc);
            
            // The type is stored as the enum member name, which WriteHeaderElement writes; a name
            // that is not a member makes Enum.Parse throw.
            XAttribute exportedToAttribute = doc.Root.Element("preview")?.Attribute("type");
            SetGeneration(exportedToAttribute == null ? ModelGeneration.None : (ModelGeneration)Enum.Parse(typeof(ModelGeneration), exportedToAttribute.Value));
        }

       /// <summary>
       /// A root model_discipline wins over a root doc_discipline_const, and only when neither is
       /// present is the nested drawing_discipline element read.
       /// </summary>
       private void ReadDiscipline(XDocument doc)
        {
            XAttribute modelDisciplineAttr = doc.Root.Attribute("model_discipline");
            XAttribute constdocDisciplineAttr = doc.Root.Attribute("doc_discipline_const");
                        
            if (modelDisciplineAttr != null)
            {
                // This branch and the constant branch leave the other discipline fields as they
                // were, including values from an earlier load.
                selectedDiscipline.Discipline = modelDisciplineAttr.Value;
            }
            else if (constdocDisciplineAttr != null)
            {
                selectedDiscipline.ConstantDiscipline = true;
                selectedDiscipline.ConstantValueDiscipline = constdocDisciplineAttr.Value;
            }
            else
            {
                // In this fallback every absent attribute resets its field to null or false, so
                // values from an earlier load are cleared.
                var docDiscipline = doc.Root.Element("drawing_discipline");
                var docConstDisciplineAttr = docDiscipline?.Attribute("doc_discipline_const");
                var docDisciplineAttr = docDiscipline?.Attribute("model_discipline");
                var docSubDisciplineAttr = docDiscipline?.Attribute("doc_sub_discipline");
                
                selectedDiscipline.ConstantValueDiscipline = docConstDisciplineAttr == null ? null : docConstDisciplineAttr.Value;
                selectedDiscipline.ConstantDiscipline = docConstDisciplineAttr != null;
                selectedDiscipline.Discipline = docDisciplineAttr == null ? null : docDisciplineAttr.Value;
                selectedDiscipline.SubDiscipline = docSubDisciplineAttr == null ? null : docSubDisciplineAttr.Value;
            }

            // Root-level sub-discipline attributes are applied after the branches above, so they
            // override a sub-discipline taken from the nested element.
            XAttribute nameAttribute = doc.Root.Attribute("doc_sub_discipline");
            XAttribute constdocdisciplinesubAttr = doc.Root.Attribute("doc_sub_discipline_const");

            if (nameAttribute != null)
            {
                selectedDiscipline.SubDiscipline = nameAttribute.Value;
            }
            else if (constdocdisciplinesubAttr != null)
            {
                selectedDiscipline.ConstantSubDiscipline = true;
                selectedDiscipline.ConstantValueSubDiscipline = constdocdisciplinesubAttr.Value;
            }
            findDisciplineWithSubDiscipline();
        }

        // The discipline read together with its sub-discipline is the selection that the upload shows and writes back.
        private void findDisciplineWithSubDiscipline()
        {
            SetExportDiscipline(selectedDiscipline);
        }

        protected void WriteHeaderElement(XElement filterElem, string folderPath)
        {
            filterElem.SetAttributeValue("filterCount", GetItemCount().ToString());
            
            if (!string.IsNullOrEmpty(GetModelIdentifier()))
            {
                filterElem.SetAttributeValue("name", GetModelIdentifier());
            }
            
            if (!string.IsNullOrEmpty(folderPath))
            {
                filterElem.SetAttributeValue("folderPath", folderPath);
            }
            
            XElement previewElem = new XElement("preview");
            // The enum is written through its ToString, so the element carries the member name
            // that LoadFromXml parses back.
            previewElem.SetAttributeValue("type", GetGeneration());
            filterElem.Add(previewElem);
        }

        // support subdiscipline
        protected void WriteDisciplineAttributes(XElement filterElem)
        {
            // The constant discipline takes precedence; if its value is null, SetAttributeValue
            // writes no attribute.
            if (GetExportDiscipline().ConstantDiscipline)
            {
                filterElem.SetAttributeValue("doc_discipline_const", GetExportDiscipline().ConstantValueDiscipline);
            }
            else if (!string.IsNullOrEmpty(GetExportDiscipline().Discipline))
            {
                filterElem.SetAttributeValue("model_discipline", GetExportDiscipline().Discipline);
            }
            // The sub-discipline follows the same rule: the constant first, then a non-empty plain
            // value, otherwise nothing.
            if (GetExportDiscipline().ConstantSubDiscipline)
            {
                filterElem.SetAttributeValue("doc_sub_discipline_const", GetExportDiscipline().ConstantValueSubDiscipline);
            }
            else if (!string.IsNullOrEmpty(GetExportDiscipline().SubDiscipline))
            {
                filterElem.SetAttributeValue("doc_sub_discipline", GetExportDiscipline().SubDiscipline);
            }
        }

        /// <summary>
        /// The first element for a key wins and later duplicates are skipped; an element missing
        /// its key or value attribute throws NullReferenceException.
        /// </summary>
        private void ReadUserDefinedDictionary(XDocument doc)
        {
            this.userDefinedAttributesInternalProperty = new Dictionary<string, string>();
            this.userDefinedAttributesInternalProperty.Clear();

            foreach (XElement element in doc.Root.Elements("userDefinedAttributes"))
            {
                XElement xElement = element;
                if (this.userDefinedAttributesInternalProperty.ContainsKey(xElement.Attribute("key").Value))
                {
                    continue;
                }

                this.userDefinedAttributesInternalProperty.Add(xElement.Attribute("key").Value, xElement.Attribute("value").Value);
            }

            // Copies the freshly parsed pairs into the editable dictionary, so any earlier edits
            // are replaced.
            CommitParsedValues();
        }

        /// <summary>
        /// Writes one userDefinedAttributes element per available pair, in the dictionary's
        /// enumeration order.
        /// </summary>
        protected void WriteSettingElements(XElement filterElem)
        {
            foreach (var keyvaluepair in userDefinedAttributesAvailableProperty)
            {
                XElement keyValueElem = new XElement("userDefinedAttributes");

                    keyValueElem.SetAttributeValue("key", keyvaluepair.Key);
                    keyValueElem.SetAttributeValue("value", keyvaluepair.Value);
                    filterElem.Add(keyValueElem);
            }
        }

        public void AddSelectedItem(string key)
        {
            // No duplicate check is made here, unlike ReadSelectedDefinedDictionary, so writing
            // can emit the same key twice.
            this.userDefinedAttributeEnabledAvailableProperty.Add(key);
        }

        public void RemoveSelectedItem(string key)
        {
            // List.Remove takes out only the first occurrence, so a key added twice stays selected
            // once.
            if (this.userDefinedAttributeEnabledAvailableProperty.Contains(key))
            {
                userDefinedAttributeEnabledAvailableProperty.Remove(key);
            }
        }

        public List<string> CloneSelectedItems()
        {
            // Returns a copy so that callers cannot change the selection directly.
            List<string> copiedList = new List<string>(this.userDefinedAttributeEnabledAvailableProperty);
                return copiedList;
        }

        protected void WriteSelectedItemElements(XElement filterElem)
        {
            foreach (var key in userDefinedAttributeEnabledAvailableProperty)
            {
                XElement keyElem = new XElement("selectedUDAttributes");

                keyElem.SetAttributeValue("key", key);
                filterElem.Add(keyElem);
            }
        }

        /// <summary>
        /// Keeps the first occurrence of each key in document order; an element without a key
        /// attribute throws NullReferenceException.
        /// </summary>
        private void ReadSelectedDefinedDictionary(XDocument doc)
        {
            this.userDefinedAttributeEnabledInternalProperty.Clear();

            foreach (XElement element in doc.Root.Elements("selectedUDAttributes"))
            {
                XElement xElement = element;
                if (this.userDefinedAttributeEnabledInternalProperty.Contains(xElement.Attribute("key").Value))
                {
                    continue;
                }

                this.userDefinedAttributeEnabledInternalProperty.Add(xElement.Attribute("key").Value);
            }

            // A new list is built so that later AddSelectedItem or RemoveSelectedItem calls leave
            // the parsed list untouched.
            this.userDefinedAttributeEnabledAvailableProperty = new List<string>(this.userDefinedAttributeEnabledInternalProperty);

        }
    }
