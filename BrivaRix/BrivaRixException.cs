using System;

namespace BrivaRix
{
    /// <summary>
    /// Exception thrown by the BrivaRix libraries
    /// </summary>
    public class BrivaRixException : Exception
    {
        public BrivaRixException(string message)
            : base(message)
        {
        }
    }
}
