/*
 * Re-encodes image data held in a MemoryStream as PNG bytes, returning null when ImageSharp
 * reports no recognised format.
 */
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;

internal static class PngImageConverter
{
    internal static byte[] ConvertToPng(MemoryStream ms)
    {
        if (Image.DetectFormat(ms) != null)
        {
            using (var image = Image.Load(ms))
            {
                using (var pngMs = new MemoryStream())
                {
                    image.SaveAsPng(pngMs);
                    // ToArray copies the whole buffer whatever the stream position, so no rewind
                    // is needed.
                    return pngMs.ToArray();
                }
            }
        }

        return null;
    }
}
