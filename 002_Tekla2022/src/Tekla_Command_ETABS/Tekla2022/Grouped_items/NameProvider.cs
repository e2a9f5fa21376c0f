// ReSharper disable All




internal class NameProvider : LinkedFile
{
    public override string GetElementName() => StringPool.GetString(744388580);
}
