using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Tekla.Structures;
using Tekla.Structures.Dialog;
using Tekla.Structures.DialogInternal;
using Tekla.Structures.Model;

using DataType = Calbedex.Plugins.Tekla.Upload.DataType;
using DisplayUnit = Calbedex.Plugins.Tekla.Upload.DisplayUnit;

// Disable warnings for missing comments due to self-documenting method names.
#pragma warning disable CS1591

public static partial class TeklaAttributeExporter
{
#region fields
    /// <summary>
    /// Entries are resolved once, when the class is first used. BuildAttributeXml passes this list
    /// as the first name list to GetAllReportProperties, with ReportMetadataNames and
    /// ReportPropertyAliases after it. In the Tekla API the position of a list in that call decides
    /// whether its properties are read as string, double or integer values.
    /// </summary>
    public static readonly ArrayList ReportPropertyNames = new ArrayList
    {
        ResourceStrings.LookupString(-337302821),
        ResourceStrings.LookupString(-337301534),
        ResourceStrings.LookupString(-337302834),
        ResourceStrings.LookupString(-337304259),
        ResourceStrings.LookupString(-337304270),
        ResourceStrings.LookupString(-337304285),
        ResourceStrings.LookupString(-337304308),
        ResourceStrings.LookupString(-337304193),
        ResourceStrings.LookupString(-337304206),
        ResourceStrings.LookupString(-337304218),
        ResourceStrings.LookupString(-337304235),
        ResourceStrings.LookupString(-337304250),
        ResourceStrings.LookupString(-337304134),
        ResourceStrings.LookupString(-337304152),
        ResourceStrings.LookupString(-337304164),
        ResourceStrings.LookupString(-337304169),
        ResourceStrings.LookupString(-337304181),
        ResourceStrings.LookupString(-337304080),
        ResourceStrings.LookupString(-337304099),
        ResourceStrings.LookupString(-337304115),
        ResourceStrings.LookupString(-337304514),
        ResourceStrings.LookupString(-337304529),
        ResourceStrings.LookupString(-337304551),
        ResourceStrings.LookupString(-337304568),
        ResourceStrings.LookupString(-337304459),
        ResourceStrings.LookupString(-337304479),
        ResourceStrings.LookupString(-337304498),
        ResourceStrings.LookupString(-337304395),
        ResourceStrings.LookupString(-337304406),
        ResourceStrings.LookupString(-337304417),
        ResourceStrings.LookupString(-337304285)
    };

    public static readonly ArrayList ReportPropertyAliases = new ArrayList
    {
        ResourceStrings.LookupString(-337304436),
        ResourceStrings.LookupString(-337304445),
        ResourceStrings.LookupString(-337304334),
        ResourceStrings.LookupString(-337304346),
        ResourceStrings.LookupString(-337304373),
        ResourceStrings.LookupString(-337303761),
        ResourceStrings.LookupString(-337303795),
        ResourceStrings.LookupString(-337303693),
        ResourceStrings.LookupString(-337303713),
        ResourceStrings.LookupString(-337303736),
        ResourceStrings.LookupString(-337303631),
        ResourceStrings.LookupString(-337303655),
        ResourceStrings.LookupString(-337303669),
        ResourceStrings.LookupString(-337303564),
        ResourceStrings.LookupString(-337303578),
        ResourceStrings.LookupString(-337303601),
        ResourceStrings.LookupString(-337304008),
        ResourceStrings.LookupString(-337304022),
        ResourceStrings.LookupString(-337304308),
        ResourceStrings.LookupString(-337304042),
        ResourceStrings.LookupString(-337304058),
        ResourceStrings.LookupString(-337303946),
        ResourceStrings.LookupString(-337303761)
    };

    public static readonly ArrayList ReportMetadataNames = new ArrayList
    {
        ResourceStrings.LookupString(-337303962),
        ResourceStrings.LookupString(-337303978),
        ResourceStrings.LookupString(-337303994),
        ResourceStrings.LookupString(-337303877),
        ResourceStrings.LookupString(-337303889),
        ResourceStrings.LookupString(-337303902),
        ResourceStrings.LookupString(-337303917),
        ResourceStrings.LookupString(-337303936),
        ResourceStrings.LookupString(-337303819),
        ResourceStrings.LookupString(-337303834),
        ResourceStrings.LookupString(-337303855),
        ResourceStrings.LookupString(-337305288),
        ResourceStrings.LookupString(-337305308),
        ResourceStrings.LookupString(-337305327),
        ResourceStrings.LookupString(-337305344),
        ResourceStrings.LookupString(-337305234),
        ResourceStrings.LookupString(-337305260),
        ResourceStrings.LookupString(-337305275),
        ResourceStrings.LookupString(-337305171),
        ResourceStrings.LookupString(-337305195),
        ResourceStrings.LookupString(-337305089),
        ResourceStrings.LookupString(-337305119),
        ResourceStrings.LookupString(-337305139)
    };

