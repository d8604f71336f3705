namespace Carbon.DataModel
{
    /// <summary>
    /// The market's price rating of a listing (CarContainer.AdVehiclePriceRating).
    /// </summary>
    public class AdPriceRating
    {
        /// <summary>The rating entry of the lookup (its market keys name the rating, e.g. GOOD_PRICE).</summary>
        public Features.DataModels.FeatureWrapper PriceRating { get; set; }
    }
}
