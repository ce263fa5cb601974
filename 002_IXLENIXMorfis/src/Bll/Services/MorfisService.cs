/*
 * Loads a MorfisDataSet from the given XML file once, in the constructor, and exposes its catalog
 * tables as lists of Poco objects built on every property read. Equivalencias attaches to each
 * equivalence the expected columns taken from the structures table. Dispose disposes the data set
 * and clears the field, after which the properties can no longer be read.
 */
using IXLENIX.Morfis.Dal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLENIX.Morfis.Bll.Services
{
    public class MorfisService : IDisposable
    {
        private MorfisDataSet morfisData;

        /// <param name="xmlFilePath"></param>
        public MorfisService(string xmlFilePath)
        {
            morfisData = MorfisDataSet.GetFromXml(xmlFilePath);
        }

        /// <summary>
        /// Devuelve la lista de Instituciones
        /// </summary>
        public IList<Poco.Institucion> Instituciones
        {
            get
            {
                // Each read builds a new list, so edits to it do not change the loaded data.
                return morfisData.SISBANF_C_Institucion.Select(i => new Poco.Institucion
                {
                    Id = i.id_institucion,
                    Nombre = i.nombre,
                    NombreCorto = i.nombre_corto
                }).ToList();
            }
        }

        /// <summary>
        /// Devuelve la lista de tipos de envios
        /// </summary>
        public IList<Poco.TipoEnvio> TipoEnvios
        {
            get
            {
                return morfisData.SISBANF_C_TipoEnvio.Select(te => new Poco.TipoEnvio()
                {
                    Id = te.id_item,
                    Descripcion = te.TipoEnvio
                }).ToList();
            }
        }

        /// <summary>
        /// Devuelve la lista de equivalencias
        /// </summary>
        public IList<Poco.Equivalencia> Equivalencias
        {
            get
            {
                // Columns come from tbl_Estructuras rows whose t_origen equals this t_origen
                // ignoring case, e.g. 'Clientes' matches 'CLIENTES'; they keep the table's row
                // order, not OrdinalPosition, and CellsToText reads them in that order.
                return morfisData.SISBANF_C_Equivalencias.Select(e => new Poco.Equivalencia
                {
                    IdTipoEnvio = e.id_tipo_envio,
                    Origen = e.t_origen,
                    Destino = e.t_destino,
                    Columnas = morfisData.tbl_Estructuras.Where(c => c.t_origen.ToLower() == e.t_origen.ToLower()).Select(c => new Poco.Estructura
                    {
                        ColumnName = c.COLUMN_NAME,
                        DataType = c.DATA_TYPE,
                        CharacterMaximumLength = c.IsCHARACTER_MAXIMUM_LENGTHNull() ? default(int?) : c.CHARACTER_MAXIMUM_LENGTH,
                        OrdinalPosition = c.ORDINAL_POSITION,
                        Origen = c.t_origen
                    }).ToList()
                }).ToList();
            }
        }

        /// <summary>
        /// Devuelve la lista de todas las estructuras de los datos
        /// </summary>
        public IList<Poco.Estructura> Estructuras
        {
            get
            {
                // The null check is needed because a typed DataSet column property throws on a
                // DBNull value; a null limit leaves char cells unchecked in CellsToText.
                return morfisData.tbl_Estructuras.Select(et => new Poco.Estructura
                {
                    ColumnName = et.COLUMN_NAME,
                    DataType = et.DATA_TYPE,
                    CharacterMaximumLength = et.IsCHARACTER_MAXIMUM_LENGTHNull() ? default(int?) : et.CHARACTER_MAXIMUM_LENGTH,
                    OrdinalPosition = et.ORDINAL_POSITION,
                    Origen = et.t_origen
                }).ToList();
            }
        }

        public void Dispose()
        {
            morfisData.Dispose();
            morfisData = null;
        }
    }
}
