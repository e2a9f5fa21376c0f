using System;

/// <summary>
/// Behaviour switches of a plug-in component (ComponentHostBase.AddFlag / RemoveFlag / ValidateItem).
/// </summary>
[Flags]
public enum ApplicationComponentBehaviourFlags
{
    None = 0,
    Editable = 1,
}
