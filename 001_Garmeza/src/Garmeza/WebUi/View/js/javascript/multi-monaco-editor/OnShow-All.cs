/*
 * Gives lazily loaded, cached WPF images for logo, user-action and status icons read from embedded
 * resources. Each getter decodes its image on first use through DecodeImage, stores it in its own
 * static field and returns the stored instance after that. DecodeImage picks a decoder from the
 * file extension and returns the first frame. Failures are logged and give null, which is not
 * cached, so the next call tries to load again.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

/// <summary>
/// Each field below is filled by the getter with the same number. They start as null and are set
/// only after a decode succeeds.
/// </summary>
public static class IconCache
{
	private static ImageSource icon02;
	private static ImageSource icon01;
	private static ImageSource icon04;
	private static ImageSource icon03;
	private static ImageSource icon06;
	private static ImageSource icon05;
	private static ImageSource icon09;
	private static ImageSource icon10;
	private static ImageSource icon07;
	private static ImageSource icon08;
	private static ImageSource icon16;
	private static ImageSource icon15;
	private static ImageSource icon17;
	private static ImageSource icon18;
	private static ImageSource icon19;
	private static ImageSource icon13;
	private static ImageSource icon14;
	private static ImageSource icon11;
	private static ImageSource icon12;

	/// <summary>
	/// Small logo. Later calls skip decoding once the field is set.
	/// </summary>
	public static ImageSource GetIcon01()
	{
		ImageSource imageSource = icon01;
		if (imageSource == null)
		{
			// The temporary copy has no further effect; the decoded image is both stored and
			// returned.
			imageSource = DecodeImage("calbedex/logo.small.png");
			ImageSource imageSource2 = imageSource;
			icon01 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// Large logo, cached the same way as the small one.
	/// </summary>
	public static ImageSource GetIcon02()
	{
		ImageSource imageSource = icon02;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/logo.big.png");
			ImageSource imageSource2 = imageSource;
			icon02 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// First of the "insert-remark" images under images/users; GetIcon04 to GetIcon06 load its pin,
	/// part and grid variants.
	/// </summary>
	public static ImageSource GetIcon03()
	{
		ImageSource imageSource = icon03;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/insert-remark.png");
			ImageSource imageSource2 = imageSource;
			icon03 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon04()
	{
		ImageSource imageSource = icon04;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/insert-remark-pin.png");
			ImageSource imageSource2 = imageSource;
			icon04 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon05()
	{
		ImageSource imageSource = icon05;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/insert-remark-part.png");
			ImageSource imageSource2 = imageSource;
			icon05 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon06()
	{
		ImageSource imageSource = icon06;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/insert-remark-grid.png");
			ImageSource imageSource2 = imageSource;
			icon06 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// Images/users menu and settings images follow; GetIcon09 loads the search picture.
	/// </summary>
	public static ImageSource GetIcon07()
	{
		ImageSource imageSource = icon07;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/context-menu.png");
			ImageSource imageSource2 = imageSource;
			icon07 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon08()
	{
		ImageSource imageSource = icon08;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/settings.png");
			ImageSource imageSource2 = imageSource;
			icon08 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon09()
	{
		ImageSource imageSource = icon09;
		if (imageSource == null)
		{
			imageSource = DecodeImage("images/users/search-picture.png");
			ImageSource imageSource2 = imageSource;
			icon09 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// Status images start here, one full-size image per state (approved, partiallyApproved, empty,
	/// notApproved, notRelevant) across GetIcon10 to GetIcon14.
	/// </summary>
	public static ImageSource GetIcon10()
	{
		ImageSource imageSource = icon10;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/approved.png");
			ImageSource imageSource2 = imageSource;
			icon10 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon11()
	{
		ImageSource imageSource = icon11;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/partiallyApproved.png");
			ImageSource imageSource2 = imageSource;
			icon11 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon12()
	{
		ImageSource imageSource = icon12;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/empty.png");
			ImageSource imageSource2 = imageSource;
			icon12 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon13()
	{
		ImageSource imageSource = icon13;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/notApproved.png");
			ImageSource imageSource2 = imageSource;
			icon13 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon14()
	{
		ImageSource imageSource = icon14;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/notRelevant.png");
			ImageSource imageSource2 = imageSource;
			icon14 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// The ".icon.png" variants of the status images begin here, in a different order from the
	/// full-size ones: empty, notRelevant, approved, partiallyApproved, notApproved.
	/// </summary>
	public static ImageSource GetIcon15()
	{
		ImageSource imageSource = icon15;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/empty.icon.png");
			ImageSource imageSource2 = imageSource;
			icon15 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon16()
	{
		ImageSource imageSource = icon16;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/notRelevant.icon.png");
			ImageSource imageSource2 = imageSource;
			icon16 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon17()
	{
		ImageSource imageSource = icon17;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/approved.icon.png");
			ImageSource imageSource2 = imageSource;
			icon17 = imageSource2;
		}
		return imageSource;
	}

	public static ImageSource GetIcon18()
	{
		ImageSource imageSource = icon18;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/partiallyApproved.icon.png");
			ImageSource imageSource2 = imageSource;
			icon18 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// Last status icon variant; its field stays null while decoding fails.
	/// </summary>
	public static ImageSource GetIcon19()
	{
		ImageSource imageSource = icon19;
		if (imageSource == null)
		{
			imageSource = DecodeImage("calbedex/status/notApproved.icon.png");
			ImageSource imageSource2 = imageSource;
			icon19 = imageSource2;
		}
		return imageSource;
	}

	/// <summary>
	/// Opens the named embedded resource and decodes it with the decoder that matches its
	/// extension. Any exception is logged and null is returned, including one from opening the
	/// resource and the unknown-type error below.
	/// </summary>
	public static ImageSource DecodeImage(string icon)
	{
		try
		{
			BitmapDecoder bitmapDecoder = null;
			Stream stream = EmbeddedResourceLoader.OpenEmbeddedResource(icon);
			object decoder;
			// The extension check ignores case, so ".PNG" and ".png" both use the PNG decoder.
			if (icon.ToLower().EndsWith(".png"))
			{
				decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
			}
			else if (icon.ToLower().EndsWith(".gif"))
			{
				decoder = new GifBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
			}
			else
			{
				if (!icon.ToLower().EndsWith(".ico"))
				{
					// Only .png, .gif and .ico are accepted. This throw goes straight to the catch
					// below and ends as a logged null.
					throw new ArgumentException("Unknown Image type");
				}
				decoder = new IconBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
			}
			bitmapDecoder = (BitmapDecoder)decoder;
			// Only the first frame is used, so an animated GIF or a multi-size ICO gives a single
			// image.
			return bitmapDecoder.Frames[0];
		}
		catch (Exception ex)
		{
			Logger.LogError("Problem finding image", ex);
		}
		// Reached only after a logged failure; getters leave their field null, so the load is
		// tried again next time.
		return null;
	}
}
