namespace Calbedex.Plugins.Core.RPC
{
	public enum PropertyTypeEnum
	{
		/// <summary>
		/// This should NEVER be written to Calbedex Build Servers, as it is an invalid value. This is just a Visual Studio compiler fail safe.
		/// If you get data from Calbedex Build, and read this value, it is a ERROR. Contact Calbedex Support.
		/// </summary>
		Invalid,
		/// <summary>
		/// A basic system text property.
		/// </summary>
		Text,
		Integer,
		Float,
		Boolean,
		/// <summary>
		/// A system date property.
		/// </summary>
		Date,
		Enum,
		Color,
		BIMRoomProperty,
		Timespan,
		Document,
		Company,
		Zone,
		/// <summary>
		/// A system datetime property.
		/// </summary>
		DateTime,
		Note,
		User,
		Signature,
		Conditional,
		MultiSelectList,
		Person,
		MultiSelectPerson,
		ProjectCompany,
		BimElementProperty,
		ESPDDocument,
		RoomProperty,
		/// <summary>
		/// Represents severity enum-value.
		/// </summary>
		Severity,
		SafetyCategory,
		SafetySubcategory,
		Delimiter,
		SoldUnitObservation,
		URL,
		ZoneProperty,
		MultiSelectProjectCompany,
		Long,
		SnowflakeID
	}
}
