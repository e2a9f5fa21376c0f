namespace ChangeSummary
{
    /// <summary>Texts of the change-summary wizard window's title: "title &gt; version", whose tail a page's message may replace.</summary>
    internal static class EnvironmentConstants
    {
        /// <summary>The separator between the window's title and its tail (the window adds " &gt; " and its version).</summary>
        public const string TitleSeparatorText = ">";

        /// <summary>The tail that a page's message replaces: the wizard is still checking the model for changes.</summary>
        public const string InitDataChangedCheck = "Checking for changes";
    }
}
