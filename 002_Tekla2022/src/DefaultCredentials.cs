/// <summary>
/// Builds a LayerFactory from the static Account and Key fields, with null passed between them.
/// </summary>
internal sealed class DefaultCredentials {
public static string Key = StringPool.GetString(744468011);
public static string Account = string.Empty;

public static LayerFactory CreateDefaults() {
return new LayerFactory(Account, null, Key);
}
}
