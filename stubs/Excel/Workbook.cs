// Stand-in for Microsoft Excel, which is not on these machines: a workbook and its sheets, read
// whole by ExcelDataReader, which gives dates as DateTime, numbers as double and text as string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    class OpenWorkbook : Workbook, Sheets
    {
        /// <summary>
        /// The error Excel gives for a sheet name that the workbook does not hold.
        /// </summary>
        const int DISP_E_BADINDEX = -2147352565;

        readonly OpenWorkbooks _owner;
        readonly List<Worksheet> _sheets = new List<Worksheet>();

        public OpenWorkbook(OpenWorkbooks owner, string path)
        {
            _owner = owner;
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (var i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                    _sheets.Add(new Worksheet(reader.Name, rows));
                } while (reader.NextResult());
            }
        }

        public Sheets Sheets { get { return this; } }

        /// <summary>
        /// A sheet by name, or by one-based position.
        /// </summary>
        public object this[object Index]
        {
            get
            {
                if (Index is int position)
                {
                    return _sheets[position - 1];
                }
                var sheet = _sheets.FirstOrDefault(s => string.Equals(s.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                if (sheet == null)
                {
                    throw new COMException("Invalid index.", DISP_E_BADINDEX);
                }
                return sheet;
            }
        }

        /// <summary>
        /// Nothing is ever written back, so there is nothing to save.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            _owner.Books.Remove(this);
        }

        public IEnumerator GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }
    }

    class Worksheet : _Worksheet
    {
        public const int MAX_ROWS = 1048576;
        public const int MAX_COLUMNS = 16384;

        /// <summary>
        /// The error Excel gives for an address it cannot read.
        /// </summary>
        const int EXCEL_ERROR = -2146827284;

        readonly List<object[]> _rows;

        public Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            _rows = rows;
        }

        public string Name { get; }

        /// <summary>
        /// The value of a cell by one-based row and column; null when empty.
        /// </summary>
        public object Cell(int row, int column)
        {
            if (row > _rows.Count || column > _rows[row - 1].Length)
            {
                return null;
            }
            var value = _rows[row - 1][column - 1];
            return value is string text && text.Length == 0 ? null : value;
        }

        /// <summary>
        /// The last row and column that hold a value; row and column 1 on an empty sheet.
        /// </summary>
        public Range LastCell
        {
            get
            {
                int lastRow = 1, lastColumn = 1;
                for (var r = 1; r <= _rows.Count; r++)
                {
                    for (var c = 1; c <= _rows[r - 1].Length; c++)
                    {
                        if (Cell(r, c) != null)
                        {
                            lastRow = Math.Max(lastRow, r);
                            lastColumn = Math.Max(lastColumn, c);
                        }
                    }
                }
                return new CellRange(this, lastRow, lastColumn, lastRow, lastColumn);
            }
        }

        public Range UsedRange
        {
            get
            {
                var last = LastCell;
                return new CellRange(this, 1, 1, last.Row, last.Column);
            }
        }

        /// <summary>
        /// A range by address, such as "B3" or "A2:D9".
        /// </summary>
        public Range this[object Cell1, object Cell2]
        {
            get
            {
                if (!(Cell2 is System.Reflection.Missing))
                {
                    throw new NotSupportedException("Only a single address is supported.");
                }
                var corners = ((string)Cell1).Split(':').Select(ParseAddress).ToArray();
                var end = corners[corners.Length - 1];
                return new CellRange(this, corners[0][0], corners[0][1], end[0], end[1]);
            }
        }

        static int[] ParseAddress(string address)
        {
            var match = Regex.Match(address.Trim(), @"^\$?([A-Za-z]+)\$?(\d+)$");
            if (!match.Success)
            {
                throw new COMException($"Invalid address '{address}'.", EXCEL_ERROR);
            }
            var column = match.Groups[1].Value.ToUpperInvariant().Aggregate(0, (n, letter) => n * 26 + letter - 'A' + 1);
            return new[] { int.Parse(match.Groups[2].Value), column };
        }
    }
}
