/*
 * Holds process-wide settings: three keys read from resource strings when the class is first used,
 * a batch size of 1000, and an enabled switch that starts off.
 */
using System.Windows;

internal static class StaticConfig {
    public static readonly string PrimaryKey = ResourceStrings.LookupString(-337285220);
    public static readonly string SecondaryKey = ResourceStrings.LookupString(-337310419);
    public static readonly int BatchSize = 1000;
    public static readonly string TertiaryKey = ResourceStrings.LookupString(-337285236);

            private static bool enabled = false;

        public static bool IsEnabled() {
            return enabled;
        }

        public static void SetEnabled(bool value) {
            enabled = value;
        }
}
