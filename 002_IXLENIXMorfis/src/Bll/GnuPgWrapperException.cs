using System;

namespace IXLENIX.Morfis.Bll
{
    /// <summary>
    /// A GnuPG failure while encrypting or decrypting; the inner exception is GnuPG's own.
    /// </summary>
    public class GnuPgWrapperException : Exception
    {
        public GnuPgWrapperException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
