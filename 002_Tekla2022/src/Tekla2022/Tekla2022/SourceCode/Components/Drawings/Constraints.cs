using System;

/// <summary>
/// Options of the polygon triangulation.
/// </summary>
[Flags]
public enum Constraints
{
    None = 0
}
