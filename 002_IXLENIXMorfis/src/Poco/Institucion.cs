/*
 * Institution row with id, full and short name; ToString shows the full name.
 */
namespace IXLENIX.Morfis.Poco
{
    public class Institucion
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string NombreCorto { get; set; }

        public override string ToString()
        {
            return Nombre;
        }
    }
}
