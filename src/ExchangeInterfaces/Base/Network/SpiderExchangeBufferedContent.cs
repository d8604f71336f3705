namespace Carbon.ExchangeInterfaces.Base.Network
{
    /// <summary>
    /// One received chunk of a spider response (one top-level XML element).
    /// </summary>
    public class SpiderExchangeBufferedContent
    {
        public string Buffer { get; set; }

        /// <summary> The response could not be read any further. </summary>
        public bool Error { get; set; }

        /// <summary> More chunks follow. </summary>
        public bool Receiving { get; set; }
    }
}
