namespace Carbon.Storage.Classes
{
    /// <summary>
    /// A filter value together with the mode it is applied in.
    /// </summary>
    public class FilterValue<T>
    {
        public T Value { get; set; }
        public FilterMode Mode { get; set; }

        public FilterValue(T value, FilterMode mode)
        {
            Value = value;
            Mode = mode;
        }
    }
}