    /// <summary>
    /// These static index tables are shared by every export in the process. GetOrAddIndex appends
    /// new keys to them, so an index stays stable until a table is cleared. The capacity arguments
    /// only set the initial size.
    /// </summary>
    public static Dictionary<string, int> ObjectTypeIndexes = new Dictionary<string, int>(5);
    public static Dictionary<string, int> DataTypeIndexes = new Dictionary<string, int>(5);
    public static Dictionary<string, int> DisplayUnitIndexes = new Dictionary<string, int>(10);
    public static Dictionary<string, int> UnitLabelIndexes = new Dictionary<string, int>(4);

    /// <summary>
    /// Keyed first by the unit-system name that GetUnitSystem returns, then by property key; the
    /// inner value is the unit label that LookupUnitSetting hands to UploadAttribute. Stays null
    /// until LoadCache runs.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> _adUnits;
    /// <summary>
    /// User-defined units keyed by property name. GetUnitTypeByName and formatDate read it, and
    /// each file listed in units.txt adds entries to it.
    /// </summary>
    private static Dictionary<string, UploadRecord2> _userDefAdUnit;
    /// <summary>
    /// Guards against LoadCache re-entering itself through lazy lookups while it is already filling
    /// the caches.
    /// </summary>
    private static bool _refreshingAdUnits = false;
    /// <summary>
    /// The pattern text comes from resources; RemoveUnitSuffix uses it through its pattern string
    /// rather than this instance.
    /// </summary>
    private static Regex reSpecialChars = new Regex(ResourceStrings.LookupString(-337305541));
    private static Regex regexAlphaOnly = new Regex(ResourceStrings.LookupString(-337305561));
#endregion

#region methods
    /// <summary>
    /// Both caches must exist for a lookup to proceed. The lookup methods call LoadCache whenever
    /// this returns false, so the first lookup triggers loading.
    /// </summary>
    public static bool IsCacheLoaded()
    {
        return _userDefAdUnit != null && _adUnits != null;
    }

    public static void LoadCache()
    {
        // A reload that is already running is not interrupted, and the caches stay as they are,
        // which can still mean null.
        if (_refreshingAdUnits)
        {
            return;
        }
        _refreshingAdUnits = true;

        // Init local advanced units
        if (IsCacheLoaded())
        {
            // On a reload the old dictionary instances are emptied; both fields are then replaced
            // by new instances further down.
            _adUnits.Clear();
            _userDefAdUnit.Clear();
        }
        string path;
        try
        {
            string tsRootPath = string.Empty;
            // The advanced option supplies the root folder. If it cannot be read, the throw jumps
            // to the catch, which leaves an empty system-unit table.
            if (!TeklaStructuresSettings.GetAdvancedOption(ResourceStrings.LookupString(-337305587), ref tsRootPath))
            {
                throw new Exception("");
            }
            string systemUnitsFilename = @"ModelServer\polybeam refmodel\units.dat";
            IEnumerable<XElement> elements;
            path = Path.Combine(tsRootPath, systemUnitsFilename);
            // System units come first; the local units file is appended only when readXml returned
            // something, so a missing local file still leaves the system units usable.
            elements = XFile.readUnitXml();
            IEnumerable<XElement> localUnits = XFile.readXml(path);
            if (localUnits != null)
            {
                elements = XFile.concat(elements, localUnits);
            }
            _adUnits = XFile.createAdUnitDictionary(elements);
        }
        catch (Exception e)
        {
            // An empty but non-null table lets IsCacheLoaded become true, so loading is not
            // retried on every lookup. Property lookups then fall through to solveUnconvertedUnit.
            _adUnits = new Dictionary<string, Dictionary<string, string>>();
            Logger.LogError(e.Message, e);
        }

        // Init user-defined advanced units
        string units = string.Empty;
        // The return value is ignored. If the option is missing, units stays empty and
        // Path.Combine yields the relative path below unchanged.
        TeklaStructuresSettings.GetAdvancedOption(ResourceStrings.LookupString(-337305349), ref units);
        var source = @"ModelServer\UnitsEditorX64";
        // Always a fresh dictionary, even when the system-unit part failed, so the user-defined
        // cache is never left null after a completed load.
        _userDefAdUnit = new Dictionary<string, UploadRecord2>();
        string udUnitsPath = Path.Combine(units, source);
        string unitFile = Path.Combine(udUnitsPath, @"units.txt");
        List<string> allFiles;
        try
        {
            // units.txt lists the unit file names, which are resolved relative to udUnitsPath. If
            // it cannot be read, the empty list means no user-defined units are loaded.
            allFiles = XFile.getFiles(unitFile);
        }
        catch (Exception e)
        {
            Logger.LogError(e.Message, e);
            allFiles = new List<string>();
        }
        foreach (var unitFileName in allFiles)
        {
            var unitPath = Path.Combine(udUnitsPath, unitFileName);
            // Each file is read on its own. A failing file is only logged as a warning, and
            // entries from the other files still reach the shared dictionary.
            try
            {
                XFile.readUdUnitXml(unitPath, _userDefAdUnit);
            }
            catch (Exception e)
            {
                Logger.LogWarning(e.Message, e);
            }
        }
        // Cleared only after both caches are assigned, so lookups made during loading do not start
        // a second load.
        _refreshingAdUnits = false;
    }

