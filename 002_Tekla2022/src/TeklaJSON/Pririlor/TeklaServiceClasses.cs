/*
 * Fills a dropdown with entries and turns its selected key into a display value, and sets up
 * FluentValidation rules for FileUploadItem, handing its Record to BoxPropertyValidator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

static class BoxPropertyDropdownExtensions
{
    public static void BindEntries(this BoxPropertyDropdown boxPropertyDropdown, List<BoxPropertyDropdownEntry> entries)
    {
        // Entries are replaced before the key lookup, so if the lookup throws, the dropdown still
        // keeps the new entries.
        boxPropertyDropdown.Entries = entries;

        // Set the selected entry
        if (!string.IsNullOrEmpty(boxPropertyDropdown.SelectedKey))
        {
            // SingleOrDefault also throws if more than one entry has the selected key.
            var selectedEntry = entries.SingleOrDefault(x => x.Key == boxPropertyDropdown.SelectedKey);
            
            if (selectedEntry == null)
            {
                throw new ArgumentOutOfRangeException(nameof(boxPropertyDropdown.SelectedKey), $@"Error in {nameof(boxPropertyDropdown.SelectedKey)}");
            }

            var settedValue = selectedEntry.DisplayValue;

            boxPropertyDropdown.Value = settedValue;
        }
    }
}
internal sealed class EntityValidator : EntityValidator2<FileUploadItem>
{
    public EntityValidator()
    {
        RuleFor(x => x.GetNativeGuid() + "." + CommandFactory.ApplicationPropName.ToString()).NotNull().WithMessage("TODO");
        RuleFor(x => x.GetNativeGuid() + "." + CommandFactory.ObjectIDName.ToString()).NotNull().WithMessage("TODO");
        RuleFor(x => x.GetNativeGuid() + "." + CommandFactory.ObjectIDName.ToString()).NotNull().WithMessage("TODO");
        // FluentValidation's inheritance validator applies BoxPropertyValidator according to
        // Record's runtime type.
        RuleFor(x => x.Record).SetInheritanceValidator(v => v.Add(new BoxPropertyValidator()));
    }
}
