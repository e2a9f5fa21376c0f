using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// The images that RenderWriter embeds: PNG and JPEG data go in as they are, any other image that GDI+ reads
/// (BMP, GIF, TIFF, ...) is converted to PNG first. Both calls leave the stream at its start for the next reader.
/// </summary>
internal static class ImageBatchProcessor
{
    public static bool IsUnsupportedImage(Stream stream)
    {
        byte[] header = new byte[4];
        stream.Position = 0;
        int count = stream.Read(header, 0, header.Length);
        stream.Position = 0;
        bool isPng = count == 4 && header[0] == 0x89 && header[1] == 0x50 && header[2] == 0x4E && header[3] == 0x47;
        bool isJpeg = count >= 3 && header[0] == 0xFF && header[1] == 0xD8 && header[2] == 0xFF;
        return !isPng && !isJpeg;
    }

    public static byte[] ToImageBytes(Stream stream)
    {
        stream.Position = 0;
        try
        {
            using (Image image = Image.FromStream(stream))
            using (MemoryStream output = new MemoryStream())
            {
                image.Save(output, ImageFormat.Png);
                return output.ToArray();
            }
        }
        finally
        {
            stream.Position = 0;
        }
    }
}