    /// <summary>
    /// Collects the report and user properties of an object and adds them to the element as attributes
    /// </summary>
    public static void BuildAttributeXml(this ModelObject mo, ref XElement ret)
    {
        // The object's numeric identifier is stored before any other property, under a resource
        // key.
        Hashtable extractProperty = new Hashtable();
        extractProperty.Add(ResourceStrings.LookupString(-337304780), mo.Identifier.ID);

        // Part-specific values go in before the report properties. fillProperty never overwrites
        // an existing key.
        CollectPartProperties(mo, ref extractProperty);
        mo.GetAllReportProperties(ReportPropertyNames, ReportMetadataNames, ReportPropertyAliases, ref extractProperty);

        Hashtable userProperties = new Hashtable();
        mo.GetAllUserProperties(ref userProperties);
        // The Hashtable indexer replaces existing entries, so a user property with the same key as
        // a report or part property wins.
        foreach (DictionaryEntry entry in userProperties)
            extractProperty[entry.Key] = entry.Value;

        // One unit-system name per object is used for the unit lookup of every property below. An
        // object type GetUnitSystem does not handle gives an empty name.
        var ss = GetUnitSystem(ref mo);

        // Hashtable enumeration order is unspecified, so the order of the added child elements can
        // vary between runs.
        foreach (DictionaryEntry item in extractProperty)
            addProperty(item, ss, ref ret);
        // The GUID attribute is added last. It is written with internalUse false, so its name goes
        // out as given and no display-unit index is added.
        ret.Add(new UploadAttribute(ResourceStrings.LookupString(-337304793), DataType.String, ResourceStrings.LookupString(-337304811), ShortGuid.ToShortString(mo.Identifier.GUID)).ToXElement(false));
    }

    private static void addProperty(DictionaryEntry item, string ss, ref XElement ret)
    {
        string key = item.Key as string;
        object inValue = item.Value;
        // Null values and empty strings produce no element at all.
        if (inValue == null || inValue as string == string.Empty) return;
        // The data type is chosen from the CLR type name of the boxed value, for example "Double"
        // for a double or "Int32" for an int.
        DataType dT = DataTypeParser.ParseDataType(inValue.GetType().Name);

        string utLabel = LookupUnitSetting(ss, key);
        // Converting a value to its own type code leaves it unchanged, so this is effectively
        // ToString. For doubles that uses the current culture: 12.5 may become "12,5", and
        // SetValue later parses it with the same culture.
        string converted = Convert.ChangeType(inValue, Type.GetTypeCode(inValue.GetType())).ToString();
        // Disposal only clears the attribute's stored value, and ToXElement has already copied
        // that value into the element.
        using (var uploadAttribute = new UploadAttribute(key, dT, utLabel, converted))
        {
            ret.Add(uploadAttribute.ToXElement(true));
        }
    }

    /// <summary>
    /// Collects the type-specific properties of a part, reinforcement, weld, pour object or bolt group
    /// </summary>
    public static void CollectPartProperties(this ModelObject mo, ref Hashtable ret)
    {
        // The object is tested as Part, Reinforcement, Weld, PourObject and BoltGroup in that
        // order, and the first match returns. Other object types add nothing.
        Part part = mo as Part;
        if (part != null)
        {
            // The assembly numbering series is combined into prefix, resource separator and start
            // number by getRebarStandardLeader.
            fillProperty(ref ret, ResourceStrings.LookupString(-337304821), getRebarStandardLeader(part.AssemblyNumber));
            fillProperty(ref ret, ResourceStrings.LookupString(-337304719), part.Class);
            // The cast unit type is written only when the part's assembly type maps to precast or
            // cast-in-place.
            Part.CastUnitTypeEnum? castUnitType = getCastUnitType(part);
            if (castUnitType.HasValue)
                fillProperty(ref ret, ResourceStrings.LookupString(-337304731), fromTeklaInternalKey(castUnitType.Value.ToString()));
            fillProperty(ref ret, ResourceStrings.LookupString(-337304748), getRebarStandard(part.PartNumber));
            fillProperty(ref ret, ResourceStrings.LookupString(-337304764), part.Finish);
            return;
        }
        Reinforcement reinforcement = mo as Reinforcement;
        if (reinforcement != null)
        {
            fillProperty(ref ret, ResourceStrings.LookupString(-337304719), reinforcement.Class.ToString());
            fillProperty(ref ret, ResourceStrings.LookupString(-337304647), reinforcement.Grade);
            fillProperty(ref ret, ResourceStrings.LookupString(-337304748), getRebarStandard(reinforcement.NumberingSeries));
            // Only rebar groups have hook data. Any other reinforcement stops after class, grade
            // and numbering.
            BaseRebarGroup rebarGroup = reinforcement as BaseRebarGroup;
            if (rebarGroup == null)
                return;
            fillProperty(ref ret, ResourceStrings.LookupString(-337304659), GetRebarHookShapeName(rebarGroup.StartHook.Shape));
            fillProperty(ref ret, ResourceStrings.LookupString(-337304675), GetRebarHookShapeName(rebarGroup.EndHook.Shape));
            return;
        }
        Weld weld = mo as Weld;
        if (weld != null)
        {
            fillProperty(ref ret, ResourceStrings.LookupString(-337304685), weld.FinishAbove.ToString());
            fillProperty(ref ret, ResourceStrings.LookupString(-337304578), weld.FinishBelow.ToString());
            // Welds have no NumberingSeries, so prefix and number go through the overload that
            // builds one.
            fillProperty(ref ret, ResourceStrings.LookupString(-337304748), getRebarStandard(weld.WeldNumberPrefix, weld.WeldNumber));
            return;
        }
        PourObject pourObject = mo as PourObject;
        if (pourObject != null)
        {
            fillProperty(ref ret, ResourceStrings.LookupString(-337304719), pourObject.Class.ToString());
            fillProperty(ref ret, ResourceStrings.LookupString(-337304599), pourObject.PourNumber);
            fillProperty(ref ret, ResourceStrings.LookupString(-337304613), pourObject.PourType);
            fillProperty(ref ret, ResourceStrings.LookupString(-337304629), pourObject.PourType);
            return;
        }
        BoltGroup boltGroup = mo as BoltGroup;
        // Groups whose Bolt flag is false add nothing.
        if (boltGroup != null && boltGroup.Bolt)
        {
            // Size, tolerance and length are doubles turned into text with the current culture.
            fillProperty(ref ret, ResourceStrings.LookupString(-337305038), boltGroup.BoltSize.ToString());
            fillProperty(ref ret, ResourceStrings.LookupString(-337305054), boltGroup.BoltStandard);
            fillProperty(ref ret, ResourceStrings.LookupString(-337305074), boltGroup.Tolerance.ToString());
            fillProperty(ref ret, ResourceStrings.LookupString(-337304962), boltGroup.Length.ToString());
        }
    }

