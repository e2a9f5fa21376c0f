using System;

/// <summary> A font cannot be used (e.g. FontFace: it is not scalable); FontLoader logs it and goes on without the font. </summary>
internal sealed class FontException : Exception
{
    public FontException(string message)
        : base(message)
    {
    }
}
