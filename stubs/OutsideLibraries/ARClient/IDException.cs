// Stands in for the maker's ARClient library (the alternate push feed client): the error the
// client raises when the server refuses the client's id.
using System;

namespace ARClient
{
    public class IDException : Exception
    {
        public IDException(string message) : base(message)
        {
        }
    }
}
