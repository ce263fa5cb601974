/*
 * Checks the Dal classes Xml and SqlServer: Xml reads its catalog from ApplicationData under
 * IXLENIX and MORFIS and answers named queries from it, and SqlServer checks the procedure name
 * before it connects.
 */
using System;
using System.IO;
using IXLENIX.Morfis.Dal;
using Xunit;

namespace IXLENIX.Morfis.Tests
{
    public class DalTests
    {
        /// <summary>
        /// Points ApplicationData (under Mono, XDG_CONFIG_HOME) at a new folder.
        /// </summary>
        static string NewApplicationData()
        {
            var folder = Catalog.NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // Fails the test at once where ApplicationData does not follow XDG_CONFIG_HOME,
            // instead of letting Xml read a real user's folder.
            Assert.Equal(folder, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            return folder;
        }

        [Fact]
        public void XmlReadsTheCatalogAndGivesItsTables()
        {
            var catalogFolder = Path.Combine(NewApplicationData(), "IXLENIX", "MORFIS");
            Directory.CreateDirectory(catalogFolder);
            Catalog.Write(catalogFolder);

            using (var xml = new Xml())
            {
                var tipoEnvio = xml.GetDataTable("SISBANF_C_TipoEnvio_Sel");
                Assert.Equal(2, tipoEnvio.Rows.Count);
                // Rows keep the file's order, so the second row is Diario, as added in
                // Catalog.Build.
                Assert.Equal("Diario", tipoEnvio.Rows[1]["TipoEnvio"]);
            }
        }

        [Fact]
        public void XmlWithoutTheCatalogFileIsRefused()
        {
            NewApplicationData();

            // The constructor reads the file itself, so a missing catalog fails before any query
            // is made.
            Assert.Throws<FileNotFoundException>(() => new Xml());
        }

        [Fact]
        public void SqlServerRefusesABlankProcedureBeforeConnecting()
        {
            using (var sql = new SqlServer("Data Source=localhost;Initial Catalog=MORFIS"))
            {
                // No SQL Server is needed: a blank name throws before any connection is opened.
                Assert.Throws<ArgumentException>(() => sql.GetDataTable(" "));
            }
        }
    }
}
