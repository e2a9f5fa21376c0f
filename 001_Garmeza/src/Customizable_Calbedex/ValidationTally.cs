using FluentValidation;

/// <summary>
/// Checks, after ExportUploader.ReserveUploadIds, that every package of an export holds the upload id reserved for it
/// (ExportUploader.ValidateTally, before the packages are uploaded).
/// </summary>
internal sealed class ValidationTally : EntityValidator2<AssetItem>
{
    public ValidationTally()
    {
        RuleFor((AssetItem item) => item.UploadId).NotEmpty().WithMessage((AssetItem item) => "No upload id was reserved for " + item.FileName + ".");
    }
}
