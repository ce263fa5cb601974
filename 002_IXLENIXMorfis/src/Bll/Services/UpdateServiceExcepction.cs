using System;

namespace IXLENIX.Morfis.Bll.Services
{
    /// <summary>
    /// A failure of the catalog update, with a message meant for the user.
    /// </summary>
    public class UpdateServiceExcepction : Exception
    {
        public UpdateServiceExcepction(string message) : base(message)
        {
        }

        public UpdateServiceExcepction(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
