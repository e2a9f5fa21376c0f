using System;

/// <summary>
/// Вспомогательный класс для преобразования модели ProductItem в объект mv.
/// </summary>
internal static class ProductItemMapping
{
    /// <summary>
    /// Конвертирует объект ProductItem в mv.
    /// </summary>
    /// <param name="source">Исходный объект ProductItem.</param>
    /// <returns>Сконвертированный объект или null.</returns>
    public static mv ToProductDto(this Products.ProductItem source)
    {
        if (source == null)
        {
            return null;
        }

        var target = new mv();
        target.eza(ProductTypeMapping.fjx(source.Type));
        target.Name = source.Name;
        target.ezc(source.ItemId);
        target.eze(source.IsFavorite);
        target.ezg(source.PhotoUrl);
        target.ezi((long)source.SiteUserId);
        target.ezk(source.Blocked);
        target.ezm(source.LastUseDate);

        return target;
    }
}
