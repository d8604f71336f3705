namespace Carbon.Enums
{
    /// <summary>
    /// Last price change of a listing (CarContainer.LastPriceChange).
    /// </summary>
    public enum PriceChangeStatus
    {
    }
}
