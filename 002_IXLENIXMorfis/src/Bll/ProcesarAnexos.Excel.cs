using Excel = Microsoft.Office.Interop.Excel;

namespace IXLENIX.Morfis.Bll
{
    public partial class ProcesarAnexos
    {
        /// <summary>
        /// Devuelve la dirección de los datos bajo la fila de encabezados, ej: "A2:D9", o una
        /// cadena vacía si la hoja no tiene filas de datos.
        /// </summary>
        /// <param name="worksheet">Hoja de la que se leen los datos</param>
        string GetDataArea(Excel._Worksheet worksheet)
        {
            Excel.Range lastCell = worksheet.UsedRange.SpecialCells(Excel.XlCellType.xlCellTypeLastCell);

            // Going up column A (the End indexer) from below the used area finds the last row with a value, so
            // cells that Excel still counts as used after being cleared are left out.
            int lastRow = worksheet[CellAddress(lastCell.Row + 1, 1)][Excel.XlDirection.xlUp].Row;

            // Row 1 holds the headers; CellsToText takes array row 1 as sheet row 2 and array
            // column 1 as column A.
            if (lastRow < 2)
            {
                return "";
            }
            return RangeAddress(2, 1, lastRow, lastCell.Column);
        }
    }
}
