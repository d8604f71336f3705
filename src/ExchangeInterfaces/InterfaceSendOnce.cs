/*
 * Key–value pair with a Requested flag that starts false. Equality and hashing use only Value, so
 * two instances with different keys or flags but the same value count as equal, and a list's
 * Contains or a set treats them as duplicates.
 */
using System;

namespace Carbon.ExchangeInterfaces
{
    class InterfaceSendOnce
    {
        string key = string.Empty;
        string value = string.Empty;
        bool requested;

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool Requested
        {
            get { return requested; }
            set { requested = value; }
        }

        public InterfaceSendOnce(string _key, string _value)
        {
            key = _key;
            value = _value;
            requested = false;
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}", Key, Value);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is InterfaceSendOnce))
            {
                return false;
            }

            if (((InterfaceSendOnce)obj).Value != this.Value)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {                        
            // Hashes Value alone to stay consistent with Equals.
            return Value.GetHashCode();
        }
    }
}
