/// <summary>
/// Converts a BuildingApiClient application type into its Flag product code. Unknown maps to 0,
/// each named Calbedex type and BraroBex map to the flag of the same name, and any other enum value
/// falls through to 0 as well.
/// </summary>
internal static class ApplicationTypeExtensions
{
	public static Flag ToProductCode(this BuildingApiClient.ApplicationTypeEnum applicationType)
	{
		switch (applicationType)
		{
		case BuildingApiClient.ApplicationTypeEnum.Unknown:
			return 0;
		case BuildingApiClient.ApplicationTypeEnum.CalbedexQA:
			return Flag.CalbedexQA;
		case BuildingApiClient.ApplicationTypeEnum.CalbedexBV:
			return Flag.CalbedexBV;
		case BuildingApiClient.ApplicationTypeEnum.CalbedexFM:
			return Flag.CalbedexFM;
		case BuildingApiClient.ApplicationTypeEnum.CalbedexBP:
			return Flag.CalbedexBP;
		case BuildingApiClient.ApplicationTypeEnum.CalbedexFreeBIM:
			return Flag.CalbedexFreeBIM;
		default:
			if (applicationType != BuildingApiClient.ApplicationTypeEnum.BraroBex)
			{
				return 0;
			}
			return Flag.BraroBex;
		}
	}
}
