/*
 * Uploads the archive of each export package that has a linked document or is in legacy mode, and
 * records a storage key on the asset at the same index. Keys are requested in one batch for the
 * document revision before any upload, then handed out in package order, so assets and packages
 * must be parallel lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileUploader = Calbedex.Plugins.Core.Client.BinaryStore.BinaryStoreService;

/// <summary>
/// Uploads the archives of exported packages and stores the received keys on the assets
/// </summary>
internal sealed class AssetWriter
{
    private readonly PluginDocument document;

    public AssetWriter(PluginDocument document)
    {
        this.document = document;
    }

    internal void WriteAssets(List<AssetItem> assets, List<ExportPackage> packages)
    {
        // Must match the test in the loop below, or the loop reads past the end of the keys or
        // leaves keys unused.
        int uploadCount = packages.Count(package => package.Documents.Any(reference => reference.IsLinked) || package.GetLegacyMode());
        List<string> keys = RequestUploadKeys(document.GetRevision(), uploadCount);
        UploadSpec spec = document.Context.CurrentTarget;
        FileUploader uploader = new FileUploader(spec.GetFilter(), TimeSpan.FromMinutes(20));

        // For packages linked, plain, legacy, two keys are requested: asset 0 gets keys[0] and
        // asset 2 gets keys[1].
        int keyIndex = 0;
        for (int i = 0; i < assets.Count; i++)
        {
            AssetItem asset = assets[i];
            ExportPackage package = packages[i];
            if (package.Documents.Any(reference => reference.IsLinked) || package.GetLegacyMode())
            {
                string archivePath = Path.Combine(package.WorkingDirectory, package.ArchiveFileName);
                string key = keys[keyIndex];
                byte[] content = File.ReadAllBytes(archivePath);
                string token = HashHelper.ComputeToken(content);
                uploader.Upload(content, Path.GetFileName(archivePath), key, token);
                asset.StorageKey = key;
                keyIndex++;
            }
        }
    }

    private List<string> RequestUploadKeys(long revision, int count)
    {
        IPluginWebApi webApi = PluginProvider.GetInstance().ProgramLink();
        return webApi.GetRowValues(revision, new RowIndex(count));
    }
}
