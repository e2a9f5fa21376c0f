/// <summary>
/// Base of the models that XmlSerializationHelper&lt;T&gt; writes to and reads from XML
/// (with XmlSerializer, so a subclass needs a public parameterless constructor).
/// </summary>
public abstract class SerializableModel
{
}
