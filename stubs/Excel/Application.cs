// Stand-in for Microsoft Excel, which is not on these machines. It implements the Excel interfaces
// that ProcesarAnexos declares, with the members it calls, over workbooks read by ExcelDataReader.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    [ComVisible(true), ProgId("Excel.Application")]
    public class Application : _Application
    {
        readonly OpenWorkbooks _workbooks = new OpenWorkbooks();

        public string _Default { get { return "Microsoft Excel"; } }

        public bool DisplayAlerts { get; set; } = true;

        public Workbooks Workbooks { get { return _workbooks; } }

        public void Quit()
        {
            _workbooks.Books.Clear();
        }
    }

    class OpenWorkbooks : Workbooks
    {
        public readonly List<OpenWorkbook> Books = new List<OpenWorkbook>();

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            var book = new OpenWorkbook(this, Filename);
            Books.Add(book);
            return book;
        }

        /// <summary>
        /// A one-based position.
        /// </summary>
        public Workbook this[object Index]
        {
            get { return Books[(int)Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return Books.GetEnumerator();
        }
    }
}
