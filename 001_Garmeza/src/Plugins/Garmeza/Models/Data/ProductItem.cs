/// <summary>
/// Methods for transforming <see cref="FmApiClient.ProductItem"/>
/// </summary>
internal static class ProductItemMapping
{
    /// <summary>
    /// Transforms a <see cref="FmApiClient.ProductItem"/> instance into
    /// an <see cref="ExportRecord"/> instance.
    /// </summary>
    /// <param name="productItem"></param>
    /// <returns></returns>
    public static ExportRecord ToProductModel(this FmApiClient.ProductItem productItem)
    {
        if (productItem == null) return null;

        ExportRecord model = new ExportRecord();
        model.SetOwner(ProductTypeExtensions.ToProductKind(productItem.Type));
        model.Name = productItem.Name;
        model.SetPath(productItem.ItemId);
        model.SetFlagged(productItem.IsFavorite);
        model.SetCategory(productItem.PhotoUrl);
        model.SetSize((long)productItem.SiteUserId);
        model.SetActive(productItem.Blocked);
        model.SetCreated(productItem.LastUseDate);

        return model;
    }
}
