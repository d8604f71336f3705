namespace Carbon.DataModel
{
    /// <summary>
    /// One point of a route to a listing (CarContainer.RouteItemsSource).
    /// </summary>
    public class Localisation
    {
    }
}
