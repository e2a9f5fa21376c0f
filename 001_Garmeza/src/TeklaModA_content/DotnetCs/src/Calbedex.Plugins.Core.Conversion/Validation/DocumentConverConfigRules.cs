using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;

internal static class PluginFileValidation
{
    public static IRuleBuilderOptionsConditions<T, PluginWeb_File> ValidateProperties<T>(this IRuleBuilder<T, PluginWeb_File> builder, UploadPluginBase plugin)
    {
        return builder.Custom((def, context) =>
        {
            foreach (var property in def.Properties)
            {
                var iValidator = plugin.GetUploadState2().Find(v => v.GetPropertyDefinitionId() == property.PropertyDefinitionMasterID);
                if (iValidator == null)
                    continue;

                var isValid = iValidator.IsPropertyValueValid(def, property, out var errMsg);
                if (!isValid)
                {
                    context.AddFailure(string.Format(ResourceStrings.LookupString(-337319017),
                        def.NativeFileGuid,
                        property?.PropertyDefinitionMasterID,
                        property?.PropertyName,
                        errMsg));
                    Logger.LogError($"One of the whole file {def.NativeCadName} properties - {property?.PropertyName} - is not valid because {errMsg}", null);
                }
            }
        });
    }
}
