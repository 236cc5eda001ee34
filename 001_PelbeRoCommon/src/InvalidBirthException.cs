using System;

namespace PelbeRo.Common
{
    /// <summary>
    /// Thrown when a birth is missing or has no animal linked to it.
    /// </summary>
    public class InvalidBirthException : Exception
    {
        public InvalidBirthException(string birthId)
            : base(string.Format("Birth {0} is not valid", birthId))
        {
        }
    }
}
