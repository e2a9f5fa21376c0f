namespace PririLorExport
{
	internal enum SupportStatus
	{
		/// <summary>
		/// Supported 
		/// </summary>
		Supported = 0,
		/// <summary>
		/// Supported, but given notice to be removed
		/// </summary>
		Deprecated = 1,
		/// <summary>
		/// Unsupported
		/// </summary>
		Unsupported = 2,
		/// <summary>
		/// We cannot register if this revit plugin supports it or not, because registration haven't made properly
		/// </summary>
		NoConfig = 3
	}
}
