namespace Carbon.IxneNia.Classes
{
	/// <summary>
	/// Answer of a licence logon. Only OK lets the program start.
	/// </summary>
	public enum IxneNiaLogOnResultStatus
	{
		OK,
		/// <summary>The software id is locked.</summary>
		Locked,
		/// <summary>The id is registered for another computer.</summary>
		MacWrong,
		/// <summary>The software key does not belong to the id, or there is none.</summary>
		KeyWrong,
		/// <summary>The server does not know the id.</summary>
		UnknownId,
		/// <summary>The licence has run out.</summary>
		Expired,
		/// <summary>The request failed or the answer could not be read.</summary>
		Exception,
		/// <summary>The licence server or its script could not be reached.</summary>
		NoPage
	}

	public class IxneNiaLogOnResult
	{
		public IxneNiaLogOnResult(IxneNiaLogOnResultStatus status, string message)
		{
			LogOnStatus = status;
			Message = message ?? string.Empty;
		}

		public IxneNiaLogOnResultStatus LogOnStatus { get; private set; }

		/// <summary>The reason the server gave, or the error text.</summary>
		public string Message { get; private set; }
	}
}
