using System;

/// <summary> The plugin's environment setting (EnvironmentConfig) names no environment that the plugin knows. </summary>
public sealed class EnvironmentException : Exception
{
    public EnvironmentException(string message)
        : base(message)
    {
    }
}
