using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class ComparisonReports
{
    public static void AppendMatchingReports(KeyValuePair<string, double> entry, List<DrawingStyle> styles, StringBuilder builder)
    {
        foreach (DrawingStyle style in styles)
        {
            double value = entry.Value;
            double? scale = style.GetScale();
            if (IsApproximatelyEqual(value, scale.Value))
            {
                builder.AppendLine(MessageCatalog.FromTextPair(BoxPropertyDropdownBuilder.FormatWithUnit(entry.Key, entry.Value), BoxPropertyDropdownBuilder.FormatWithUnit(style.Name, style.GetScale().Value)).ToPlainText());
            }
            if (entry.Key == style.Name)
            {
                builder.AppendLine(MessageCatalog.FromTextAndLabel(BoxPropertyDropdownBuilder.FormatWithUnit(entry.Key, entry.Value), BoxPropertyDropdownBuilder.FormatWithUnit(style.Name, style.GetScale().Value)).ToPlainText());
            }
        }
    }

    public static void AppendPairReports(KeyValuePair<string, double> entry, List<KeyValuePair<string, double>> others, StringBuilder builder)
    {
        foreach (KeyValuePair<string, double> other in others)
        {
            if (IsApproximatelyEqual(entry.Value, other.Value))
            {
                builder.AppendLine(MessageCatalog.FromLabelAndText(BoxPropertyDropdownBuilder.FormatWithUnit(entry.Key, entry.Value), BoxPropertyDropdownBuilder.FormatWithUnit(other.Key, other.Value)).ToPlainText());
            }
            if (entry.Key == other.Key)
            {
                builder.AppendLine(MessageCatalog.FromTextAndDetail(BoxPropertyDropdownBuilder.FormatWithUnit(entry.Key, entry.Value), BoxPropertyDropdownBuilder.FormatWithUnit(other.Key, other.Value)).ToPlainText());
            }
        }
    }

    public static bool IsApproximatelyEqual(double first, double second)
    {
        return Math.Round(Math.Abs(first - second), 5) < 0.2;
    }

    public static bool IsSameNamedValue(string firstName, double firstValue, string secondName, double secondValue)
    {
        if (Math.Round(Math.Abs(firstValue - secondValue), 3) != 0)
        {
            return false;
        }
        return firstName == secondName;
    }

    public static ModelCollections BuildModelUpload(IPluginWebApi api, ComponentContext context)
    {
        ModelCollections result = new ModelCollections();
        result.SetFolders(new List<Measurement>());
        result.SetItems(new List<DrawingStyle>());
        try
        {
            List<PluginWeb_File> files = context.Files;
            string nativeFileGuid = files.FirstOrDefault(file => file.IsModel())?.NativeFileGuid;
            ModelCollections details = api.GetProjectDetails(context.Query.ProjectId, nativeFileGuid);
            List<Measurement> folders = details.GetFolders();
            if (folders == null)
            {
                folders = new List<Measurement>();
            }
            details.SetFolders(folders);
            details.SetItems(details.GetItems() ?? new List<DrawingStyle>());
            result = details;
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337339597), ex);
            return result;
        }
        result.SetItems(result.GetItems() == null ? new List<DrawingStyle>() : result.GetItems().Where(style =>
        {
            if (style == null)
            {
                return false;
            }
            return style.GetScale().HasValue;
        }).ToList());
        result.SetFolders(result.GetFolders() ?? new List<Measurement>());
        return result;
    }

    public static string FindMatchingGuidName(ProjectSection section, PluginWeb_File file)
    {
        PluginWeb_Property property = file.GetPropertyIfExists((LongId)(-997L));
        if (property == null)
        {
            return null;
        }
        string selectedId = property.DropdownValue.SelectedEntry.Id;
        return section.GetItems().Find(record => record.Guid == selectedId)?.Title;
    }
}
