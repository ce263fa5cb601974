/*
 * Reads the tests' catalog through MorfisService and checks the send types, the institution and
 * the sheets, each sheet with the column structures whose t_origen names it in any case.
 */
using System.Linq;
using IXLENIX.Morfis.Bll.Services;
using Xunit;

namespace IXLENIX.Morfis.Tests
{
    public class MorfisServiceTests
    {
        [Fact]
        public void ReadsTheCatalogAndMatchesColumnsToSheetsIgnoringCase()
        {
            using (var service = new MorfisService(Catalog.Write(Catalog.NewFolder())))
            {
                // A send type prints as its description alone; the id is prefixed here so that
                // both are checked.
                Assert.Equal(new[] { "1 Mensual", "2 Diario" },
                    service.TipoEnvios.Select(t => t.Id + " " + t).ToArray());

                var institucion = Assert.Single(service.Instituciones);
                Assert.Equal(7, institucion.Id);
                Assert.Equal("BU", institucion.NombreCorto);

                var equivalencias = service.Equivalencias;
                Assert.Equal(new[] { "Cartera (1)", "Clientes (1)", "Tasas (2)" },
                    equivalencias.Select(e => e.ToString()).ToArray());
                Assert.Equal(new[] { "codigo", "monto", "fecha" },
                    equivalencias[0].Columnas.Select(c => c.ColumnName).ToArray());
                Assert.Equal(5, equivalencias[0].Columnas[0].CharacterMaximumLength);
                // A DBNull length in the catalog becomes a null int? here.
                Assert.Null(equivalencias[0].Columnas[1].CharacterMaximumLength);
                // Clientes gets cliente and cuenta, though the catalog writes clientes and
                // CLIENTES.
                Assert.Equal(new[] { "cliente", "cuenta" },
                    equivalencias[1].Columnas.Select(c => c.ColumnName).ToArray());
                Assert.Equal("tasa", Assert.Single(equivalencias[2].Columnas).ColumnName);
            }
        }
    }
}
