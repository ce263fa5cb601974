/*
 * Defines the typed catalog as a DataSet with four tables whose columns are declared in code, so a
 * catalog read from XML gets its values as ints and strings rather than inferred text. GetFromXml
 * builds an empty set, whose constructor has already added the tables, and then reads the file
 * into them. Each table pairs with its row class through GetRowType and NewRowFromBuilder, and
 * each row reads its columns by name through Field<T>. Rows of tbl_Estructuras are tied to sheets
 * of SISBANF_C_Equivalencias only by the shared t_origen text.
 */
using System;
using System.Data;

namespace IXLENIX.Morfis.Dal
{
    /// <summary>
    /// Typed catalog: institutions, send types, the sheets each send type takes and their column
    /// structures. The catalog file holds its data as XML, and the web service sends it as its
    /// schema followed by a diffgram.
    /// </summary>
    [Serializable]
    public class MorfisDataSet : DataSet
    {
        public MorfisDataSet()
        {
            // WriteXml uses this name as the root element, so a catalog file starts with a
            // MorfisDataSet element.
            DataSetName = "MorfisDataSet";
            // The tables must exist before ReadXml runs: their TableName values are the element
            // names the reader matches, and the accessors below look them up by the same names.
            Tables.Add(new SISBANF_C_InstitucionDataTable());
            Tables.Add(new SISBANF_C_TipoEnvioDataTable());
            Tables.Add(new SISBANF_C_EquivalenciasDataTable());
            Tables.Add(new tbl_EstructurasDataTable());
        }

        public SISBANF_C_InstitucionDataTable SISBANF_C_Institucion
        {
            get { return (SISBANF_C_InstitucionDataTable)Tables["SISBANF_C_Institucion"]; }
        }

        public SISBANF_C_TipoEnvioDataTable SISBANF_C_TipoEnvio
        {
            get { return (SISBANF_C_TipoEnvioDataTable)Tables["SISBANF_C_TipoEnvio"]; }
        }

        public SISBANF_C_EquivalenciasDataTable SISBANF_C_Equivalencias
        {
            get { return (SISBANF_C_EquivalenciasDataTable)Tables["SISBANF_C_Equivalencias"]; }
        }

        public tbl_EstructurasDataTable tbl_Estructuras
        {
            get { return (tbl_EstructurasDataTable)Tables["tbl_Estructuras"]; }
        }

        /// <summary>
        /// Loads a catalog file into a new data set.
        /// </summary>
        /// <param name="path">Path of the catalog XML</param>
        public static MorfisDataSet GetFromXml(string path)
        {
            var morfisDataSet = new MorfisDataSet();
            // Rows from the file are appended to the empty typed tables, and a missing or
            // unreadable file makes ReadXml throw, so no set is returned; the returned set is the
            // caller's to dispose.
            morfisDataSet.ReadXml(path);
            return morfisDataSet;
        }

        public class SISBANF_C_InstitucionDataTable : TypedTableBase<SISBANF_C_InstitucionRow>
        {
            public SISBANF_C_InstitucionDataTable()
            {
                TableName = "SISBANF_C_Institucion";
                Columns.Add("id_institucion", typeof(int));
                Columns.Add("nombre", typeof(string));
                Columns.Add("nombre_corto", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(SISBANF_C_InstitucionRow);
            }

            /// <summary>
            /// Together with GetRowType this makes Rows.Add and NewRow create
            /// SISBANF_C_InstitucionRow objects, which TypedTableBase needs when it enumerates the
            /// table as that row type; the other three tables repeat the pattern.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SISBANF_C_InstitucionRow(builder);
            }
        }

        public class SISBANF_C_InstitucionRow : DataRow
        {
            internal SISBANF_C_InstitucionRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Field&lt;int&gt; throws InvalidCastException on a DBNull value, while the string
            /// properties give null; this column has no null check of its own.
            /// </summary>
            public int id_institucion { get { return this.Field<int>("id_institucion"); } }

