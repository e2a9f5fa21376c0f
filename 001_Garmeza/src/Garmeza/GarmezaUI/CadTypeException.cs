using System;

/// <summary>A kind of drawing or capture of the CAD side that the service has no counterpart for.</summary>
internal sealed class CadTypeException : ArgumentOutOfRangeException
{
    public CadTypeException(Enum value)
        : base("value", value, "The type " + value + " (" + value?.GetType().Name + ") has no counterpart in the service.")
    {
    }
}