    public static string RemoveUnitSuffix(string input)
    {
        // Every match of the resource pattern is removed. Regex.Replace throws
        // ArgumentNullException for null input.
        return System.Text.RegularExpressions.Regex.Replace(input, reSpecialChars.ToString(), "");
    }

    public static string RemoveInvalidCharacters(string input)
    {
        // Null, empty or whitespace-only input is returned as is; otherwise every match of
        // regexAlphaOnly is removed.
        if (string.IsNullOrWhiteSpace(input))
            return input;
        return regexAlphaOnly.Replace(input, string.Empty);
    }

    public static string GetRebarHookShapeName(RebarHookData.RebarHookShapeEnum Shape)
    {
        // Any shape value not listed falls through to the default label after the switch.
        switch (Shape)
        {
            case RebarHookData.RebarHookShapeEnum.NO_HOOK: return ResourceStrings.LookupString(-337304987);
            case RebarHookData.RebarHookShapeEnum.HOOK_90_DEGREES: return ResourceStrings.LookupString(-337304997);
            case RebarHookData.RebarHookShapeEnum.HOOK_135_DEGREES: return ResourceStrings.LookupString(-337305014);
            case RebarHookData.RebarHookShapeEnum.HOOK_180_DEGREES: return ResourceStrings.LookupString(-337304902);
            case RebarHookData.RebarHookShapeEnum.CUSTOM_HOOK: return ResourceStrings.LookupString(-337304918);
        }
        return ResourceStrings.LookupString(-337304940);
    }

    private static Part.CastUnitTypeEnum? getCastUnitType(Part part)
    {
        // The null-conditional returns null when the part has no assembly, and that ends in a null
        // result like UNKNOWN_ASSEMBLY.
        Assembly.AssemblyTypeEnum? assemblyType = part.GetAssembly()?.GetAssemblyType();
        if (assemblyType == null || assemblyType == Assembly.AssemblyTypeEnum.UNKNOWN_ASSEMBLY)
            return null;
        switch (assemblyType)
        {
            case Assembly.AssemblyTypeEnum.PRECAST_ASSEMBLY: return Part.CastUnitTypeEnum.PRECAST;
            case Assembly.AssemblyTypeEnum.IN_SITU_ASSEMBLY: return Part.CastUnitTypeEnum.CAST_IN_PLACE;
        }
        // Steel and every other assembly type give no cast unit type.
        return null;
    }

