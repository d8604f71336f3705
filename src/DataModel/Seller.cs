namespace Carbon.DataModel
{
    /// <summary>
    /// The seller of a listing as the market names it.
    /// </summary>
    public class Seller
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public int CustomerId { get; set; }
        public string MobileDealerHomepageURL { get; set; }
    }
}
