/*
 * Builds the SQL for neighbourhoods (colonias): a list filtered by municipality, a full update,
 * and the distance-based table of shipping parameters. Each method returns a new StringBuilder
 * with @-named parameters for the caller to bind.
 */
using Common.Objetos;
using System.Text;

namespace Common.Querys
{
    public class ConsultaColonia
    {
        /// <summary>
        /// A positive idMunicipio limits the list to that municipality, and zero or less lists all
        /// of them. Both cases are sorted by name and include the municipality name taken from the
        /// join.
        /// </summary>
        public StringBuilder listaColonias(int idMunicipio)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idColonia, A.descripcion, A.parametro, A.flete, A.fleteDomingo, A.estatus, B.descripcion as municipio, A.codigoPostal,kilometros, costoKm ");
            sql.Append(string.Format("from {0} A ", Tablas.COLONIA));
            sql.Append(string.Format("inner join {0} B on (A.idMunicipio=B.idMunicipio)", Tablas.MUNICIPIO));
            if (idMunicipio > 0)
            {
                sql.Append("where B.idMunicipio=@idMunicipio ");
            }
            sql.Append("order by A.descripcion");
            return sql;
        }
        public StringBuilder actualizarColonia()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} ", Tablas.COLONIA));
            sql.Append("set  descripcion=@descripcion, ");
            sql.Append("idPais=@idPais, ");
            sql.Append("idEstado=@idEstado, ");
            sql.Append("idMunicipio=@idMunicipio, ");
            sql.Append("codigoPostal=@codigoPostal, ");
            sql.Append("parametro=@parametro, ");
            sql.Append("flete=@flete, ");
            sql.Append("fleteDomingo=@fleteDomingo, ");
            sql.Append("estatus=@estatus, ");
            sql.Append("fechaModificacion=@fechaModificacion, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("kilometros=@kilometros, ");
            sql.Append("costoKm=@costoKm ");
            sql.Append("where idColonia=@idColonia");
            return sql;
        }

        /// <summary>
        /// Lists every shipping-parameter range ordered by its starting kilometre, with no filter.
        /// </summary>
        public StringBuilder parametrosColonia()
        {
            var sql = new StringBuilder();

            sql.Append("select idParametroColonia,kmInicial,kmFinal,costoKM,parametro,envio,envioDomingoFestivo,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion ");            
            sql.Append(string.Format("from {0} A ", Tablas.PARAMETRO_COLONIA));
        sql.Append("order by kmInicial ASC");
            return sql;
        }

        public StringBuilder obtenerParametroEnvio()
        {
            var sql = new StringBuilder();
            sql.Append("select idParametroColonia,kmInicial,kmFinal,costoKM,parametro,envio,envioDomingoFestivo,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion ");
            sql.Append(string.Format("from {0} A ", Tablas.PARAMETRO_COLONIA));
            sql.Append("where @kilometros between kmInicial and kmFinal ");
            return sql;
        }
    }
}
