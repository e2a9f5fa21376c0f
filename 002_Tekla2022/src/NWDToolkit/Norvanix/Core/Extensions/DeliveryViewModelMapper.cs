/*
 * Builds a BoxSource view model from an upload bundle. It splits the metadata by ID into
 * drawing-only, model-only and shared entries, maps each group with drawing and model flags, and
 * converts the bundle's files.
 */
using System.Collections.Generic;
using System.Linq;

internal static class BundleExtensions
{
    internal static BoxSource ToBundleModel(this UploadBundle bundle)
    {
        if (bundle == null)
        {
            return null;
        }

        // Membership is tested by ID with nested scans, so the cost grows with the product of the
        // two list sizes.
        List<MetadataRecord> drawingOnlyMetadata = bundle.DrawingMetadata
            .Where(drawing => bundle.ModelMetadata.All(model => model.ID != drawing.ID))
            .ToList();
        List<MetadataRecord> modelOnlyMetadata = bundle.ModelMetadata
            .Where(model => bundle.DrawingMetadata.All(drawing => drawing.ID != model.ID))
            .ToList();
        // Shared entries come from the drawing list, so for an ID found in both lists the drawing
        // record is the one mapped with both flags true.
        List<MetadataRecord> commonMetadata = bundle.DrawingMetadata
            .Where(drawing => bundle.ModelMetadata.Any(model => model.ID == drawing.ID))
            .ToList();

        // The result lists drawing-only entries first, then model-only, then shared. An ID that
        // repeats within one list stays repeated.
        List<IProjectInfo> metadata = new List<IProjectInfo>()
            .Concat(drawingOnlyMetadata.ConvertAll<IProjectInfo>(entry => MetadataMapper.Map(entry, true, false)))
            .Concat(modelOnlyMetadata.ConvertAll<IProjectInfo>(entry => MetadataMapper.Map(entry, false, true)))
            .Concat(commonMetadata.ConvertAll<IProjectInfo>(entry => MetadataMapper.Map(entry, true, true)))
            .ToList();

        var viewModel = new BoxSource();
        viewModel.SetStatusRequired(bundle.StatusRequired);
        viewModel.SetMetadata(metadata);
        // A null Files list leaves the files null rather than empty.
        viewModel.SetFiles(bundle.Files?.ConvertAll<Annotation>(FileModelExtensions.ToFileModel));

        return viewModel;
    }
}
