/// <summary>
/// The privacy state of a model on the Calbedex service (see PluginStateData.IsStateSatisfied):
/// a closed or secure model is one that the plug-in may upload into.
/// </summary>
internal enum PrivacyCodeEnum
{
    None,
    ClosedModel,
    SecureModel
}
