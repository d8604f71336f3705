using System;

namespace Carbon.ExchangeInterfaces.Balancing
{
    /// <summary>
    /// One measured send or receive duration, stamped with its creation time. InterfaceBalancing
    /// drops it once it is older than max_age seconds.
    /// </summary>
    public class BalancingDurationObject
    {
        public enum Type
        {
            Initialized,
            Receive,
            Send
        }

        Type balancingType;
        DateTime timestamp = DateTime.MinValue;
        long duration;

        public Type BalancingType
        {
            get { return balancingType; }
        }

        /// <summary>
        /// Date and Time at which this object has been created
        /// </summary>
        public DateTime Timestamp
        {
            get { return timestamp; }
        }

        /// <summary>
        /// How long did this last?
        /// </summary>
        public long Duration
        {
            get { return duration; }
        }

        public BalancingDurationObject(Type _type, long _duration)
        {
            balancingType = _type;
            duration = _duration;
            timestamp = DateTime.Now;
        }
    }
}
