/// <summary> The base of the models that XmlHelper&lt;T&gt; writes and reads as XML (XmlSerializer, no declaration,
/// no namespaces). It adds no member. </summary>
internal abstract class XmlModelBase
{
}
