/*
 * Re-encodes the image bytes in a memory stream as PNG and returns them, or returns null when
 * ImageSharp detects no format.
 */
using SixLabors.ImageSharp;

internal static class ImageConverter2
{
   internal static byte[] ConvertToPng(System.IO.MemoryStream memoryStream)
   {
      System.IO.MemoryStream newMemoryStream = default;

      if (Image.DetectFormat(memoryStream) != null)
      {
         using var image = Image.Load(memoryStream);
         System.IO.MemoryStream mimicMemoryStream = new System.IO.MemoryStream();

         image.SaveAsPng(mimicMemoryStream);
         newMemoryStream = mimicMemoryStream;

         return newMemoryStream.ToArray();
      }

      return null;
   }
}
