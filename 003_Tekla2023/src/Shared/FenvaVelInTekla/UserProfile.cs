/// <summary>
/// An OperationResult that also carries the user's discipline as a NamedRecord2.
/// </summary>
internal sealed class UserProfile : OperationResult
{
    public NamedRecord2 UserDiscipline { get; set; }
}
