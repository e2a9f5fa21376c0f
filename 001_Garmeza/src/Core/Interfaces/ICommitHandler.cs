/// <summary>
/// Commit handler: CanCommit tests a value, Commit applies it, Initialize returns a TResult.
/// </summary>
internal interface ICommitHandler<TValue, TResult> {
    void Commit(TValue value);

    bool CanCommit(TValue value);

    TResult Initialize();
}
