using System;

namespace Carbon.Classes.Network.ManagedSockets
{
    /// <summary>
    /// A connection to an exchange server failed (connect, send or receive); the inner exception
    /// holds the network error.
    /// </summary>
    public class SocketManagerException : Exception
    {
        public SocketManagerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
