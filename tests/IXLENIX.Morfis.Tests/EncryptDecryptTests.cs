using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using IXLENIX.Morfis.Bll;
using Xunit;

namespace IXLENIX.Morfis.Tests
{
    /// <summary>
    /// The calls that the encrypt/decrypt dialog makes.
    /// </summary>
    [Collection("GnuPG")]
    public class EncryptDecryptTests
    {
        readonly string _folder = Catalog.NewFolder();

        static SecureString Secure(string text)
        {
            var secure = new SecureString();
            text.ToList().ForEach(secure.AppendChar);
            return secure;
        }

        string EncryptWithHash(byte[] content)
        {
            var zipFile = Path.Combine(_folder, "envio.zip");
            File.WriteAllBytes(zipFile, content);
            ProcesarAnexos.EncryptFile(zipFile, Path.Combine(_folder, "envio.dat"), GnuPgKeyring.Recipient);
            ProcesarAnexos.AddHashToFileName(Path.Combine(_folder, "envio.dat"));
            return Assert.Single(Directory.GetFiles(_folder, "envio_*.dat"));
        }

        [Fact]
        public void EncryptedFileIsNamedWithItsHashAndDecryptsToTheOriginal()
        {
            var content = new byte[] { 80, 75, 5, 6, 1, 2, 3 };

            var datFile = EncryptWithHash(content);

            using (var sha1 = SHA1.Create())
            {
                var hash = BitConverter.ToString(sha1.ComputeHash(File.ReadAllBytes(datFile))).Replace("-", "").ToLower();
                Assert.Equal("envio_" + hash + ".dat", Path.GetFileName(datFile));
            }
            var output = Path.Combine(_folder, "descifrado.zip");
            new GnuPgWrapper().DecryptFile(datFile, output, Secure(GnuPgKeyring.Passphrase));
            Assert.Equal(content, File.ReadAllBytes(output));
        }

        [Fact]
        public void WrongPassphraseIsAGnuPgError()
        {
            var datFile = EncryptWithHash(new byte[] { 1, 2, 3 });

            Assert.Throws<GnuPgWrapperException>(() =>
                new GnuPgWrapper().DecryptFile(datFile, Path.Combine(_folder, "descifrado.zip"), Secure("otra clave")));
        }
    }
}
