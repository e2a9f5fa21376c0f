/// <summary>
/// Maps FmApiClient product types to Document2 values. CalbedexFM maps to FM and CalbedexApartment
/// to Apartment; every other value, including CalbedexBuild and undefined enum values, maps to
/// Build.
/// </summary>
internal static class ProductTypeExtensions
{
    public static Document2 ToProductKind (this FmApiClient.ProductTypeEnum productType)
    {
        switch (productType)
        {
        case FmApiClient.ProductTypeEnum.CalbedexFM:
            return Document2.FM;
        case FmApiClient.ProductTypeEnum.CalbedexApartment:
            return Document2.Apartment;
        case FmApiClient.ProductTypeEnum.CalbedexBuild:
        default:
            return Document2.Build;
        }
    }
}
