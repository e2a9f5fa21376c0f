/// <summary>
/// Each call of the factory hook returns a new XmlPropertySerializer as the context's
/// UploadSettings.
/// </summary>
internal sealed class DefaultFactory : ComponentContext
{
	protected override UploadSettings CreateFactory()
	{
		return new XmlPropertySerializer();
	}
}
