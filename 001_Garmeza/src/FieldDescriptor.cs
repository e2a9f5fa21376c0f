/*
 * Describes one field by its CLR type, name, format name and category, with public flags for key,
 * generic and hidden fields plus a label, description and element type. The first constructor
 * derives the format name from a property kind and fixes the category to whole. The second takes
 * the format name, category and element type directly. GetGenericArgumentTypes reads the key and
 * value types when IsGeneric is set.
 */
using System;

internal sealed class FieldDescriptor
{
    private readonly Type _type;
    public string Name;
    public bool IsKey;
    public bool IsGeneric;
    public bool IsHidden;
    public FieldCategory Category;
    public string Label;
    public string Description;
    public Type ElementType;
    private string _formatName;

    public FieldDescriptor(Type type, string name, PropertyKind2 propertyKind, bool isKey = false)
    {
        _type = type;
        Category = FieldCategory.whole;
        IsKey = isKey;
        Name = name;
        // Each listed kind sets its format name and returns. Any other value falls through to the
        // exception, so an unmapped kind never yields a descriptor.
        switch (propertyKind)
        {
            default:
                break;
            case PropertyKind2.Enum:
                SetFormatName(ResourceStrings.LookupString(-337295724));
                return;
            case PropertyKind2.Binary:
                SetFormatName(ResourceStrings.LookupString(-337295734));
                return;
            case PropertyKind2.BinaryLink:
                SetFormatName(ResourceStrings.LookupString(-337299533));
                return;
            case PropertyKind2.Number:
                SetFormatName(ResourceStrings.LookupString(-337295474));
                return;
            case PropertyKind2.String:
                SetFormatName(ResourceStrings.LookupString(-337295616));
                return;
            case PropertyKind2.LargeString:
                SetFormatName(ResourceStrings.LookupString(-337361610));
                return;
            case PropertyKind2.Boolean:
                // Boolean and TadLink use the same lookup key, so they get the same format name.
                SetFormatName(ResourceStrings.LookupString(-337295374));
                return;
            case PropertyKind2.TadLink:
                SetFormatName(ResourceStrings.LookupString(-337295374));
                return;
            case PropertyKind2.Dictionary:
                SetFormatName(ResourceStrings.LookupString(-337284911));
                return;
        }
        throw new ArgumentException();
    }

    public FieldDescriptor(Type type, string name, string formatName, FieldCategory category, bool isKey = false, Type elementType = null)
    {
        _type = type;
        SetFormatName(formatName);
        Name = name;
        Category = category;
        IsKey = isKey;
        ElementType = elementType;
    }

    public Type GetFieldType()
    {
        return _type;
    }

    public Type[] GetGenericArgumentTypes()
    {
        if (!IsGeneric)
        {
            return new Type[0];
        }
        // Assumes at least two generic arguments; Dictionary<string, int>, for example, returns
        // {string, int}. Fewer arguments make the array index throw.
        Type keyType = GetFieldType().GetGenericArguments()[0];
        Type valueType = GetFieldType().GetGenericArguments()[1];
        return new[]
        {
            keyType,
            valueType
        };
    }

    public string GetFormatName()
    {
        return _formatName;
    }

    private void SetFormatName(string value)
    {
        _formatName = value;
    }
}
