/*
 * Base exception for generation failures, carrying an ErrorCode2 context and a fixed looked-up
 * Category; its constructors are protected, so only subclasses create instances.
 */
using System;

internal class GenerationException : Exception {
    public readonly ErrorCode2 Context;
    public readonly string Category = ResourceStrings.LookupString(-337271189);
    protected GenerationException(string message, ErrorCode2 context) : base(message) {
        Context = context;
    }
    protected GenerationException(string message, ErrorCode2 context, Exception innerException) : base(message, innerException) {
        Context = context;
    }
}
