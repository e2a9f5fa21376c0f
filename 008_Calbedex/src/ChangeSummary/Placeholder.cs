namespace ChangeSummary
{
    /// <summary>
    /// A line of a wizard list that is no choice ("Select a site", "No sites", "Unable to load"): it shows its value.
    /// </summary>
    public sealed class Placeholder<T>
    {
        private readonly T value;

        public Placeholder(T value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value?.ToString() ?? string.Empty;
        }
    }
}
