using System;
using System.Diagnostics;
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
