using System;
using System.IO;
using IXLENIX.Morfis.Dal;

namespace IXLENIX.Morfis.Tests
{
    /// <summary>
    /// Writes catalog files the way the program keeps them: the data set's own XML.
    /// </summary>
    static class Catalog
    {
        public static MorfisDataSet Build()
        {
            var catalog = new MorfisDataSet();
            catalog.SISBANF_C_Institucion.Rows.Add(7, "Banco Uno", "BU");
            catalog.SISBANF_C_TipoEnvio.Rows.Add(1, "Mensual");
            catalog.SISBANF_C_TipoEnvio.Rows.Add(2, "Diario");
            catalog.SISBANF_C_Equivalencias.Rows.Add(1, "Cartera", "t_cartera");
            catalog.SISBANF_C_Equivalencias.Rows.Add(1, "Clientes", "t_clientes");
            catalog.SISBANF_C_Equivalencias.Rows.Add(2, "Tasas", "t_tasas");
            // The Cartera columns carry t_origen as CARTERA, cartera and Cartera, so a test that
            // finds all three under sheet Cartera shows that the match ignores case.
            catalog.tbl_Estructuras.Rows.Add("codigo", "char", 5, 1, "CARTERA");
            catalog.tbl_Estructuras.Rows.Add("monto", "numeric", DBNull.Value, 2, "cartera");
            catalog.tbl_Estructuras.Rows.Add("fecha", "datetime", DBNull.Value, 3, "Cartera");
            catalog.tbl_Estructuras.Rows.Add("cliente", "int", DBNull.Value, 1, "clientes");
            catalog.tbl_Estructuras.Rows.Add("cuenta", "bigint", DBNull.Value, 2, "CLIENTES");
            catalog.tbl_Estructuras.Rows.Add("tasa", "numeric", DBNull.Value, 1, "tasas");
            return catalog;
        }

        public static string Write(string folder)
        {
            var path = Path.Combine(folder, "dsMORFIS.xml");
            using (var catalog = Build())
            {
                // Writes data only, without a schema; the column types come back from
                // MorfisDataSet's constructor when the file is read.
                catalog.WriteXml(path);
            }
            return path;
        }

        public static string NewFolder()
        {
            // Guid format N gives 32 hex digits with no dashes, so tests running side by side do
            // not share a folder; the folders are left in place afterwards.
            var folder = Path.Combine(Path.GetTempPath(), "morfis-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
