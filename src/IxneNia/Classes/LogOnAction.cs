namespace Carbon.IxneNia.Classes
{
	/// <summary>
	/// What the splash form does while it is shown.
	/// </summary>
	public enum LogOnAction
	{
		/// <summary>Licence logon at program start.</summary>
		LogOn
	}
}
