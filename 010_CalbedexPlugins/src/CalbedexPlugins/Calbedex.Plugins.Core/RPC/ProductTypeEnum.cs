/*
 * CalbedexBuild is 0 and therefore the default product type.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum ProductTypeEnum
{
    CalbedexBuild = 0,
    CalbedexFM = 1,
    CalbedexApartment = 2
}
