using System;

namespace IXLENIX.Morfis.Bll.Services
{
    /// <summary>
    /// A failure of the catalog update, with a message meant for the user.
    /// </summary>
    public class UpdateServiceException : Exception
    {
        public UpdateServiceException(string message) : base(message)
        {
        }

        public UpdateServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
