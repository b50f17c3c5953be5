/*
 * Builds the select statements for municipalities and cities, each joined to its state and sorted
 * by name. A positive idEstado adds a filter on @idEstado.
 */
using Common.Objetos;
using System.Text;

namespace Common.Querys
{
    public class ConsultaMunicipio
    {
        /// <summary>
        /// With idEstado 0 or less, every municipality of every state is returned.
        /// </summary>
        public StringBuilder listaMunicipios(int idEstado)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idMunicipio, A.descripcion, A.idEstado, B.descripcion as estado, A.estatus ");
            sql.Append(string.Format("from {0} A ", Tablas.MUNICIPIO));
            sql.Append(string.Format("inner join {0} B on (A.idEstado=B.idEstado) ", Tablas.ESTADO));
            if (idEstado > 0)
            {
                sql.Append("where B.idEstado = @idEstado ");
            }
            sql.Append("order by A.descripcion");
            return sql;
        }
        public StringBuilder listaCiudades(int idEstado)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idCiudad, A.descripcion, A.idEstado, B.descripcion as estado, A.estatus ");
            sql.Append(string.Format("from {0} A ", Tablas.CIUDAD));
            sql.Append(string.Format("inner join {0} B on (A.idEstado=B.idEstado) ", Tablas.ESTADO));
            if (idEstado > 0)
            {
                sql.Append("where B.idEstado = @idEstado ");
            }
            sql.Append("and A.estatus = 1 ");
            sql.Append("order by A.descripcion");
            return sql;
        }

    }
}
