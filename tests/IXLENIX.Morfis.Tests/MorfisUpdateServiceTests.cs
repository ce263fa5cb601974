using System.IO;
using System.Linq;
using IXLENIX.Morfis.Bll.Services;
using MorfisServer;
using Xunit;

namespace IXLENIX.Morfis.Tests
{
    public class MorfisUpdateServiceTests
    {
        /// <summary>
        /// Where the program's App.config expects the web service.
        /// </summary>
        const string SERVICE = "http://localhost:8733/";

        readonly string _folder = Catalog.NewFolder();

        /// <summary>
        /// Updates the folder from a service that serves the tests' catalog.
        /// </summary>
        void UpdateFromTheService()
        {
            // MorfisUpdateService is made with no address, so the server must listen on SERVICE.
            // The served catalog lives in another folder so that it is not the file being
            // replaced. The server starts before the update and is disposed after it.
            using (var server = new CatalogServer(SERVICE, "morfis", "secreto", Catalog.Write(Catalog.NewFolder())))
            using (var update = new MorfisUpdateService())
            {
                server.Start();
                update.UpdateMorfis(_folder, "morfis", "secreto");
            }
        }

        [Fact]
        public void UpdateWritesTheServedCatalogAndKeepsTheOldOne()
        {
            // Old content with institution id 0, so the backup can be told apart from the served
            // catalog, whose institution is 7.
            File.WriteAllText(Path.Combine(_folder, "dsMORFIS.xml"),
                "<MorfisDataSet><SISBANF_C_Institucion><id_institucion>0</id_institucion></SISBANF_C_Institucion></MorfisDataSet>");

            UpdateFromTheService();

            var backup = Assert.Single(Directory.GetFiles(_folder, "dsMORFIS_*.xml"));
            Assert.Matches(@"dsMORFIS_\d{8}_\d{6}\.xml$", backup);
            Assert.Contains("<id_institucion>0</id_institucion>", File.ReadAllText(backup));
            using (var service = new MorfisService(Path.Combine(_folder, "dsMORFIS.xml")))
            {
                Assert.Equal(7, Assert.Single(service.Instituciones).Id);
                Assert.Equal(new[] { "Mensual", "Diario" }, service.TipoEnvios.Select(t => t.Descripcion).ToArray());
                Assert.Equal(new int?[] { 5, null, null }, service.Equivalencias[0].Columnas.Select(c => c.CharacterMaximumLength).ToArray());
            }
        }

        [Fact]
        public void FirstUpdateIntoAFolderWithoutCatalogWritesIt()
        {
            UpdateFromTheService();

            // With no earlier file there is nothing to back up, so the folder holds only the new
            // catalog.
            Assert.Equal(new[] { "dsMORFIS.xml" }, Directory.GetFiles(_folder).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void ServiceThatIsNotRunningIsNotFound()
        {
            using (var update = new MorfisUpdateService())
            {
                var error = Assert.Throws<UpdateServiceException>(() => update.UpdateMorfis(_folder, "morfis", "secreto"));
                Assert.Equal("El servicio no se encontró.", error.Message);
            }
        }

        [Fact]
        public void FolderThatDoesNotExistIsRefused()
        {
            using (var update = new MorfisUpdateService())
            {
                Assert.Throws<DriveNotFoundException>(() => update.UpdateMorfis(Path.Combine(_folder, "falta"), "morfis", "secreto"));
            }
        }
    }
}