    private static void fillProperty(ref Hashtable htt, string key, string value)
    {
        // Empty keys or values are skipped, and an existing entry is never replaced.
        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) return;
        if (!htt.ContainsKey(key))
        {
            // The upper-case check also blocks a key whose upper-case form is already present.
            // With "CLASS" stored, "Class" is not added; with "class" stored, "CLASS" is still
            // added.
            if (!htt.ContainsKey(key.ToUpper()))
            {
                htt.Add(key, value);
            }
        }
    }

    private static string getRebarStandard(NumberingSeries series)
    {
        string format = ResourceStrings.LookupString(-337337367);
        // The resource format string receives the prefix as {0} and the start number as {1}.
        return string.Format(format, series.Prefix, series.StartNumber);
    }

    private static string getRebarStandard(string prefix, int startNum)
    {
        return getRebarStandard(new NumberingSeries(prefix, startNum));
    }

    private static string getRebarStandardLeader(NumberingSeries series)
    {
        return $"{series.Prefix}{ResourceStrings.LookupString(-337367599)}{series.StartNumber}";
    }

    public static dotdiaUnitTypes_e GetUnitTypeByName(string unit)
    {
        // The cache loads lazily. A user-defined entry for the exact key takes priority over the
        // parser fallback.
        if (IsCacheLoaded() == false)
            LoadCache();
        if (_userDefAdUnit.TryGetValue(unit, out var v))
            return v.Unit;
        return DataTypeParser.ParseUnitTypeFallback(unit);
    }

    public static string LookupUnitSetting(string adUnits, string key)
    {
        if (IsCacheLoaded() == false)
            LoadCache();
        // The lookup is two-level: unit system, then property key. A miss at either level falls
        // through to the heuristic, which also covers the empty system name GetUnitSystem returns
        // for unhandled types.
        if (_adUnits.TryGetValue(adUnits, out Dictionary<string, string> units)
            && units.TryGetValue(key, out string unit))
            return unit;
        return solveUnconvertedUnit(adUnits, key);
    }

    /// <summary>
    /// There are some cases that Tekla system returns values that does not match any of advanced resource table.
    /// It is not an exhaustive solution; however, it returns the correct unit in the original unit system for vast majority of cases by using
    /// some basic heuristics.
    /// </summary>
    private static string solveUnconvertedUnit(string units, string key)
    {
        // The heuristic applies only to unit-system names containing a certain resource substring,
        // and only for a non-null key.
        if (units.Contains(ResourceStrings.LookupString(-337304953)) && key != null)
        {
            // Six of these keys also appear in ReportMetadataNames, and the last two are the hook
            // keys written by CollectPartProperties. All of them map to the same single unit
            // label.
            if (key == ResourceStrings.LookupString(-337305344)
                || key == ResourceStrings.LookupString(-337305234)
                || key == ResourceStrings.LookupString(-337305275)
                || key == ResourceStrings.LookupString(-337305171)
                || key == ResourceStrings.LookupString(-337305327)
                || key == ResourceStrings.LookupString(-337305260)
                || key == ResourceStrings.LookupString(-337304659)
                || key == ResourceStrings.LookupString(-337304675))
                return ResourceStrings.LookupString(-337304843);
        }
        // An empty string means no unit label. It is still passed to UploadAttribute and indexed
        // like any other label.
        return string.Empty;
    }

    public static DisplayUnit ToDisplayUnit(dotdiaUnitTypes_e unitType)
    {
        // The label is compared by exact, case-sensitive string equality, and the first match
        // wins. Two different labels map to DUT_DECIMAL_INCHES.
        string label = UnitHelper.GetUnitLabel(unitType);
        if (label == null)
            return DisplayUnit.None;
        if (label == ResourceStrings.LookupString(-337304855)) return DisplayUnit.DUT_MILLIMETERS;
        if (label == ResourceStrings.LookupString(-337304862)) return DisplayUnit.DUT_CENTIMETERS;
        if (label == "m") return DisplayUnit.DUT_METERS;
        if (label == ResourceStrings.LookupString(-337298136)) return DisplayUnit.DUT_DECIMAL_INCHES;
        if (label == ResourceStrings.LookupString(-337298149)) return DisplayUnit.DUT_DECIMAL_FEET;
        if (label == ResourceStrings.LookupString(-337298170)) return DisplayUnit.DUT_FEET_FRACTIONAL_INCHES;
        if (label == ResourceStrings.LookupString(-337304869)) return DisplayUnit.DUT_DECIMAL_INCHES;
        if (label == "°") return DisplayUnit.DUT_DECIMAL_DEGREES;
        if (label == ResourceStrings.LookupString(-337298078)) return DisplayUnit.DUT_RADIANS;
        if (label == ResourceStrings.LookupString(-337298092)) return DisplayUnit.DUT_SQUARE_MILLIMETERS;
        if (label == ResourceStrings.LookupString(-337297990)) return DisplayUnit.DUT_SQUARE_CENTIMETERS;
        if (label == ResourceStrings.LookupString(-337304884)) return DisplayUnit.DUT_SQUARE_METERS;
        if (label == ResourceStrings.LookupString(-337298024)) return DisplayUnit.DUT_SQUARE_INCHES;
        if (label == ResourceStrings.LookupString(-337297922)) return DisplayUnit.DUT_SQUARE_FEET;
        if (label == ResourceStrings.LookupString(-337304891)) return DisplayUnit.DUT_KILOGRAMS_MASS;
        if (label == "T") return DisplayUnit.DUT_TONNES_MASS;
        if (label == "N") return DisplayUnit.DUT_NEWTONS;
        if (label == ResourceStrings.LookupString(-337297942)) return DisplayUnit.DUT_POUNDS_FORCE;
        if (label == ResourceStrings.LookupString(-337297956)) return DisplayUnit.DUT_KIPS;
        if (label == ResourceStrings.LookupString(-337298098)) return DisplayUnit.DUT_CUBIC_MILLIMETERS;
        if (label == ResourceStrings.LookupString(-337298004)) return DisplayUnit.DUT_CUBIC_CENTIMETERS;
        if (label == ResourceStrings.LookupString(-337298114)) return DisplayUnit.DUT_CUBIC_METERS;
        if (label == ResourceStrings.LookupString(-337298030)) return DisplayUnit.DUT_CUBIC_INCHES;
        if (label == ResourceStrings.LookupString(-337297936)) return DisplayUnit.DUT_CUBIC_FEET;
        if (label == ResourceStrings.LookupString(-337298112)) return DisplayUnit.DUT_MILLIMETERS_TO_THE_FOURTH_POWER;
        if (label == ResourceStrings.LookupString(-337298010)) return DisplayUnit.DUT_CENTIMETERS_TO_THE_FOURTH_POWER;
        if (label == ResourceStrings.LookupString(-337298044)) return DisplayUnit.DUT_INCHES_NEWTONS_TO_THE_FOURTH_POWER;
        if (label == ResourceStrings.LookupString(-337298054)) return DisplayUnit.DUT_KILOGRAMS_PER_CUBIC_METER;
        if (label == ResourceStrings.LookupString(-337297976)) return DisplayUnit.DUT_TONNES_PER_CUBIC_METER;
        if (label == ResourceStrings.LookupString(-337297981)) return DisplayUnit.DUT_NEWTON_PER_CUBIC_METER;
        if (label == ResourceStrings.LookupString(-337298066)) return DisplayUnit.DUT_KILONEWTONS_PER_CUBIC_METER;
        if (label == ResourceStrings.LookupString(-337298391)) return DisplayUnit.DUT_POUNDS_FORCE_PER_CUBIC_FEET;
        if (label == ResourceStrings.LookupString(-337297962)) return DisplayUnit.DUT_DECANEWTONS;
        if (label == ResourceStrings.LookupString(-337298121)) return DisplayUnit.DUT_KILONEWTONS;
        if (label == ResourceStrings.LookupString(-337298378)) return DisplayUnit.DUT_KILOGRAMS_MASS_PER_METER;
        // A label that matches none of the listed labels gives None, just as a null label does.
        return DisplayUnit.None;
    }

    /// <summary>
    /// The parameter is passed by ref but never reassigned. Type tests run in order and the first
    /// branch that matches decides the name, even if it then returns an empty string.
    /// </summary>
    private static string GetUnitSystem(ref ModelObject mo)
    {
        ModelObject modelObject = mo;
        if (modelObject is Brep brep)
        {
            // "Concrete" here means the material string contains a resource substring. The same
            // test is reused for polybeams, beams, spiral beams and lofted plates.
            return brep.Material.MaterialString.Contains(ResourceStrings.LookupString(-337298401))
                ? ResourceStrings.LookupString(-337298306)
                : ResourceStrings.LookupString(-337298418);
        }
        if (modelObject is PolyBeam polyBeam)
        {
            PolyBeam.PolyBeamTypeEnum polyBeamType = polyBeam.Type;
            bool isConcrete = polyBeam.Material.MaterialString.Contains(ResourceStrings.LookupString(-337298401));
            switch (polyBeamType)
            {
                case PolyBeam.PolyBeamTypeEnum.BEAM:
                    return isConcrete ? ResourceStrings.LookupString(-337298343) : ResourceStrings.LookupString(-337298327);
                case PolyBeam.PolyBeamTypeEnum.COLUMN:
                    return isConcrete ? ResourceStrings.LookupString(-337298250) : ResourceStrings.LookupString(-337298364);
                case PolyBeam.PolyBeamTypeEnum.STRIP_FOOTING:
                    return ResourceStrings.LookupString(-337298269);
                case PolyBeam.PolyBeamTypeEnum.PANEL:
                    return ResourceStrings.LookupString(-337298290);
            }
            // A polybeam type not listed, for example a pad footing, gives an empty name rather
            // than falling through to the Beam test.
            return string.Empty;
        }
        if (modelObject is Beam beam)
        {
            Beam.BeamTypeEnum beamType = beam.Type;
            bool isConcrete = beam.Material.MaterialString.Contains(ResourceStrings.LookupString(-337298401));
            switch (beamType)
            {
                case Beam.BeamTypeEnum.BEAM:
                    return isConcrete ? ResourceStrings.LookupString(-337298343) : ResourceStrings.LookupString(-337298327);
                case Beam.BeamTypeEnum.COLUMN:
                    return isConcrete ? ResourceStrings.LookupString(-337298250) : ResourceStrings.LookupString(-337298364);
                case Beam.BeamTypeEnum.PAD_FOOTING:
                    return ResourceStrings.LookupString(-337298182);
                case Beam.BeamTypeEnum.STRIP_FOOTING:
                    return ResourceStrings.LookupString(-337298269);
                case Beam.BeamTypeEnum.PANEL:
                    return ResourceStrings.LookupString(-337298290);
            }
            return string.Empty;
        }
        if (modelObject is SpiralBeam spiralBeam)
        {
            return spiralBeam.Material.MaterialString.Contains(ResourceStrings.LookupString(-337298401))
                ? ResourceStrings.LookupString(-337298220)
                : ResourceStrings.LookupString(-337298197);
        }
        if (modelObject is BaseWeld)
            return ResourceStrings.LookupString(-337298240);
        if (modelObject is BoltGroup)
            return ResourceStrings.LookupString(-337297605);
        if (modelObject is ContourPlate contourPlate)
        {
            // Slabs and every other contour-plate type get different names, and material is not
            // considered.
            return contourPlate.Type == ContourPlate.ContourPlateTypeEnum.SLAB
                ? ResourceStrings.LookupString(-337297639)
                : ResourceStrings.LookupString(-337297618);
        }
        if (modelObject is BentPlate)
            return ResourceStrings.LookupString(-337297660);
        if (modelObject is LoftedPlate loftedPlate)
        {
            return loftedPlate.Material.MaterialString.Contains(ResourceStrings.LookupString(-337298401))
                ? ResourceStrings.LookupString(-337297562)
                : ResourceStrings.LookupString(-337297548);
        }
        if (modelObject is SingleRebar)
            return ResourceStrings.LookupString(-337297577);
        if (modelObject is RebarGroup)
            return ResourceStrings.LookupString(-337297476);
        if (modelObject is CurvedRebarGroup)
            return ResourceStrings.LookupString(-337297496);
        if (modelObject is CircleRebarGroup)
            return ResourceStrings.LookupString(-337297516);
        if (modelObject is RebarMesh)
            return ResourceStrings.LookupString(-337297535);
        if (modelObject is RebarStrand)
            return ResourceStrings.LookupString(-337297428);
        if (modelObject is RebarSet)
            return ResourceStrings.LookupString(-337297447);
        if (modelObject is RebarEndDetailModifier)
            return ResourceStrings.LookupString(-337297461);
        if (modelObject is RebarPropertyModifier)
            return ResourceStrings.LookupString(-337297870);
        if (modelObject is Grid)
            return ResourceStrings.LookupString(-337297896);
        if (modelObject is RadialGrid)
            return ResourceStrings.LookupString(-337297914);
        if (modelObject is GridPlane)
            return ResourceStrings.LookupString(-337297801);
        if (modelObject is GridCylindricalSurface)
            return ResourceStrings.LookupString(-337297817);
        if (modelObject is Assembly assembly)
        {
            // Only steel, precast and in-situ assemblies have a name; any other assembly type
            // gives an empty string.
            switch (assembly.GetAssemblyType())
            {
                case Assembly.AssemblyTypeEnum.STEEL_ASSEMBLY:
                    return ResourceStrings.LookupString(-337297852);
                case Assembly.AssemblyTypeEnum.PRECAST_ASSEMBLY:
                    return ResourceStrings.LookupString(-337297744);
                case Assembly.AssemblyTypeEnum.IN_SITU_ASSEMBLY:
                    return ResourceStrings.LookupString(-337297762);
            }
            return string.Empty;
        }
        if (modelObject is SurfaceTreatment)
            return ResourceStrings.LookupString(-337297781);
        if (modelObject is SurfaceObject)
            return ResourceStrings.LookupString(-337297678);
        // An empty name makes LookupUnitSetting miss in _adUnits and use the heuristic.
        return string.Empty;
    }

    /// <summary>
    /// For model objects the key is the runtime type name, otherwise item.ToString(). A new key
    /// gets the current count, so indexes run 0, 1, 2 in the order keys are first seen. For
    /// example, "String" gives 0, then "Double" gives 1, and "String" again gives 0.
    /// </summary>
    public static int GetOrAddIndex<T>(Dictionary<string, int> collector, T item)
    {
        string strKey;
        var mo = item as ModelObject;
        if (mo != null)
            strKey = mo.GetType().Name;
        else
            strKey = item.ToString();
        if (!collector.ContainsKey(strKey))
            collector[strKey] = collector.Count;
        return collector?[strKey] ?? -1;
    }

    private static string fixUnicodeCharacters(string input)
    {
        // Matches of the resource pattern are removed; UploadAttribute applies this to unit labels
        // before storing them.
        return System.Text.RegularExpressions.Regex.Replace(input, ResourceStrings.LookupString(-337297698), "");
    }
