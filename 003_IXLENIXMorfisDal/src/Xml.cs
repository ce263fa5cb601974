/*
 * Loads a dataset from an XML file in the user's application-data folder and hands its tables, or
 * the whole set, to callers until it is disposed. The constructor throws if the file is missing.
 * Table lookups drop the suffix after the last underscore from the name. The extra arguments on
 * both lookups are ignored.
 */
using System;
using System.IO;
using System.Data;
using System.Globalization;

namespace IXLENIX.Morfis.Dal
{
    public class Xml : IDisposable
    {
        private MorfisDataSet m_dsMorfis;

        private bool m_disposed;
        
        public Xml()
        {
            string file = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
                "\\IXLENIX\\MORFIS\\dsMORFIS.xml";

            if (!File.Exists(file))
                throw new FileNotFoundException("No se pudo cargar el archivo con los datos", file);

            m_dsMorfis = new MorfisDataSet();
            m_dsMorfis.DataSetName = "dsMorfis";
            // The locale is set before reading, so the loaded tables use this culture for
            // comparisons and sorting.
            m_dsMorfis.Locale = new CultureInfo("es-NI");
            m_dsMorfis.ReadXml(file);
        }

        public DataTable GetDataTable(string tablename, params object[] args)
        {
            // For example, "Orders_Get" becomes "Orders". A name with no underscore gives -1 here
            // and makes Substring throw, and a name that matches no table returns null.
            tablename = tablename.Substring(0, tablename.LastIndexOf('_'));

            return m_dsMorfis.Tables[tablename];
        }

        public string Xmlfile
        {
            get { return null; }
            set { }
        }

        public DataSet GetDataSet(string spname, params object[] args)
        {
            return m_dsMorfis;
        }
        
        public void Dispose()
        {
            // The flag makes repeated calls do nothing, because the dataset reference is already
            // null after the first call.
            if (!m_disposed) {
                m_dsMorfis.Dispose();
                m_dsMorfis = null;

                m_disposed = true;
            }
        }
    }
}
