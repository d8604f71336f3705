/*
 * Immutable record of one timeout of a given kind, stamped with the local time at construction;
 * InterfaceBalancing counts these per kind, and its purge drops them once the stamp is older than
 * max_age seconds.
 */
using System;

namespace Carbon.ExchangeInterfaces.Balancing
{
    public class BalancingTimeoutObject
    {
        public enum Type
        {
            Initialized,
            Receive,
            Send
        }

        Type balancingType;
        DateTime timestamp = DateTime.MinValue;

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

        public BalancingTimeoutObject(Type _type)
        {
            balancingType = _type;
            timestamp = DateTime.Now;            
        }
    }
}