#endregion

    /// <summary>
    /// Holds one property converted for export: the name, a data type, the unit label (exposed as
    /// object type), a unit type, a display unit and the formatted value. ToXElement writes these
    /// out as indexes into the shared tables.
    /// </summary>
    public sealed class UploadAttribute : IDisposable
    {
        /// <summary>
        /// Values with this unit type are treated as dates given as seconds since 1970 and exported
        /// as text.
        /// </summary>
        private const dotdiaUnitTypes_e DateUnitType = (dotdiaUnitTypes_e)401;

        private string _name;
        private DataType _dataType;
        private string _unitString;
        private dotdiaUnitTypes_e _unitType;
        private DisplayUnit _displayUnit;
        private string _value;

        private bool disposed = false;

        /// <summary>
        /// Creates an attribute from a property key, its data type, unit label and value
        /// </summary>
        /// <param name="key">From hash table</param>
        /// <param name="dataType">Value data type from c#</param>
        /// <param name="unitString">string of unit from hash table</param>
        /// <param name="inValue">Any value of any type</param>
        public UploadAttribute(string key, DataType dataType, string unitString, string inValue)
        {
            // The order of these steps matters. The unit type must be set before mapDataType,
            // ToDisplayUnit and convertValueToSystem read it, and the data type must be set before
            // SetValue branches on it.
            Name = key;
            SetObjectType(fixUnicodeCharacters(unitString));
            // The unit type is looked up by the property key, not by the unit label passed in.
            SetUnitType(GetUnitTypeByName(key));
            SetDataType(mapDataType(dataType));
            SetDisplayUnit(ToDisplayUnit(GetUnitType()));
            SetValue(convertValueToSystem(inValue, GetUnitType(), key));
        }

        private DataType mapDataType(DataType dataType)
        {
            // Forcing String stops SetValue from parsing a formatted date as a double.
            if (GetUnitType() == DateUnitType)
                return DataType.String;
            return dataType;
        }

        private string convertValueToSystem(string inValue, dotdiaUnitTypes_e unitType, string key)
        {
            // Values of every other unit type pass through unchanged.
            if (unitType != DateUnitType)
                return inValue;
            return formatDate(inValue, key);
        }

        private static string formatDate(string inValue, string key)
        {
            UploadRecord2 unitData;
            // A missing entry leaves unitData at its default, and the Comment check below then
            // keeps the default format.
            _userDefAdUnit.TryGetValue(key, out unitData);
            // The value must parse as an Int32 or Convert throws. For example, "86400" becomes 2
            // January 1970 at midnight.
            DateTime date = new DateTime(1970, 1, 1).AddSeconds(Convert.ToInt32(inValue));
            string result = date.ToString(ResourceStrings.LookupString(-337302886));
            if (unitData.Comment != null)
            {
                // A user-defined comment is used as the date format only if it contains exactly
                // two 'M' or 'm' characters, after one resource substring in it is replaced.
                if (unitData.Comment.Count(c => c == 'M' || c == 'm') == 2)
                    result = date.ToString(unitData.Comment.Replace(ResourceStrings.LookupString(-337302901), ResourceStrings.LookupString(-337302909)));
            }
            return result;
        }

        public XElement ToXElement(bool internalUse)
        {
            XElement attribute = new XElement(ResourceStrings.LookupString(-337323574));
            // Internal attributes pass the name through fromTeklaInternalKey; external ones keep
            // it as given.
            attribute.Add(new XAttribute(ResourceStrings.LookupString(-337320939), internalUse ? fromTeklaInternalKey(Name) : Name));
            // The data type and unit label are written as indexes from the static tables, so they
            // only mean something together with those tables.
            attribute.Add(new XAttribute(ResourceStrings.LookupString(-337302789), GetOrAddIndex(DataTypeIndexes, Enum.GetName(typeof(DataType), GetDataType()))));
            attribute.Add(new XAttribute(ResourceStrings.LookupString(-337337760), GetValue()));
            attribute.Add(new XAttribute(ResourceStrings.LookupString(-337302801), GetOrAddIndex(UnitLabelIndexes, GetObjectType())));
            // Only internal attributes carry a display-unit index.
            if (internalUse)
                attribute.Add(new XAttribute(ResourceStrings.LookupString(-337302815), GetOrAddIndex(DisplayUnitIndexes, Enum.GetName(typeof(DisplayUnit), GetDisplayUnit()))));
            return attribute;
        }

        public string Name { get => _name; private set => _name = value; }

        public DataType GetDataType()
        {
            return _dataType;
        }

        private void SetDataType(DataType value)
        {
            _dataType = value;
        }

        public string GetObjectType()
        {
            return _unitString;
        }

        private void SetObjectType(string value)
        {
            _unitString = value;
        }

        public dotdiaUnitTypes_e GetUnitType()
        {
            return _unitType;
        }

        private void SetUnitType(dotdiaUnitTypes_e value)
        {
            _unitType = value;
        }

        public DisplayUnit GetDisplayUnit()
        {
            return _displayUnit;
        }

        private void SetDisplayUnit(DisplayUnit value)
        {
            _displayUnit = value;
        }

        public string GetValue()
        {
            return _value;
        }

        private void SetValue(string inValue)
        {
            // For doubles, a failed TryParse leaves 0, so unparsable text is exported as a
            // formatted zero. The number is formatted for the attribute's unit type.
            if (GetDataType() == DataType.Double)
            {
                double outValue;
                double.TryParse(inValue, out outValue);
                _value = UnitHelper.FormatDoubleUnitValue(outValue, GetUnitType(), false);
            }
            else _value = inValue;
        }

        public void Dispose()
        {
            // Disposal only drops the stored value. The name and unit fields stay readable, but
            // GetValue returns null afterwards.
            Dispose4(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose4(bool disposing)
        {
            // Repeated calls do nothing after the first one.
            if (disposed)
                return;

            _value = null;

            disposed = true;
        }
    }
}
