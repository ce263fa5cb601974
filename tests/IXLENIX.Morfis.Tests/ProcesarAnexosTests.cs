/*
 * Drives ProcesarAnexos the way the main window does, over Excel books kept beside the test
 * binaries. A run checks each book's sheets against the catalog's column structures. When
 * everything is valid, it leaves one encrypted file named with a prefix and its hash, holding a
 * zip with one pipe-separated text file per sheet. Every message comes through the Error event and
 * is kept in _messages. Errors set EndWithErrors and leave no .dat or .txt in the work folder,
 * while a missing sheet is only information.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using IXLENIX.Morfis.Bll;
using IXLENIX.Morfis.Bll.Services;
using IXLENIX.Morfis.Poco;
using Xunit;

namespace IXLENIX.Morfis.Tests
{
    [Collection("GnuPG")]
    public class ProcesarAnexosTests
    {
        readonly string _workFolder = Catalog.NewFolder();
        readonly List<string> _messages = new List<string>();

        static string Book(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Books", name);
        }

        static Equivalencia Sheet(string name, params Estructura[] columns)
        {
            return new Equivalencia { IdTipoEnvio = 1, Origen = name, Columnas = columns };
        }

        static Estructura Column(string dataType, int? maximumLength = null)
        {
            return new Estructura { DataType = dataType, CharacterMaximumLength = maximumLength };
        }

        /// <summary>
        /// Sets the processor up as the main window does; messages are kept as
        /// "book|sheet|type|message".
        /// </summary>
        ProcesarAnexos NewProcess(IList<Equivalencia> equivalencias)
        {
            var process = new ProcesarAnexos
            {
                Equivalencias = equivalencias,
                WorkFolder = _workFolder,
                GpgPath = GnuPgWrapper.GnuPgPath,
                SisbanfMail = GnuPgKeyring.Recipient
            };
            // The book is cut to its file name; book-level messages have an empty sheet, giving
            // entries such as Falta.xlsx||Error|... .
            process.Error += (sender, e) =>
                _messages.Add($"{Path.GetFileName(e.BookName)}|{e.SheetName}|{e.MessageType}|{e.Message}");
            return process;
        }

        IList<Equivalencia> CatalogSheets()
        {
            using (var service = new MorfisService(Catalog.Write(Catalog.NewFolder())))
            {
                // Only send type 1, so the run expects Cartera and Clientes and no Tasas sheet.
                return service.Equivalencias.Where(e => e.IdTipoEnvio == 1).ToList();
            }
        }

        void AssertNoSubmission()
        {
            Assert.Empty(Directory.GetFiles(_workFolder, "*.dat"));
            Assert.Empty(Directory.GetFiles(_workFolder, "*.txt"));
        }

        [Fact]
        public void ProcessMakesTheEncryptedZipOfTheSheetsNamedWithItsHash()
        {
            var process = NewProcess(CatalogSheets());

            // The second argument becomes the start of the output name: prefix, underscore, hash,
            // then .dat.
            process.Process(new[] { Book("Anexos.xlsx") }, "BU_20240131_20240205_101500");

            Assert.False(process.EndWithErrors, string.Join("\n", _messages));
            Assert.Empty(Directory.GetFiles(_workFolder, "*.txt"));
            var datFile = Assert.Single(Directory.GetFiles(_workFolder, "*.dat"));
            Assert.Equal("BU_20240131_20240205_101500_" + GnuPgKeyring.Sha1Of(datFile) + ".dat", Path.GetFileName(datFile));

            using (var zip = Decrypted(datFile))
            {
                Assert.Equal(new[] { "Cartera.txt", "Clientes.txt" }, zip.Entries.Select(e => e.Name).OrderBy(n => n).ToArray());
                // The char column is quoted, the numeric one kept as written and the datetime one
                // given as eight digits, with fields joined by | and one line per row.
                Assert.Equal("\"A001\"|1500.5|20240131\n\"B02\"|20|20240229\n", Read(zip, "Cartera.txt"));
                Assert.Equal("10|123456789012\n11|5\n", Read(zip, "Clientes.txt"));
            }
        }

        ZipArchive Decrypted(string datFile)
        {
            var zipFile = Path.Combine(_workFolder, "submission.zip");
            new GnuPgWrapper().DecryptFile(datFile, zipFile, GnuPgKeyring.Secure(GnuPgKeyring.Passphrase));
            return ZipFile.OpenRead(zipFile);
        }

        static string Read(ZipArchive zip, string name)
        {
            using (var reader = new StreamReader(zip.GetEntry(name).Open()))
            {
                // Line endings are turned into \n so the expected text does not depend on the
                // platform.
                return reader.ReadToEnd().Replace("\r\n", "\n");
            }
        }

        [Fact]
        public void FailedEncryptionLeavesNoTextFilesAndTheNextRunUnderTheSameNameStillWorks()
        {
            var process = NewProcess(CatalogSheets());
            // A recipient gpg cannot encrypt to, so Process throws GnuPgWrapperException;
            // afterwards no text file may remain, and a second run under the same prefix must
            // still succeed.
            process.SisbanfMail = "regulador";

            Assert.Throws<GnuPgWrapperException>(() => process.Process(new[] { Book("Anexos.xlsx") }, "BU"));
            Assert.Empty(Directory.GetFiles(_workFolder, "*.txt"));

            process.SisbanfMail = GnuPgKeyring.Recipient;
            process.Process(new[] { Book("Anexos.xlsx") }, "BU");

            var datFile = Assert.Single(Directory.GetFiles(_workFolder, "BU_*.dat"));
            using (var zip = Decrypted(datFile))
            {
                Assert.Equal("10|123456789012\n11|5\n", Read(zip, "Clientes.txt"));
            }
        }

        [Fact]
        public void ExcelThatTheUserOpensWhileProcessingIsLeftRunning()
        {
            var excel = Path.Combine(Catalog.NewFolder(), "Excel");
            // Copies /bin/sleep under the name Excel, so this test runs only where that file
            // exists, and the copy shows up as a process named Excel.
            File.Copy("/bin/sleep", excel);
            Process usersExcel = null;
            var sheets = CatalogSheets();
            // Resumen is not in the book, so the run raises Error partway through, and the handler
            // below starts the user's Excel during processing.
            sheets.Add(Sheet("Resumen", Column("numeric")));
            var process = NewProcess(sheets);
            process.Error += (sender, e) =>
            {
                // Process start times are read to the clock tick, so the user comes a little later.
                Thread.Sleep(100);
                usersExcel = Process.Start(new ProcessStartInfo(excel, "30") { UseShellExecute = false });
            };

            process.Process(new[] { Book("Anexos.xlsx") }, "BU");

            // The copy sleeps 30 seconds, so it is still alive unless the run ended it; if Error
            // never fired, usersExcel is null and this line throws. Kill then ends the copy.
            Assert.False(usersExcel.HasExited);
            usersExcel.Kill();
        }

        [Fact]
        public void MissingSheetIsOnlyAWarning()
        {
            var sheets = CatalogSheets();
            sheets.Add(Sheet("Resumen", Column("numeric")));
            var process = NewProcess(sheets);

            process.Process(new[] { Book("Anexos.xlsx") }, "BU");

            // Exactly one message: the absent sheet is Information, EndWithErrors stays false and
            // the other sheets are still sent.
            Assert.Equal(new[] { "Anexos.xlsx|Resumen|Information|No se encontró la hoja 'Resumen'." }, _messages);
            Assert.False(process.EndWithErrors);
            Assert.Single(Directory.GetFiles(_workFolder, "BU_*.dat"));
        }

        [Fact]
        public void BadCellsAndTooFewColumnsAreErrorsAndNoFileIsMade()
        {
            // Each sheet breaks a different rule: text longer than 3, a value that is not an
            // integer, and too few columns.
            var process = NewProcess(new[]
            {
                Sheet("Cartera", Column("char", 3), Column("numeric"), Column("datetime")),
                Sheet("Clientes", Column("int"), Column("bigint")),
                Sheet("Tasas", Column("numeric"), Column("int"))
            });

            process.Process(new[] { Book("Errores.xlsx") }, "BU");

            Assert.True(process.EndWithErrors);
            // All three errors come from one run, so processing goes on after a bad sheet; cells
            // are named by column letter and row.
            Assert.Equal(new[]
            {
                "Errores.xlsx|Cartera|Error|Error, la longitud de la celda [A2] supera el máximo (3)",
                "Errores.xlsx|Clientes|Error|Error, falló la conversión del valor de la celda [A3], se espera un entero.",
                "Errores.xlsx|Tasas|Error|Error, verifique la cantidad de columnas, se esperaban 2 (1)"
            }, _messages);
            AssertNoSubmission();
        }

        [Fact]
        public void MissingBookIsReportedAndTheOthersAreStillProcessed()
        {
            var process = NewProcess(new[] { Sheet("Tasas", Column("numeric")), Sheet("Resumen", Column("numeric")) });

            process.Process(new[] { Book("Falta.xlsx"), Book("Errores.xlsx") }, "BU");

            // The missing book is reported with an empty sheet and the next book is still read;
            // Tasas gives no message, yet the error on Falta.xlsx leaves the run without a
            // submission.
            Assert.Equal(new[]
            {
                "Falta.xlsx||Error|Error, el libro no se encontró.",
                "Errores.xlsx|Resumen|Information|No se encontró la hoja 'Resumen'."
            }, _messages);
            AssertNoSubmission();
        }

        [Fact]
        public void NoDataAtAllIsAnError()
        {
            var process = NewProcess(new[] { Sheet("Resumen", Column("numeric")) });

            process.Process(new[] { Book("Anexos.xlsx") }, "BU");

            // With the only wanted sheet absent, nothing is processed, so the run ends with this
            // error after the information message.
            Assert.Equal("Anexos.xlsx||Error|No se procesó ningún archivo.", _messages.Last());
            Assert.True(process.EndWithErrors);
            AssertNoSubmission();
        }

        /// <summary>
        /// Column letters have no zero digit: 27 is 26 + 1, giving AA; 52 is 26 + 26, giving AZ;
        /// 702 is 26 * 26 + 26, giving ZZ.
        /// </summary>
        [Theory]
        [InlineData(1, "A")]
        [InlineData(26, "Z")]
        [InlineData(27, "AA")]
        [InlineData(52, "AZ")]
        [InlineData(702, "ZZ")]
        public void ColNum2LetterCountsInBijectiveBase26(int column, string letters)
        {
            Assert.Equal(letters, ProcesarAnexos.ColNum2Letter(column));
        }
    }
}
