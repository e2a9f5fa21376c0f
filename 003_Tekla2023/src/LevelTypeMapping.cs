/// <summary>
/// Two extension methods convert between Allocation.LevelUserTypeEnum and LevelCode, one case per
/// member. The pairs match by name except that Mezzanin maps to Mezzanine. Invalid maps to Invalid
/// and stays distinct from Unknown. In either direction, any value not listed, such as an integer
/// cast to the enum, falls through to Unknown. So a round trip keeps every listed member but turns
/// an unlisted value into Unknown.
/// </summary>
internal static class LevelTypeMapping
{
    /// <summary>
    /// Converts the <see cref="Allocation.LevelUserTypeEnum"/> to a <see cref="LevelCode"/>.
    /// </summary>
    /// <param name="levelType">The LevelType.</param>
    /// <returns>The <see cref="LevelCode"/>.</returns>
    public static LevelCode ToLevelCode(this Allocation.LevelUserTypeEnum levelType)
    {
        switch (levelType)
        {
        case Allocation.LevelUserTypeEnum.Invalid:
            return LevelCode.Invalid;
        case Allocation.LevelUserTypeEnum.Unknown:
            return LevelCode.Unknown;
        case Allocation.LevelUserTypeEnum.Normal:
            return LevelCode.Normal;
        case Allocation.LevelUserTypeEnum.InsertedStorey:
            return LevelCode.InsertedStorey;
        case Allocation.LevelUserTypeEnum.TopStorey:
            return LevelCode.TopStorey;
        case Allocation.LevelUserTypeEnum.Mezzanin:
            return LevelCode.Mezzanine;
        case Allocation.LevelUserTypeEnum.CrawlSpace:
            return LevelCode.CrawlSpace;
        case Allocation.LevelUserTypeEnum.Parterre:
            return LevelCode.Parterre;
        default:
            return LevelCode.Unknown;
        }
    }

    /// <summary>
    /// Converts the <see cref="LevelCode"/> to an <see cref="Allocation.LevelUserTypeEnum"/>.
    /// </summary>
    /// <param name="levelCode">The LevelCode.</param>
    /// <returns>The <see cref="Allocation.LevelUserTypeEnum"/>.</returns>
    public static Allocation.LevelUserTypeEnum ToLevelUserType(this LevelCode levelCode)
    {
        switch (levelCode)
        {
        case LevelCode.Invalid:
            return Allocation.LevelUserTypeEnum.Invalid;
        case LevelCode.Unknown:
            return Allocation.LevelUserTypeEnum.Unknown;
        case LevelCode.Normal:
            return Allocation.LevelUserTypeEnum.Normal;
        case LevelCode.InsertedStorey:
            return Allocation.LevelUserTypeEnum.InsertedStorey;
        case LevelCode.TopStorey:
            return Allocation.LevelUserTypeEnum.TopStorey;
        case LevelCode.Mezzanine:
            return Allocation.LevelUserTypeEnum.Mezzanin;
        case LevelCode.CrawlSpace:
            return Allocation.LevelUserTypeEnum.CrawlSpace;
        case LevelCode.Parterre:
            return Allocation.LevelUserTypeEnum.Parterre;
        default:
            return Allocation.LevelUserTypeEnum.Unknown;
        }
    }
}
