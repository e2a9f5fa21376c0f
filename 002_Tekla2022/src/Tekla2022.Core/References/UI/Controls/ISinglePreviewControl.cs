/*
 * Supplies nineteen icons as WPF image sources, each loaded on first use from a resource name
 * looked up in StringPool and cached in its own static field. LoadImageFromResource opens the
 * resource through ResourceLoader, picks a PNG, GIF or ICO decoder from the name's ending and
 * returns the first frame. Any failure is logged and yields null, and because null is never kept
 * as a cached value, the accessor tries the load again on its next call.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

public static class ImageResources
{
    /// <summary>
    /// Each slot stays null until its accessor gets a non-null image, so the slots are independent
    /// and fill in any order.
    /// </summary>
    private static ImageSource _icon01;
    private static ImageSource _icon02;
    private static ImageSource _icon03;
    private static ImageSource _icon04;
    private static ImageSource _icon05;
    private static ImageSource _icon06;
    private static ImageSource _icon07;
    private static ImageSource _icon08;
    private static ImageSource _icon09;
    private static ImageSource _icon10;
    private static ImageSource _icon11;
    private static ImageSource _icon12;
    private static ImageSource _icon13;
    private static ImageSource _icon14;
    private static ImageSource _icon15;
    private static ImageSource _icon16;
    private static ImageSource _icon17;
    private static ImageSource _icon18;
    private static ImageSource _icon19;

    /// <summary>
    /// The ?? only loads when the slot is null; a failed load stores null again, so every call
    /// after a failure repeats the load and the logging.
    /// </summary>
    public static ImageSource Icon01() => _icon01 ?? (_icon01 = LoadImageFromResource(StringPool.GetString(744398149)));
    public static ImageSource Icon02() => _icon02 ?? (_icon02 = LoadImageFromResource(StringPool.GetString(744398191)));
    public static ImageSource Icon03() => _icon03 ?? (_icon03 = LoadImageFromResource(StringPool.GetString(744398233)));
    public static ImageSource Icon04() => _icon04 ?? (_icon04 = LoadImageFromResource(StringPool.GetString(744398213)));
    public static ImageSource Icon05() => _icon05 ?? (_icon05 = LoadImageFromResource(StringPool.GetString(744398257)));
    public static ImageSource Icon06() => _icon06 ?? (_icon06 = LoadImageFromResource(StringPool.GetString(744398301)));
    public static ImageSource Icon07() => _icon07 ?? (_icon07 = LoadImageFromResource(StringPool.GetString(744398281)));
    public static ImageSource Icon08() => _icon08 ?? (_icon08 = LoadImageFromResource(StringPool.GetString(744398325)));
    public static ImageSource Icon09() => _icon09 ?? (_icon09 = LoadImageFromResource(StringPool.GetString(744398305)));
    public static ImageSource Icon10() => _icon10 ?? (_icon10 = LoadImageFromResource(StringPool.GetString(744397323)));
    public static ImageSource Icon11() => _icon11 ?? (_icon11 = LoadImageFromResource(StringPool.GetString(744397365)));
    public static ImageSource Icon12() => _icon12 ?? (_icon12 = LoadImageFromResource(StringPool.GetString(744397403)));
    public static ImageSource Icon13() => _icon13 ?? (_icon13 = LoadImageFromResource(StringPool.GetString(744397377)));
    public static ImageSource Icon14() => _icon14 ?? (_icon14 = LoadImageFromResource(StringPool.GetString(744397417)));
    public static ImageSource Icon15() => _icon15 ?? (_icon15 = LoadImageFromResource(StringPool.GetString(744397457)));
    public static ImageSource Icon16() => _icon16 ?? (_icon16 = LoadImageFromResource(StringPool.GetString(744397491)));
    public static ImageSource Icon17() => _icon17 ?? (_icon17 = LoadImageFromResource(StringPool.GetString(744397525)));
    public static ImageSource Icon18() => _icon18 ?? (_icon18 = LoadImageFromResource(StringPool.GetString(744397562)));
    public static ImageSource Icon19() => _icon19 ?? (_icon19 = LoadImageFromResource(StringPool.GetString(744397598)));

    /// <summary>
    /// Can also be called directly with any resource name; each call decodes afresh and caches
    /// nothing itself.
    /// </summary>
    public static ImageSource LoadImageFromResource(string resourceName)
    {
        try
        {
            var stream = ResourceLoader.OpenResource(resourceName);
            BitmapDecoder decoder;

            // The name is lowercased before each EndsWith check, so extension matching ignores
            // case; the checks run in the order PNG, GIF, ICO.
            if (resourceName.ToLower().EndsWith(StringPool.GetString(744397582)))
                decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            else if (resourceName.ToLower().EndsWith(StringPool.GetString(744397573)))
                decoder = new GifBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            else if (resourceName.ToLower().EndsWith(StringPool.GetString(744397624)))
                decoder = new IconBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            else
                throw new ArgumentException(StringPool.GetString(744397614));

            // Only the first frame is returned, so an animated GIF or a multi-image ICO gives just
            // its first image.
            return decoder.Frames[0];
        }
        catch (Exception ex)
        {
            // This catch also receives the ArgumentException thrown above for an unsupported name,
            // so callers never see an exception, only null.
            Logger.LogFatal(StringPool.GetString(744397660), ex);
        }

        return null;
    }
}
