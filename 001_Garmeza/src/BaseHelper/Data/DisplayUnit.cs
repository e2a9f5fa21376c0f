namespace Calbedex.Plugins.Tekla.Upload
{
    /// <summary>
    /// The unit that a numeric attribute is shown in (TeklaAttributeExporter.ToDisplayUnit maps Tekla's unit labels to it).
    /// </summary>
    public enum DisplayUnit
    {
        None,
        DUT_CENTIMETERS,
        DUT_CENTIMETERS_TO_THE_FOURTH_POWER,
        DUT_CUBIC_CENTIMETERS,
        DUT_CUBIC_FEET,
        DUT_CUBIC_INCHES,
        DUT_CUBIC_METERS,
        DUT_CUBIC_MILLIMETERS,
        DUT_DECANEWTONS,
        DUT_DECIMAL_DEGREES,
        DUT_DECIMAL_FEET,
        DUT_DECIMAL_INCHES,
        DUT_FEET_FRACTIONAL_INCHES,
        DUT_INCHES_NEWTONS_TO_THE_FOURTH_POWER,
        DUT_KILOGRAMS_MASS,
        DUT_KILOGRAMS_MASS_PER_METER,
        DUT_KILOGRAMS_PER_CUBIC_METER,
        DUT_KILONEWTONS,
        DUT_KILONEWTONS_PER_CUBIC_METER,
        DUT_KIPS,
        DUT_METERS,
        DUT_MILLIMETERS,
        DUT_MILLIMETERS_TO_THE_FOURTH_POWER,
        DUT_NEWTONS,
        DUT_NEWTON_PER_CUBIC_METER,
        DUT_POUNDS_FORCE,
        DUT_POUNDS_FORCE_PER_CUBIC_FEET,
        DUT_RADIANS,
        DUT_SQUARE_CENTIMETERS,
        DUT_SQUARE_FEET,
        DUT_SQUARE_INCHES,
        DUT_SQUARE_METERS,
        DUT_SQUARE_MILLIMETERS,
        DUT_TONNES_MASS,
        DUT_TONNES_PER_CUBIC_METER
    }
}
