/// <summary>
/// Returns one fixed, hard-coded label string on every call.
/// </summary>
internal static class LabelProvider

{

    internal static string GetDefaultLabel()

    {

        return @"error=asdasdasdasdasdasdasd";

    }

}
