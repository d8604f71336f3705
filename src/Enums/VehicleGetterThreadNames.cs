namespace Carbon.Enums
{
	/// <summary>
	/// The feed a vehicle came in by (CarContainer.fromThread holds the name).
	/// </summary>
	public enum VehicleGetterThreadNames
	{
		MobileReaderThread,
		EbayKleinanzeigenReaderThread,
	}
}
