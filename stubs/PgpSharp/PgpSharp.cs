// Stand-in for the PgpSharp library (not served by any package registry): the members that
// GnuPgWrapper calls, doing the work through the gpg program.
using System;
using System.Security;

namespace PgpSharp
{
    public enum DataOperation
    {
        Encrypt,
        Decrypt
    }

    /// <summary>
    /// One file operation: the input file, where to write the result and what to do with it.
    /// </summary>
    public class FileDataInput
    {
        public bool AlwaysTrustPublicKey { get; set; }
        public string InputFile { get; set; }
        public string OutputFile { get; set; }
        public DataOperation Operation { get; set; }
        public string Recipient { get; set; }
        public SecureString Passphrase { get; set; }
    }

    public interface IPgpTool
    {
        void ProcessData(FileDataInput input);
    }

    public class PgpException : Exception
    {
        public PgpException(string message) : base(message)
        {
        }
    }
}
