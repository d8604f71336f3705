using System;
using System.Diagnostics;
using System.Text;
using Carbon.DataModel;
using Carbon.Logger;

namespace Carbon.Telephony
{
	/// <summary>
	/// Dials a seller's number through the system's "tel:" handler (the telephony software of the
	/// computer). One instance for the program.
	/// </summary>
	public class CallOfferer
	{
		private static readonly CallOfferer instance = new CallOfferer();

		public static CallOfferer GetInstance()
		{
			return instance;
		}

		public bool IsInitialized { get; private set; }

		/// <summary>Hands a number to the telephone; by default the system's "tel:" handler.</summary>
		public Action<string> Dialer { get; set; } = number => Process.Start("tel:" + number);

		/// <summary>The last number handed to the dialler.</summary>
		public string LastDialledNumber { get; private set; }

		public void Initialize()
		{
			IsInitialized = true;
		}

		/// <summary>
		/// Calls phoneNumber, or the vehicle's own number (the first of several joined by an
		/// ampersand) when phoneNumber is empty.
		/// </summary>
		public void MakeCall(CarContainer carContainer, string phoneNumber)
		{
			string number = NormalizeNumber(string.IsNullOrEmpty(phoneNumber) && carContainer != null ? (carContainer.telefon ?? string.Empty).Split('&')[0] : phoneNumber);
			if (number.Length == 0)
			{
				ErrorLogging.GetInstance().WriteLogMessage("CallOfferer.MakeCall", "Keine Telefonnummer");
				return;
			}
			LastDialledNumber = number;
			try
			{
				Dialer(number);
			}
			catch (Exception ex)
			{
				ErrorLogging.GetInstance().WriteLogException("CallOfferer.MakeCall", number, ex.Message);
			}
		}

		/// <summary>Keeps the digits and a leading '+': "+49 (0)30 / 123-45" gives "+4903012345".</summary>
		public static string NormalizeNumber(string number)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in (number ?? string.Empty).Trim())
			{
				if (char.IsDigit(c) || (c == '+' && result.Length == 0))
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}
	}
}
