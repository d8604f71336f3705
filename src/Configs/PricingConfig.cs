namespace Carbon.Configs
{
	/// <summary> Pricing settings. </summary>
	public class PricingConfig
	{
		/// <summary> New filters price their filtered vehicles automatically. </summary>
		public bool UseAutomaticPricing { get; set; }
	}
}
