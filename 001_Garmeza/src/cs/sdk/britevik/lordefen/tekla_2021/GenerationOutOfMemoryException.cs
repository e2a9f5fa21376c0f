/// <summary>The export process ran out of memory (ErrorCode2.OutOfMemoryException, ErrorFactory.CreateError).</summary>
internal sealed class GenerationOutOfMemoryException : GenerationException
{
    public GenerationOutOfMemoryException(string message)
        : base(message, ErrorCode2.OutOfMemoryException)
    {
    }
}
