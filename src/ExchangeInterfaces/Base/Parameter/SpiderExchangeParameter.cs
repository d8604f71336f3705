namespace Carbon.ExchangeInterfaces.Base.Parameter
{
    /// <summary>
    /// One search parameter (name and value) sent to a market's spider exchange.
    /// </summary>
    public class SpiderExchangeParameter
    {
        public SpiderExchangeParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
