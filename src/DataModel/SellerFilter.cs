using Carbon.Storage.Classes;

namespace Carbon.DataModel
{
    /// <summary>
    /// Restricts a filter to a seller: by customer number (with its mode) and by name (with
    /// NameFilterMode), street, zip code and city. IgnoreEmptyValues lets listings that lack the
    /// seller data pass.
    /// </summary>
    public class SellerFilter
    {
        public FilterValue<int?> CustomerId { get; set; }
        public FilterMode NameFilterMode { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string Zipcode { get; set; }
        public string City { get; set; }
        public bool IgnoreEmptyValues { get; set; }

        /// <summary>
        /// A customer number counts only with a value and a mode other than None.
        /// </summary>
        public bool IsCustomerIdValid()
        {
            return CustomerId != null && CustomerId.Value.HasValue && CustomerId.Mode != FilterMode.None;
        }

        /// <summary>
        /// True when the filter restricts anything: a valid customer number or any seller text.
        /// </summary>
        public bool IsValid()
        {
            return IsCustomerIdValid() || !string.IsNullOrEmpty(Name) || !string.IsNullOrEmpty(Street)
                || !string.IsNullOrEmpty(Zipcode) || !string.IsNullOrEmpty(City);
        }

        /// <summary>
        /// A copy with its own customer-number value; null gives null.
        /// </summary>
        public static SellerFilter CreateCopyFrom(SellerFilter source)
        {
            if (source == null)
            {
                return null;
            }
            SellerFilter copy = (SellerFilter)source.MemberwiseClone();
            if (source.CustomerId != null)
            {
                copy.CustomerId = new FilterValue<int?>(source.CustomerId.Value, source.CustomerId.Mode);
            }
            return copy;
        }
    }
}
