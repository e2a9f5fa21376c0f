/*
 * Converts a service product item into a ModelRecord and returns null for a null item; each field
 * is copied across one by one, with the site user id cast to long.
 */
using System;

internal static class ProductItemMapper
{
	public static ModelRecord ToFavoriteItem(this ServiceRequest.ProductItem item)
	{
		if (item == null)
		{
			return null;
		}
		ModelRecord record = new ModelRecord();
		record.SetSource(SourceTypeConverter.Convert(item.Type));
		record.Name = item.Name;
		record.SetDescription(item.ItemId);
		record.SetIsVisible(item.IsFavorite);
		record.SetCode(item.PhotoUrl);
		record.SetSize((long)item.SiteUserId);
		record.SetIsLocked(item.Blocked);
		record.SetModified(item.LastUseDate);
		return record;
	}
}
