/*
 * Encrypts a file to RecipientMail, or decrypts one with a passphrase, by handing a PgpSharp
 * FileDataInput to an IPgpTool. Any PgpException is rethrown as GnuPgWrapperException with the
 * same message and the original as inner exception. The parameterless constructor builds a
 * GnuPGTool; the other takes any IPgpTool. GnuPgPath reads and writes a static GnuPG setting, so
 * it applies to every instance at once.
 */
using System;
using System.Security;
using Cryptography = PgpSharp.GnuPG;

namespace IXLENIX.Morfis.Bll
{
    public class GnuPgWrapper : IDisposable
    {
        public PgpSharp.IPgpTool _gnuPg;

        public GnuPgWrapper() : this(new Cryptography.GnuPGTool())
        {
        }

        public GnuPgWrapper(PgpSharp.IPgpTool pgp)
        {
            _gnuPg = pgp;
        }

        public string RecipientMail { get; set; }

        public static string GnuPgPath
        {
            get { return Cryptography.GnuPGConfig.GnuPGExePath; }
            set { Cryptography.GnuPGConfig.GnuPGExePath = value; }
        }

        public void Dispose()
        {
            // Only drops the tool reference; EncryptFile and DecryptFile both call the tool, so
            // the wrapper cannot be used after this.
            _gnuPg = null;
        }

        /// <summary>
        /// Encrypt file using GNU Privacy Guard v2
        /// </summary>
        /// <param name="inputFile">File to encrypt</param>
        /// <param name="outputFile">Pgp data file</param>
        public void EncryptFile(string inputFile, string outputFile)
        {
            try
            {
                // Recipient is read from RecipientMail at call time, so that property must be set
                // before encrypting.
                var fileEncrypt = new PgpSharp.FileDataInput
                {
                    AlwaysTrustPublicKey = true,
                    InputFile = inputFile,
                    OutputFile = outputFile,
                    Operation = PgpSharp.DataOperation.Encrypt,
                    Recipient = RecipientMail
                };
                _gnuPg.ProcessData(fileEncrypt);
            }
            catch (PgpSharp.PgpException e)
            {
                throw new GnuPgWrapperException(e.Message, e);
            }
        }

        /// <summary>
        /// Decrypts a file using GNU Privacy Guard v2
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        /// <param name="passphrase"></param>
        public void DecryptFile(string inputFile, string outputFile, SecureString passphrase)
        {
            try
            {
                // Decryption sets no recipient and passes the caller's SecureString passphrase as
                // is.
                var fileDecrypt = new PgpSharp.FileDataInput()
                {
                    InputFile = inputFile,
                    OutputFile = outputFile,
                    Operation = PgpSharp.DataOperation.Decrypt,
                    Passphrase = passphrase
                };
                _gnuPg.ProcessData(fileDecrypt);
            }
            catch (PgpSharp.PgpException e)
            {
                throw new GnuPgWrapperException(e.Message, e);
            }
        }
    }
}
