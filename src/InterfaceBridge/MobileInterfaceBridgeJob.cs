using Carbon.DataModel;

namespace Carbon.InterfaceBridge
{
	/// <summary>
	/// One mobile.de vehicle waiting for a call of the interface bridge's ad service.
	/// </summary>
	public class MobileInterfaceBridgeJob
	{
		public enum Jobs
		{
			GetAdReduced,
		}

		public delegate void ReturnFromPictureSearchDelegate(CarContainer vehicle);

		public Jobs Type { get; set; }
		public CarContainer Vehicle { get; set; }

		/// <summary> Raised with the vehicle once the bridge has filled in its data. </summary>
		public event ReturnFromPictureSearchDelegate ReturnFromPictureSearchEvent;
		public event AutoscoutInterface.WriteLogDelegate WriteLogEvent;

		internal void RaiseReturnFromPictureSearch()
		{
			ReturnFromPictureSearchEvent?.Invoke(Vehicle);
		}

		internal void RaiseWriteLog(string method, string info, string message)
		{
			WriteLogEvent?.Invoke(method, info, message);
		}
	}
}
