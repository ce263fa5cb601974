/*
 * Encrypts a file to the test key, renames it with its hash and decrypts it again through the same
 * Bll calls the dialog uses. The GnuPG collection makes xUnit run these tests one after another
 * with ProcesarAnexosTests, so gpg is not run from both classes at once.
 */
using System.IO;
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
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty folder.
        /// </summary>
        readonly string _folder = Catalog.NewFolder();

        string EncryptWithHash(byte[] content)
        {
            var zipFile = Path.Combine(_folder, "envio.zip");
            File.WriteAllBytes(zipFile, content);
            ProcesarAnexos.EncryptFile(zipFile, Path.Combine(_folder, "envio.dat"), GnuPgKeyring.Recipient);
            ProcesarAnexos.AddHashToFileName(Path.Combine(_folder, "envio.dat"));
            // Exactly one hashed file must result; the pattern does not match the unrenamed
            // envio.dat.
            return Assert.Single(Directory.GetFiles(_folder, "envio_*.dat"));
        }

        [Fact]
        public void EncryptedFileIsNamedWithItsHashAndDecryptsToTheOriginal()
        {
            var content = new byte[] { 80, 75, 5, 6, 1, 2, 3 };

            var datFile = EncryptWithHash(content);

            // The hash in the name is of the encrypted file itself, not of the zip that went in.
            Assert.Equal("envio_" + GnuPgKeyring.Sha1Of(datFile) + ".dat", Path.GetFileName(datFile));
            var output = Path.Combine(_folder, "descifrado.zip");
            new GnuPgWrapper().DecryptFile(datFile, output, GnuPgKeyring.Secure(GnuPgKeyring.Passphrase));
            Assert.Equal(content, File.ReadAllBytes(output));
        }

        [Fact]
        public void WrongPassphraseIsAGnuPgError()
        {
            var datFile = EncryptWithHash(new byte[] { 1, 2, 3 });

            Assert.Throws<GnuPgWrapperException>(() =>
                new GnuPgWrapper().DecryptFile(datFile, Path.Combine(_folder, "descifrado.zip"), GnuPgKeyring.Secure("otra clave")));
        }
    }
}
