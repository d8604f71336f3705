namespace Carbon.DataModel
{
    /// <summary>
    /// The market's price rating of a listing (CarContainer.AdVehiclePriceRating).
    /// </summary>
    public class AdPriceRating
    {
    }
}
