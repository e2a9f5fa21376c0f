using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

/// <summary>
/// The images that contours embed, as RenderWriter writes them to a page: PNG and JPEG go as they are, other formats
/// are converted to PNG (ImageConverter2 is the last fallback).
/// </summary>
internal static class ImageBatchProcessor
{
    private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

    private static readonly byte[] JpegSignature = { 0xFF, 0xD8, 0xFF };

    /// <summary>Whether the image data is in a format the page can't take as it is (neither PNG nor JPEG).</summary>
    public static bool IsUnsupportedImage(MemoryStream data)
    {
        byte[] bytes = data.ToArray();
        return !StartsWith(bytes, PngSignature) && !StartsWith(bytes, JpegSignature);
    }

    /// <summary>The image converted to PNG (the formats that Windows' imaging reads).</summary>
    public static byte[] ToImageBytes(MemoryStream data)
    {
        data.Position = 0;
        using (System.Drawing.Image image = System.Drawing.Image.FromStream(data))
        using (MemoryStream png = new MemoryStream())
        {
            image.Save(png, ImageFormat.Png);
            data.Position = 0;
            return png.ToArray();
        }
    }

    /// <summary>
    /// Makes the contours that embed the same image share one copy of it (a page writes each distinct image once) and tells
    /// whether the elements can be written to <paramref name="path"/>: there are elements and the folder exists.
    /// </summary>
    public static bool DeduplicateImages(string path, List<FormElement> elements)
    {
        Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
        foreach (Contour contour in elements.OfType<Contour>().Where(contour => contour.EmbeddedData != null))
        {
            string key = System.Convert.ToBase64String(contour.EmbeddedData);
            if (images.TryGetValue(key, out byte[] shared))
            {
                contour.EmbeddedData = shared;
            }
            else
            {
                images.Add(key, contour.EmbeddedData);
            }
        }
        return elements.Count > 0 && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path)));
    }

    private static bool StartsWith(byte[] bytes, byte[] signature)
    {
        return bytes.Length >= signature.Length && bytes.Take(signature.Length).SequenceEqual(signature);
    }
}
