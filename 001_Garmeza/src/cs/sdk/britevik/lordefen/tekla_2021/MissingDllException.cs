/// <summary>The export process could not load a library it needs (ErrorCode2.MissingDll, ErrorFactory.CreateError).</summary>
internal sealed class MissingDllException : GenerationException
{
    public MissingDllException(string message)
        : base(message, ErrorCode2.MissingDll)
    {
    }
}
