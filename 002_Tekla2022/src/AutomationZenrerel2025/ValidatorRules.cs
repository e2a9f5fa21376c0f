/// <summary>
/// Validator for upload-file entities that adds no rules of its own.
/// </summary>
internal sealed class ValidatorRules : EntityValidator2<IfcUploadFile>
{
} // ValidatorRules
