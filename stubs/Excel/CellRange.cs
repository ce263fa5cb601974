// Stand-in for Microsoft Excel, which is not on these machines: a rectangle of cells of one sheet.
using System;
using System.Collections;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    class CellRange : Range
    {
        readonly Worksheet _sheet;
        readonly int _lastRow, _lastColumn;

        public CellRange(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
        }

        public int Row { get; }

        public int Column { get; }

        /// <summary>
        /// The edge reached from the first cell, as Ctrl+Arrow: to the end of a run of filled
        /// cells, else to the next filled cell, else to the sheet's border.
        /// </summary>
        public Range this[XlDirection Direction]
        {
            get
            {
                int dr = 0, dc = 0;
                switch (Direction)
                {
                    case XlDirection.xlUp: dr = -1; break;
                    case XlDirection.xlDown: dr = 1; break;
                    case XlDirection.xlToLeft: dc = -1; break;
                    default: dc = 1; break;
                }
                int r = Row, c = Column;
                Func<int, int, bool> inside = (row, column) =>
                    row >= 1 && row <= Worksheet.MAX_ROWS && column >= 1 && column <= Worksheet.MAX_COLUMNS;
                Func<int, int, bool> filled = (row, column) => _sheet.Cell(row, column) != null;

                if (inside(r + dr, c + dc))
                {
                    if (filled(r, c) && filled(r + dr, c + dc))
                    {
                        while (inside(r + dr, c + dc) && filled(r + dr, c + dc))
                        {
                            r += dr;
                            c += dc;
                        }
                    }
                    else
                    {
                        do
                        {
                            r += dr;
                            c += dc;
                        } while (!filled(r, c) && inside(r + dr, c + dc));
                    }
                }
                return new CellRange(_sheet, r, c, r, c);
            }
        }

        /// <summary>
        /// Only the last cell of the sheet, which is all the processing asks for.
        /// </summary>
        public Range SpecialCells(XlCellType Type, object Value)
        {
            if (Type != XlCellType.xlCellTypeLastCell)
            {
                throw new NotSupportedException("Only xlCellTypeLastCell is supported.");
            }
            return _sheet.LastCell;
        }

        /// <summary>
        /// The value itself for one cell, a one-based array for several.
        /// </summary>
        public object get_Value(object RangeValueDataType)
        {
            if (Row == _lastRow && Column == _lastColumn)
            {
                return _sheet.Cell(Row, Column);
            }
            var values = Array.CreateInstance(typeof(object),
                new[] { _lastRow - Row + 1, _lastColumn - Column + 1 }, new[] { 1, 1 });
            for (var r = Row; r <= _lastRow; r++)
            {
                for (var c = Column; c <= _lastColumn; c++)
                {
                    values.SetValue(_sheet.Cell(r, c), r - Row + 1, c - Column + 1);
                }
            }
            return values;
        }

        public void set_Value(object RangeValueDataType, object p1)
        {
            throw new NotSupportedException("Workbooks are read only.");
        }

        public IEnumerator GetEnumerator()
        {
            for (var r = Row; r <= _lastRow; r++)
            {
                for (var c = Column; c <= _lastColumn; c++)
                {
                    yield return new CellRange(_sheet, r, c, r, c);
                }
            }
        }
    }
}
