/*
 * Converts plugin folder and label data into item models and tags, formats metric and imperial
 * lengths and areas as display text, and wraps a few reflection checks. ItemMapper copies a
 * folder's name, write flag, id, optional parent id and two metadata id lists onto a new
 * ItemModel. UnitFormatter takes lengths in meters. Below 5000 they stay unscaled, or show as feet
 * and inches in imperial mode, and larger values switch to kilometers or miles. Its unit suffixes,
 * separator, sign and templates come from ResourceStrings lookups.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

internal static class ItemMapper
{
    internal static ItemModel MapItem(Folder folder)
    {
        // A null folder maps to null rather than throwing.
        if (folder == null)
            return null;

        ItemModel result = new ItemModel
        {
            Name = folder.Name
        };

        result.SetEnabled(folder.CanWrite);
        result.SetPrimary((LongId)folder.Id);

        Nullable<long> pID = folder.ParentID;

        // The secondary key stays null when ParentID has no value; only a present parent id is
        // cast to LongId.
        LongId? value = default(LongId?);
        if (pID.HasValue)
            value = new LongId?((LongId)pID.Value);
        result.SetSecondary(value);

        // Required drawing metadata goes to the item list and required model metadata to the
        // history list.
        result.SetItems(IdConversionExtensions.ToIdList(folder.RequiredDrawingMetadata));
        result.SetHistory(IdConversionExtensions.ToIdList(folder.RequiredModelMetadata));

        return result;
    }
}

public sealed class ItemCollection
{
    public readonly List<FolderTag> Items;

    /// <summary>
    /// Builds one FolderTag per label in the same order, with each label's text as the room id and
    /// its value as the level id.
    /// </summary>
    public ItemCollection(List<PluginLabelData> labels)
    {
        Items = labels.Select(label =>
        {
            FolderTag tag = new FolderTag();
            tag.SetRoomUniqueId(label.GetLabel());
            tag.SetLevelUniqueId(label.GetValue());
            return tag;
        }).ToList();
    }
}

internal sealed class UnitFormatter
{
    /// <summary>
    /// Indexed by the remainder of eighths of an inch, 0 to 7; index 0 is empty so whole inches get
    /// no fraction text.
    /// </summary>
    private static readonly string[] Fractions = new string[]
    {
        string.Empty,
        ResourceStrings.LookupString(-337285787),
        ResourceStrings.LookupString(-337285794),
        ResourceStrings.LookupString(-337285802),
        ResourceStrings.LookupString(-337285809),
        ResourceStrings.LookupString(-337285817),
        ResourceStrings.LookupString(-337285704),
        ResourceStrings.LookupString(-337285712),
        string.Empty
    };

    private static readonly double MetersPerFoot = 0.3048;
    /// <summary>
    /// About 39.37 inches per meter.
    /// </summary>
    private static readonly double InchesPerMeter = 12d / MetersPerFoot;

    /// <summary>
    /// Rounds once, to whole eighths of an inch, then splits the count. For 1 m, 8 × 39.37 ≈ 314.96
    /// rounds to 315, so 315 / 96 = 3 feet, 315 / 8 = 39 and 39 % 12 = 3 inches, and 315 % 8 = 3
    /// selects the fraction slot. The sign is handled apart from the magnitude; the prefix is empty
    /// only for strictly positive input, so zero also gets the looked-up sign string.
    /// </summary>
    public static string FormatFeetInches(double meters)
    {
        long eighths = (long)Math.Round(8d * InchesPerMeter * Math.Abs(meters));
        long feet = eighths / 96L;
        long inches = eighths / 8L % 12L;
        long fraction = eighths % 8L;
        string fractionText = Fractions[fraction];
        string sign = meters > 0d ? string.Empty : ResourceStrings.LookupString(-337329153);
        return string.Format(ResourceStrings.LookupString(-337285719), sign, feet, inches, fractionText);
    }

    public static double KilometersToMiles(double kilometers)
    {
        // Divides by the kilometers in a mile, so 16.09344 km gives 10.
        return kilometers / 1.6093440055847168;
    }

    /// <summary>
    /// Both values share one unit. If either is under 5000 both stay unscaled, as meters or as feet
    /// and inches, so 3000 and 8000 show as 3000 and 8000 with one suffix rather than mixing units.
    /// </summary>
    public static string FormatDistance(bool metric, double first, double second, string format)
    {
        string separator = ResourceStrings.LookupString(-337375690);
        if (metric)
        {
            if (first < 5000d || second < 5000d)
            {
                return Math.Round(first).ToString(format) + separator + Math.Round(second).ToString(format) + ResourceStrings.LookupString(-337285737);
            }
            return Math.Round(first / 1000d).ToString(format) + separator + Math.Round(second / 1000d).ToString(format) + ResourceStrings.LookupString(-337285752);
        }
        if (first < 5000d || second < 5000d)
        {
            return FormatImperial(first) + separator + FormatImperial(second);
        }
        // Inputs are in meters, so they are divided by 1000 before the kilometer-to-mile
        // conversion.
        return Math.Round(KilometersToMiles(first / 1000d)).ToString(format) + separator + Math.Round(KilometersToMiles(second / 1000d)).ToString(format) + ResourceStrings.LookupString(-337285758);
    }

    public static string FormatImperial(double meters)
    {
        return FormatFeetInches(meters);
    }

    public static string FormatArea(double squareMeters, CultureInfo culture)
    {
        // One square meter is about 10.7639 square feet, shown as 10.764 after rounding to three
        // places.
        double squareFeet = Math.Round(squareMeters / (MetersPerFoot * MetersPerFoot), 3);
        return string.Format(ResourceStrings.LookupString(-337285644), squareFeet.ToString(culture));
    }

    /// <summary>
    /// small matters only in metric mode, where the value is scaled by 1000 and formatted with a
    /// looked-up pattern; imperial mode ignores it.
    /// </summary>
    public static string FormatDistanceWithUnits(bool metric, double value, string format, bool small)
    {
        if (metric)
        {
            if (small)
            {
                return Math.Round(value * 1000d).ToString(ResourceStrings.LookupString(-337285654)) + ResourceStrings.LookupString(-337285661);
            }
            if (value < 5000d)
            {
                return Math.Round(value).ToString(format) + ResourceStrings.LookupString(-337285737);
            }
            return Math.Round(value / 1000d).ToString(format) + ResourceStrings.LookupString(-337285752);
        }
        if (value < 5000d)
        {
            return FormatFeetInches(value);
        }
        return Math.Round(KilometersToMiles(value / 1000d)).ToString(format) + ResourceStrings.LookupString(-337285758);
    }

    public static string FormatOptional(bool metric, double? value)
    {
        // A missing value gives an empty string; metric values use a looked-up numeric format and
        // are not rounded to whole units.
        if (value.HasValue)
        {
            if (metric)
            {
                return value.Value.ToString(ResourceStrings.LookupString(-337285675)) + ResourceStrings.LookupString(-337285737);
            }
            return FormatImperial(value.Value);
        }
        return string.Empty;
    }

    /// <summary>
    /// 1 m gives about 39.37.
    /// </summary>
    public static double MetersToInches(double meters)
    {
        return meters * InchesPerMeter;
    }
}

internal static class TypeExtensions
{
    public static bool IsClassType(this Type type)
    {
        return type.IsClass;
    }

    public static bool IsGenericType(this Type type)
    {
        return type.IsGenericType;
    }

    public static bool IsEnumType(this Type type)
    {
        return type.IsEnum;
    }

    public static bool IsArrayType(this Type type)
    {
        return type.IsArray;
    }

    public static bool IsPublicType(this Type type)
    {
        return type.IsPublic;
    }

    /// <summary>
    /// Throws IndexOutOfRangeException for a non-generic type, whose argument array is empty.
    /// </summary>
    public static Type GetFirstGenericArgument(this Type type)
    {
        return type.GetGenericArguments()[0];
    }

    /// <summary>
    /// Returns only public instance members; static and non-public ones are left out.
    /// </summary>
    public static IEnumerable<PropertyInfo> GetPublicProperties(this Type type)
    {
        return type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
    }

    public static IEnumerable<FieldInfo> GetPublicFields(this Type type)
    {
        return type.GetFields(BindingFlags.Instance | BindingFlags.Public);
    }
}
