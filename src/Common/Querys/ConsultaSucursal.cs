/*
 * Builds the update that overwrites the editable fields of one branch (sucursal) selected by
 * @idSucursal.
 */
using Common.Objetos;
using Common.Entities;
using System.Text;

namespace Common.Querys
{
    public class ConsultaSucursal
    {
        public StringBuilder actualizarSucursal()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} ",Tablas.SUCURSAL));
            sql.Append("set descripcion=@descripcion, ");
            sql.Append("telefono=@telefono, ");
            sql.Append("propietario=@propietario, ");
            sql.Append("correo=@correo, ");
            sql.Append("fax=@fax, ");
            sql.Append("rfc=@rfc, ");
            sql.Append("cp=@cp, ");
            sql.Append("fechaModificacion=@fechaModificacion, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("abreviatura=@abreviatura, ");
            sql.Append("idEstado=@idEstado ");
            sql.Append("where idSucursal=@idSucursal");
            return sql;
        }
    }
}
