/*
 * Unit kinds numbered 0 to 17 without gaps; NoUnit is 0, so an unset field reads as having no
 * unit.
 */
namespace PluginCore.RPC
{
    public enum UnitTypeEnum
    {
        NoUnit = 0,
        Currency = 1,
        Length = 2,
        Mass = 3,
        Time = 4,
        Area = 5,
        Speed = 6,
        Filesize = 7,
        Percentage = 8,
        Custom = 9,
        Amount = 10,
        Volume = 11,
        Energy = 12,
        EnergyPerArea = 13,
        VolumePerArea = 14,
        HeatConsumption = 15,
        HeatConsumptionPerArea = 16,
        CultureDecimal = 17
    }

}
