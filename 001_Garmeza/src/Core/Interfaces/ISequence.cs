/// <summary>
/// Sequence whose enumerator is a resettable value, also providing a handle.
/// </summary>
internal interface ISequence<T> : IHandleProvider {
    IResettableValue<T> GetEnumerator();
}
