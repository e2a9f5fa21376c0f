using System;

/// <summary>The export package can not be uploaded as it is (e.g. it names more than one main composition).</summary>
public sealed class PackageValidationException : Exception
{
    public PackageValidationException(string message) : base(message)
    {
    }
}
