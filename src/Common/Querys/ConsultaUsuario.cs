/*
 * Builds the SQL for users: an update that can leave the password untouched, and a catalogue list
 * that shows each user's employee name.
 */
using Common.Objetos;
using Common.Entities;
using System.Text;

namespace Common.Querys
{
    public class ConsultaUsuario
    {
        public StringBuilder actualizarUsuario(bool actualizarPassword)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} ",Tablas.USUARIO));
            sql.Append("set intentos=@intentos, ");
            if (actualizarPassword)
            {
                sql.Append("password=@password, ");
            }
            sql.Append("estatus=@estatus, ");
            sql.Append("idEmpleado=@idEmpleado, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("fechaModificacion=@fechaModificacion, ");
            sql.Append("clavePersonal=@clavePersonal ");
            sql.Append("where idUsuario=@idUsuario");
            return sql;
        }

        /// <summary>
        /// Lists users sorted by username. The employee's full name is built from the person's
        /// first name and two surnames separated by spaces. Users without a matching employee and
        /// person row are left out by the inner joins.
        /// </summary>
        public StringBuilder catalogoUsuario()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idUsuario,A.username,A.estatus,concat(C.nombre,' ',C.apellidoPaterno,' ',C.apellidoMaterno) as empleadoStr ");
            sql.Append(string.Format("from {0} A ",Tablas.USUARIO));
            sql.Append(string.Format("inner join {0} B on (A.idEmpleado=B.idEmpleado)",Tablas.EMPLEADO));
            sql.Append(string.Format("inner join {0} C on (B.idPersona=C.idPersona)",Tablas.PERSONA));
            sql.Append("order by A.username ");
            return sql;
        }
    }
}
