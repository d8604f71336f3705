using Carbon.DataModel;

namespace Carbon.Helpers
{
	/// <summary> The accident line of the vehicle details: from the market's damage flags, else from the feature text. </summary>
	public static class AccidentTextConverter
	{
		public static string GetText(CarContainer car)
		{
			if (car.IsMobileDamageUnrepaired == true)
			{
				return "Beschädigt (nicht repariert)";
			}
			if (car.IsMobileAccidentDamaged == true || car.GetIsAccident())
			{
				return "Unfallfahrzeug";
			}
			if (car.IsMobileAccidentDamaged == false)
			{
				return "Unfallfrei";
			}
			return "Keine Angabe";
		}
	}
}
