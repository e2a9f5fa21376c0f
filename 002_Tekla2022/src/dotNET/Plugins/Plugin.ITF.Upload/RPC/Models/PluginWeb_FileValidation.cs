/*
 * Validates an uploaded file model with FluentValidation. The model must be non-null, its file
 * name present and its asset type a declared value other than None, and its IFC configuration must
 * be present when the type is IFC. Custom failure messages start with the file's native GUID and a
 * pooled separator, followed by a localized reason. Each message or condition delegate is built on
 * first use from the shared MessageHandlers instance and cached in a static field, so later
 * validator instances reuse it.
 */
using System;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;

internal sealed class PluginWebFileValidator : EntityValidator2<PluginWeb_File>
{
    public PluginWebFileValidator()
    {
        // With Stop at class level, the remaining rules are skipped once a rule fails, so one call
        // reports the failures of a single rule only.
        base.ClassLevelCascadeMode = CascadeMode.Stop;
        base.RuleFor((PluginWeb_File file) => file).NotNull();
        // WithMessage configures only NotEmpty, the last validator in the chain, so NotNull keeps
        // the library's default text.
        base.RuleFor((PluginWeb_File file) => file.FileName).NotNull().NotEmpty().WithMessage(PluginWebFileValidator.MessageHandlers.GuidSuffixMessage ?? (PluginWebFileValidator.MessageHandlers.GuidSuffixMessage = new Func<PluginWeb_File, string>(PluginWebFileValidator.MessageHandlers.Instance.GetGuidWithSuffixS)));
        // IsInEnum rejects numbers outside the declared members with the default text. Only
        // NotEqual carries the custom message, which for None reads as the GUID, the separator and
        // the invalid-value text.
        base.RuleFor((PluginWeb_File file) => file.FileAssetType).IsInEnum().NotEqual(ResourceKind.None).WithMessage(PluginWebFileValidator.MessageHandlers.GuidSuffixMessageT ?? (PluginWebFileValidator.MessageHandlers.GuidSuffixMessageT = new Func<PluginWeb_File, string>(PluginWebFileValidator.MessageHandlers.Instance.GetGuidWithSuffixT)));
        // ApplyConditionTo.AllValidators makes the IFC test guard both NotNull and NotEmpty, so
        // files of any other type may leave the configuration empty.
        base.RuleFor((PluginWeb_File file) => file.IFCConfiguration).NotNull().NotEmpty().When(PluginWebFileValidator.MessageHandlers.IfcCondition ?? (PluginWebFileValidator.MessageHandlers.IfcCondition = new Func<PluginWeb_File, bool>(PluginWebFileValidator.MessageHandlers.Instance.IsIfcAssetType)), ApplyConditionTo.AllValidators).WithMessage(PluginWebFileValidator.MessageHandlers.GuidSuffixMessageU ?? (PluginWebFileValidator.MessageHandlers.GuidSuffixMessageU = new Func<PluginWeb_File, string>(PluginWebFileValidator.MessageHandlers.Instance.GetGuidWithSuffixU)));
    }

    [Serializable]
    private sealed class MessageHandlers
    {
        public static Func<PluginWeb_File, string> GuidFormatter;
        public static Func<PluginWeb_File, string> GuidFormatterAlt;
        public static Func<PluginWeb_File, string> GuidSuffixMessage;
        public static Func<PluginWeb_File, string> GuidSuffixMessageT;
        public static Func<PluginWeb_File, bool> IfcCondition;
        public static Func<PluginWeb_File, string> GuidSuffixMessageU;
        public static readonly PluginWebFileValidator.MessageHandlers Instance = new PluginWebFileValidator.MessageHandlers();

        internal string FormatGuidAndMvt(PluginWeb_File file)
        {
            return string.Format(StringPool.GetString(744384715), file.NativeFileGuid, CommandFactory.Source);
        }

        internal string FormatGuid(PluginWeb_File file)
        {
            return string.Format(StringPool.GetString(744384715), file.NativeFileGuid, CommandFactory.Source);
        }

        internal string GetGuidWithSuffixS(PluginWeb_File file)
        {
            return file.NativeFileGuid + StringPool.GetString(744417011) + CommandFactory.MissingFile.GetText();
        }

        internal string GetGuidWithSuffixT(PluginWeb_File file)
        {
            return file.NativeFileGuid + StringPool.GetString(744417011) + CommandFactory.InvalidValue.GetText();
        }

        internal bool IsIfcAssetType(PluginWeb_File file)
        {
            return file.FileAssetType == ResourceKind.IFC;
        }

        internal string GetGuidWithSuffixU(PluginWeb_File file)
        {
            return file.NativeFileGuid + StringPool.GetString(744417011) + CommandFactory.MissingIfcSettings.GetText();
        }
    }
}