            public string nombre { get { return this.Field<string>("nombre"); } }

            public string nombre_corto { get { return this.Field<string>("nombre_corto"); } }
        }

        public class SISBANF_C_TipoEnvioDataTable : TypedTableBase<SISBANF_C_TipoEnvioRow>
        {
            public SISBANF_C_TipoEnvioDataTable()
            {
                TableName = "SISBANF_C_TipoEnvio";
                Columns.Add("id_item", typeof(int));
                Columns.Add("TipoEnvio", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(SISBANF_C_TipoEnvioRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SISBANF_C_TipoEnvioRow(builder);
            }
        }

        public class SISBANF_C_TipoEnvioRow : DataRow
        {
            internal SISBANF_C_TipoEnvioRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int id_item { get { return this.Field<int>("id_item"); } }

            public string TipoEnvio { get { return this.Field<string>("TipoEnvio"); } }
        }

        public class SISBANF_C_EquivalenciasDataTable : TypedTableBase<SISBANF_C_EquivalenciasRow>
        {
            public SISBANF_C_EquivalenciasDataTable()
            {
                TableName = "SISBANF_C_Equivalencias";
                // Several sheets can share one send type: in the tests' catalog, type 1 has
                // Cartera and Clientes and type 2 has Tasas.
                Columns.Add("id_tipo_envio", typeof(int));
                Columns.Add("t_origen", typeof(string));
                Columns.Add("t_destino", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(SISBANF_C_EquivalenciasRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SISBANF_C_EquivalenciasRow(builder);
            }
        }

        public class SISBANF_C_EquivalenciasRow : DataRow
        {
            internal SISBANF_C_EquivalenciasRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int id_tipo_envio { get { return this.Field<int>("id_tipo_envio"); } }

            public string t_origen { get { return this.Field<string>("t_origen"); } }

            public string t_destino { get { return this.Field<string>("t_destino"); } }
        }

        public class tbl_EstructurasDataTable : TypedTableBase<tbl_EstructurasRow>
        {
            public tbl_EstructurasDataTable()
            {
                TableName = "tbl_Estructuras";
                Columns.Add("COLUMN_NAME", typeof(string));
                Columns.Add("DATA_TYPE", typeof(string));
                // Null for types with no character length; in the tests' catalog only the char
                // column codigo has one (5), while the numeric, datetime, int and bigint rows hold
                // DBNull.
                Columns.Add("CHARACTER_MAXIMUM_LENGTH", typeof(int));
                Columns.Add("ORDINAL_POSITION", typeof(int));
                // Names the sheet the column belongs to, matched against
                // SISBANF_C_Equivalencias.t_origen; the tests' catalog writes it in mixed case,
                // such as CARTERA, cartera and Cartera, all for sheet Cartera.
                Columns.Add("t_origen", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(tbl_EstructurasRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new tbl_EstructurasRow(builder);
            }
        }

        public class tbl_EstructurasRow : DataRow
        {
            internal tbl_EstructurasRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string COLUMN_NAME { get { return this.Field<string>("COLUMN_NAME"); } }

            public string DATA_TYPE { get { return this.Field<string>("DATA_TYPE"); } }

            /// <summary>
            /// Throws on a null length, so callers test IsCHARACTER_MAXIMUM_LENGTHNull first; for
            /// the monto row that test is true and this getter must not be read.
            /// </summary>
            public int CHARACTER_MAXIMUM_LENGTH { get { return this.Field<int>("CHARACTER_MAXIMUM_LENGTH"); } }

            public int ORDINAL_POSITION { get { return this.Field<int>("ORDINAL_POSITION"); } }

            public string t_origen { get { return this.Field<string>("t_origen"); } }

            public bool IsCHARACTER_MAXIMUM_LENGTHNull()
            {
                return IsNull("CHARACTER_MAXIMUM_LENGTH");
            }
        }
    }
}
