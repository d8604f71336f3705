/*
 * Holds the pricing settings as plain settable properties with no logic of their own. Only ZipCode
 * and the four margin colours get defaults here; every other flag starts false and every number
 * starts at 0.
 */
using System.Drawing;

namespace Carbon.Configs
{
	/// <summary> Pricing settings (pages "Einpreisung" and "Einpreisung (Erweitert)"). </summary>
	public class PricingConfig
	{
		/// <summary> New filters price their filtered vehicles automatically. </summary>
		public bool UseAutomaticPricing { get; set; }
		/// <summary>
		/// Starts as an empty string rather than null, so a fresh config never holds null here.
		/// </summary>
		public string ZipCode { get; set; } = string.Empty;
		public bool IncludeDamagedVehiclesInAutomaticPricing { get; set; }
		/// <summary>
		/// Positive and negative margins each get a background and a text colour.
		/// </summary>
		public Color PricingPositiveMargingBackgroundColor { get; set; } = Color.FromArgb(198, 239, 206);
		public Color PricingPositiveMargingTextColor { get; set; } = Color.FromArgb(0, 97, 0);
		public Color PricingNegativeMargingBackgroundColor { get; set; } = Color.FromArgb(255, 199, 206);
		public Color PricingNegativeMargingTextColor { get; set; } = Color.FromArgb(156, 0, 6);
		public bool IncludeFeaturesForPricing { get; set; }
		public bool LogPricingActions { get; set; }
		public bool ShowPriceMarginInsteadPriceProposalInLists { get; set; }
		public bool ShowPriceMarginInsteadPriceProposalInDetails { get; set; }
		public bool ShowPriceProposalInPricingResultWindow { get; set; }
		public bool HideNegativeMarginValue { get; set; }
		public bool UseMargingDisplayLimit { get; set; }
		/// <summary>
		/// These limits and thresholds are plain ints with no range checks in this class, so Min
		/// and Max are not tied to each other.
		/// </summary>
		public int MargingDisplayLimitMin { get; set; }
		public int MargingDisplayLimitMax { get; set; }
		public int MargingDisplayThresholdNegative { get; set; }
		public int MargingDisplayThresholdPositive { get; set; }
		public bool OnlyPrivateWhenMakeModelMissing { get; set; }
		public int LittleMargingDisplayThreshold { get; set; }
	}
}
