/*
 * Send-type row whose ToString returns Descripcion, for display in lists.
 */
namespace IXLENIX.Morfis.Poco
{
    public class TipoEnvio
    {
        public int Id { get; set; }
        public string Descripcion { get; set; }

        public override string ToString()
        {
            return Descripcion;
        }
    }
}
