using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using IXLENIX.Morfis.Bll;
using Xunit;

namespace IXLENIX.Morfis.Tests
{
    /// <summary>
    /// A keyring of its own (GNUPGHOME) holding a key for the regulator's address, made for the
    /// tests that encrypt or decrypt.
    /// </summary>
    public class GnuPgKeyring : IDisposable
    {
        public const string Recipient = "reports@regulator.example";
        public const string Passphrase = "clave de prueba";

        public GnuPgKeyring()
        {
            Environment.SetEnvironmentVariable("GNUPGHOME", Catalog.NewFolder());
            Run(GnuPgWrapper.GnuPgPath, $"--batch --pinentry-mode loopback --passphrase \"{Passphrase}\" --quick-gen-key {Recipient} default default never");
        }

        public void Dispose()
        {
            Run("gpgconf", "--kill gpg-agent");
        }

        public static SecureString Secure(string text)
        {
            var secure = new SecureString();
            text.ToList().ForEach(secure.AppendChar);
            return secure;
        }

        /// <summary>
        /// The SHA-1 of a file in lowercase hex, worked out apart from the program's own code.
        /// </summary>
        public static string Sha1Of(string path)
        {
            using (var sha1 = SHA1.Create())
            {
                return BitConverter.ToString(sha1.ComputeHash(File.ReadAllBytes(path))).Replace("-", "").ToLower();
            }
        }

        static void Run(string program, string arguments)
        {
            var startInfo = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true };
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
            }
        }
    }

    [CollectionDefinition("GnuPG")]
    public class GnuPgCollection : ICollectionFixture<GnuPgKeyring>
    {
    }
}
