/// <summary> Where a job (StatusHolder) stands; Completed and Failed are the terminal states. </summary>
internal enum StatusKind
{
    Pending = 0,
    Running,
    Completed,
    Failed
}
