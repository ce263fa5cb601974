/*
 * Describes one expected column; a null CharacterMaximumLength means no length limit, and DataType
 * text selects how a cell is formatted.
 */
namespace IXLENIX.Morfis.Poco
{
    public class Estructura
    {
        public string DataType { get; set; }
        public string ColumnName { get; set; }
        public int? CharacterMaximumLength { get; set; }
        public int OrdinalPosition { get; set; }
        public string Origen { get; set; }

        public override string ToString()
        {
            return $"{ColumnName} ({Origen})";
        }
    }
}
