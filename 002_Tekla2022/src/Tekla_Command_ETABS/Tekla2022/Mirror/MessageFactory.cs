internal sealed class MessageFactory : FileConverterBase
{
    public override IStreamReader ConvertBytes(byte[] bytes, ConvertOptions options)
    {
        if (bytes == null || bytes.Length == 0)
            return null;
        return new FreeTypeFontFace(this.FontLibrary, 72u, bytes, options);
    }

    public override bool IsAvailable() => false;
}
