namespace Carbon.DataModel
{
    /// <summary>
    /// Marks an object that stands for one listing on a vehicle market.
    /// </summary>
    public interface ICarMarketIdentifiable
    {
    }
}
