/*
 * Inserts a plugin component at the model origin whose attributes carry the export settings, first
 * filling in a default output file path when none is given. The settings are copied by reflection
 * before the single Insert call.
 */
using System;
using System.Reflection;
using Tekla.Structures.Model;
using Point = Tekla.Structures.Geometry3d.Point;

internal sealed class ComponentWriter
{
    public static void InsertExportComponent(Model model, IFCExportPlugin.PluginData data)
    {
        // Add a 0, 0, 0 mock part.
        ComponentInput input = new ComponentInput();
        input.AddOneInputPosition(new Point(0, 0, 0));
        Component component = new Component(input);
        component.Name = ResourceStrings.LookupString(-337302982);
        component.Number = -100000;
        component.LoadAttributesFromFile(ResourceStrings.LookupString(-337302998));

        // With no output file set, the path joins the model folder and the model name cut at its
        // first dot, so "Tower.db1" contributes "Tower".
        if (String.IsNullOrEmpty(data.OutputFile))
        {
            var path = model.GetInfo().ModelPath;
            var modelName = model.GetInfo().ModelName.Split(new char[] { '.' })[0];
            data.OutputFile = path + ResourceStrings.LookupString(-337303015) + modelName + ResourceStrings.LookupString(-337303035);
        }

        // Copy the public int and string fields of the plugin data onto the component attributes.
        var pdType = typeof(IFCExportPlugin.PluginData);
        var fieldsInfo = pdType.GetFields(BindingFlags.Public | BindingFlags.Instance);
        foreach (var field in fieldsInfo)
        {
            // Fields of any type other than int or string are skipped.
            switch (Type.GetTypeCode(field.FieldType))
            {
                case TypeCode.Int32:
                    ModelHelpers.SetIntAttribute(component, field.Name, (int)field.GetValue(data));
                    break;
                case TypeCode.String:
                    ModelHelpers.SetStringAttribute(component, field.Name, (string)field.GetValue(data));
                    break;
            }
        }

        // Insert comes last so the component carries every attribute set above.
        component.Insert();
    }
}
