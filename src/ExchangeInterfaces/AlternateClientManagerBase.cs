/*
 * Shared base for clients that push vehicles into the application. Derived classes start, dispose
 * and wire their client, and forward each CarContainer through InvokeCarContainerFoundAction. The
 * base keeps the vehicle counters and the retry state. CheckVehicleThroughput reads and clears the
 * per-minute counter, and it warns after a 300-second gap since the last vehicle.
 * ManageClientException logs failures and counts retries for initialization errors. Both methods
 * write through the optional Logger, prefixed with ClientName, so nothing is logged while Logger
 * is null.
 */
using System;
using Carbon.DataModel;
using Carbon.Logger;

using Carbon.Configs;

namespace Carbon.ExchangeInterfaces
{
	/// <summary>
	/// Provides methods to handle the given clients in a standardized matter.
	/// e.g: pushed vehicles per minute
	/// </summary>
	public abstract class AlternateClientManagerBase
	{
        #region Members
	    protected Action<CarContainer> carContainerFoundAction;
	    /// <summary>
	    /// Counts IDException retries; ManageClientException only raises it and never takes it past
	    /// the maxNumberOfRetries it is given.
	    /// </summary>
	    protected int retryInitCount;
	    protected bool isInErrorState;
	    protected string host;
	    protected bool isDisposing;
	    protected Version appVersion;
	    protected string clientId;
        
        //Vehicle Observer
        protected const int MAX_DIFF_TIME_FOUND_VEHICLE_IN_SECONDS = 300;
        protected const int VEHICLE_PER_MINUTE_TIMER_TICK_INTERVAL = 60000; //1 min
        protected long recievedVehiclesFoundTotalCount;
        protected long recievedVehiclesFoundLastMinuteCount;
        /// <summary>
        /// Compared with DateTime.Now in CheckVehicleThroughput; while it still holds its default
        /// DateTime.MinValue, the gap always exceeds 300 seconds.
        /// </summary>
        protected DateTime lastVehicleRecievedTimestamp;
        protected System.Timers.Timer vehicleObserverTimer;
        #endregion

        #region Properties
	    protected string ClientName { get; set; }
	    public SimpleLog Logger { get; set; }
        #endregion

        #region Methods
        public abstract void DisposeClient();
        public abstract void StartClient();
        public abstract void AttachClientEvents();
        public abstract void ReleaseClientEvents();
        public abstract void InvokeCarContainerFoundAction(CarContainer carContainer);
        public abstract void OnClientException(Exception exception);
        #region Logic
        public void CheckVehicleThroughput()
        {
            // The counter is copied and zeroed before logging, so the logged figure covers only
            // the interval just ended. It is a per-minute value only when this runs once every
            // VEHICLE_PER_MINUTE_TIMER_TICK_INTERVAL (60000 ms).
            var lastMinuteCount = recievedVehiclesFoundLastMinuteCount;
            recievedVehiclesFoundLastMinuteCount = 0;
            //Reset last minute counter for next interval
            if (AppsConfig.LogSocketsVehicleThroughput)
            {
                string msg = string.Format("{0} Fahrzeuge in der letzten Minute empfangen", lastMinuteCount);
                Logger?.WriteLog(string.Format("{0} : {1}", ClientName, msg));
            }            

            
            var diffTime = DateTime.Now - lastVehicleRecievedTimestamp;
            if (diffTime.TotalSeconds > MAX_DIFF_TIME_FOUND_VEHICLE_IN_SECONDS)
            {
                if (AppsConfig.LogSocketsConnection)
                {
                    string msg = string.Format("Über {0} Sekunden keine Fahrzeuge empfangen", MAX_DIFF_TIME_FOUND_VEHICLE_IN_SECONDS);
                    Logger?.WriteLog(string.Format("{0} : {1}", ClientName, msg));
                }
            }
        }

	    public virtual void ManageClientException(Exception exception, int maxNumberOfRetries)
        {
            // Failures raised while the client is being disposed are ignored and leave the error
            // state unchanged.
            if (isDisposing)
            {
                return;
            }

            isInErrorState = true;

            //Log IDException
            if (exception is ARClient.IDException)
            {
                Logger?.WriteLog(string.Format("{0} : {1}", ClientName, "IDException"));

                // With maxNumberOfRetries 3, successive IDExceptions log attempts 1/3, 2/3 and
                // 3/3, and every later one logs that the maximum was reached.
                if (retryInitCount < maxNumberOfRetries)
                {
                    retryInitCount++;
                    string retryExceptionString = string.Format("Verbindung mit der Schnittstelle erfolglos (Versuch {0} / {1}).", retryInitCount, maxNumberOfRetries);
                    Logger?.WriteLog(string.Format("{0} : {1}", ClientName, retryExceptionString));
                }
                else
                {
                    Logger?.WriteLog(string.Format("{0} : {1}", ClientName, "Die maximale Anzahl der Versuche wurden erreicht."));
                }
            }
            //Log NetworkException, Retry on DisconnectedEvent
            else
            {
                isInErrorState = true;
                Logger?.WriteLog(string.Format("{0} : {1}", ClientName, "Netzwerk Fehler. Verbindung mit der Schnittstelle wird neu aufgenommen."));
            }
        }
        #endregion
        #endregion
	}
}
