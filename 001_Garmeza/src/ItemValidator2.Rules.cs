using FluentValidation;

// The rules of ItemValidator2 that its constructor adds with When(...): AddStrictModeRules for a package in strict
// mode (schema file present and not truncated), AddVersionAndCountRules for a package without model upload settings
// (version, counts not negative), AddPlacementRules for one with them (the drawing placement: external id, position
// and axes; with a scale, a positive scale and axes of some length). The messages are the cached formatters of ItemRuleCache.
internal sealed partial class ItemValidator2
{
    private void AddStrictModeRules()
    {
        ItemRuleCache cache = ItemRuleCache.Instance;
        RuleFor((AssetItem item) => item.schemaFileContent).NotNull().WithMessage(ItemRuleCache.DefaultMessageCache ?? (ItemRuleCache.DefaultMessageCache = cache.GetDefaultMessage));
        RuleFor((AssetItem item) => item.schemaFileContent).Must(ItemRuleCache.MinimumLengthCache ?? (ItemRuleCache.MinimumLengthCache = cache.HasMinimumLength))
            .When((AssetItem item) => item.schemaFileContent != null).WithMessage(ItemRuleCache.TerLengthCache ?? (ItemRuleCache.TerLengthCache = cache.FormatTerWithLength));
        RuleFor((AssetItem item) => item.schemaFileName).NotEmpty().WithMessage(ItemRuleCache.TerLabelCache ?? (ItemRuleCache.TerLabelCache = cache.BuildTerLabel));
        RuleFor((AssetItem item) => item.pluginDirectory).NotEmpty().When(ItemRuleCache.HasTetCache ?? (ItemRuleCache.HasTetCache = cache.HasTetValue))
            .WithMessage(ItemRuleCache.TerNoteCache ?? (ItemRuleCache.TerNoteCache = cache.BuildTerNote));
    }

    private void AddVersionAndCountRules()
    {
        ItemRuleCache cache = ItemRuleCache.Instance;
        RuleFor((AssetItem item) => item.schemaFileVersion).Must((AssetItem item, string version) => (ItemRuleCache.HasTeuCache ?? (ItemRuleCache.HasTeuCache = cache.HasTeuValue))(item))
            .WithMessage(ItemRuleCache.TerCodeCache ?? (ItemRuleCache.TerCodeCache = cache.BuildTerCode));
        When(ItemRuleCache.IsTezMissingAltCache ?? (ItemRuleCache.IsTezMissingAltCache = cache.IsTezMissingAlt), () =>
        {
            RuleFor((AssetItem item) => item.typeCompositions).GreaterThanOrEqualTo(0).WithMessage(ItemRuleCache.TerTitleCache ?? (ItemRuleCache.TerTitleCache = cache.FormatTerWithDate));
            RuleFor((AssetItem item) => item.typeExtensions).GreaterThanOrEqualTo(0).WithMessage(ItemRuleCache.TerSummaryCache ?? (ItemRuleCache.TerSummaryCache = cache.FormatTerWithRange));
            RuleFor((AssetItem item) => item.typeMain).GreaterThanOrEqualTo(0).WithMessage(ItemRuleCache.TerDetailCache ?? (ItemRuleCache.TerDetailCache = cache.FormatTerWithCount));
        });
    }

    private void AddPlacementRules()
    {
        ItemRuleCache cache = ItemRuleCache.Instance;
        When(ItemRuleCache.HasTezCache ?? (ItemRuleCache.HasTezCache = cache.HasTez), () =>
        {
            RuleFor((AssetItem item) => item.modelUploadSettings.Description).NotEmpty().WithMessage(ItemRuleCache.TerRefCache ?? (ItemRuleCache.TerRefCache = cache.BuildTerRef));
            RuleFor((AssetItem item) => item.modelUploadSettings.PrimaryLevel).NotNull().WithMessage(ItemRuleCache.TerOwnerCache ?? (ItemRuleCache.TerOwnerCache = cache.BuildTerOwner));
            RuleFor((AssetItem item) => item.modelUploadSettings.SecondaryLevel).NotNull().WithMessage(ItemRuleCache.TerDateCache ?? (ItemRuleCache.TerDateCache = cache.BuildTerDate));
            RuleFor((AssetItem item) => item.modelUploadSettings.TertiaryLevel).NotNull().WithMessage(ItemRuleCache.TerPathCache ?? (ItemRuleCache.TerPathCache = cache.BuildTerPath));
            When(ItemRuleCache.HasQwqCache ?? (ItemRuleCache.HasQwqCache = cache.HasQwq), () =>
            {
                RuleFor((AssetItem item) => item.modelUploadSettings).Must((ModelUploadSettings settings) => settings.GetRatio() > 0.0)
                    .WithMessage(ItemRuleCache.TerRevisionCache ?? (ItemRuleCache.TerRevisionCache = cache.BuildTerRevision));
                RuleFor((AssetItem item) => item.modelUploadSettings.SecondaryLevel).Must((Vector3D? axis) => axis == null || HasLength(axis.Value))
                    .WithMessage(ItemRuleCache.TerAuthorCache ?? (ItemRuleCache.TerAuthorCache = cache.BuildTerAuthor));
                RuleFor((AssetItem item) => item.modelUploadSettings.TertiaryLevel).Must((Vector3D? axis) => axis == null || HasLength(axis.Value))
                    .WithMessage(ItemRuleCache.TerCommentCache ?? (ItemRuleCache.TerCommentCache = cache.BuildTerComment));
            });
        });
    }

    private static bool HasLength(Vector3D axis)
    {
        return axis.X != 0.0 || axis.Y != 0.0 || axis.Z != 0.0;
    }
}
