/*
 * Links a source sheet name, Origen, to a destination, Destino, for one send type, with its
 * expected column list.
 */
using System.Collections.Generic;
namespace IXLENIX.Morfis.Poco
{
    public class Equivalencia
    {
        public int IdTipoEnvio { get; set; }
        public string Origen { get; set; }
        public string Destino { get; set; }
        public IList<Estructura> Columnas { get; set; }

        public override string ToString()
        {
            return $"{Origen} ({IdTipoEnvio})";
        }
    }
}
