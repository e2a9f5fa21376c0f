/// <summary>
/// Adds no rules, so only BaseValidator's null check and reporting apply.
/// </summary>
internal sealed class LinkedDocumentValidator : BaseValidator<ModelRecord2>
{
}
