namespace Carbon.DataModel
{
	/// <summary>
	/// A message to the support (the body of the support mail).
	/// </summary>
	public class ContactClass
	{
		public ContactClass(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
