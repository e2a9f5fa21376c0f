namespace App.Wizard
{
    /// <summary>
    /// A row of a selection list of the export wizard that is no choice: a header or a message above the choices
    /// (sites, buildings, models), shown by its value.
    /// </summary>
    public sealed class HeaderItem<T>
    {
        public HeaderItem(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public override string ToString()
        {
            return Value?.ToString();
        }
    }
}
