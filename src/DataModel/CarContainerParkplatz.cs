using System.Collections.Generic;
using System.Reflection;

namespace Carbon.DataModel
{
    /// <summary>
    /// A vehicle on the parking list: a snapshot of the listing taken when it is parked. It is
    /// stored in the same XML fragment as a CarContainer; new CarContainer(entry) gives the listing
    /// back.
    /// </summary>
    public class CarContainerParkplatz : CarContainer
    {
        public CarContainerParkplatz()
        {
        }

        /// <summary>
        /// Copies every public property that can be read and written, Features and AdIsOffline;
        /// the events and the found-filter reference are not copied. The picture lists are new
        /// lists holding the same entries.
        /// </summary>
        public CarContainerParkplatz(CarContainer car)
        {
            foreach (PropertyInfo property in typeof(CarContainer).GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(this, property.GetValue(car));
                }
            }
            Features = car.Features;
            AdIsOffline = car.AdIsOffline;
            picturelist = new List<string>(car.picturelist);
            picture_dict_list = new List<Dictionary<int, string>>(car.picture_dict_list);
        }
    }
}
