/// <summary>
/// A service of the upload dialog that describes the web page it serves: size, title, address
/// and the command classes that the page calls (see IfcConfigurationProvider.GetInfo).
/// </summary>
internal interface IInfoProvider
{
    DrawingRequest GetInfo();
}
