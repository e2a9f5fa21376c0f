/// <summary>
/// Maps each product enum value to the ProductKind of the same name; any other value falls back to
/// CalbedexBuild.
/// </summary>
internal static class ProductTypeMapping
{
    public static ProductKind ToProductType(this Products.ProductTypeEnum type) => type switch
    {
        Products.ProductTypeEnum.CalbedexFM => ProductKind.CalbedexFM,
        Products.ProductTypeEnum.CalbedexApartment => ProductKind.CalbedexApartment,
        Products.ProductTypeEnum.CalbedexBuild => ProductKind.CalbedexBuild,
        _ => ProductKind.CalbedexBuild,
    };
}
