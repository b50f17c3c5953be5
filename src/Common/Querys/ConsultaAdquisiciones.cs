/*
 * Builds the MySQL text that lists one employee's acquisition records, newest first, with each
 * concept's description taken from the acquisition catalog; the caller binds @idEmpleado before
 * running it.
 */
using Common.Objetos;
using System.Linq;
using System.Text;

namespace Common.Querys
{
   public class ConsultaAdquisiciones
   {

      public StringBuilder selectAdquisicionesEmpleado()
      {

         StringBuilder str = new StringBuilder();

         str.Append("select	A.idAdquisicionEmpleado,C.descripcion as concepto,A.comentarios,A.monto,A.fecha,A.estatus,A.fechaCreacion, A.usuarioCreacion, A.periodos, A.consecutivo,A.idSucursal,A.comentariosEstatus ");
         str.Append(string.Format("from	{0} A ", Tablas.ADQUISICION_EMPLEADO));
         str.Append(string.Format("inner join {0} B on (A.idEmpleado=B.idEmpleado) ", Tablas.EMPLEADO));
         // Both joins are inner, so a record whose employee or concept code has no matching row is
         // left out of the list.
         str.Append(string.Format("inner join {0} C on (A.codigoConcepto=C.codigo) ", Tablas.CATALOGO_ADQUISICION));

         str.Append("where	A.idEmpleado=@idEmpleado ");

         str.Append("order by	A.fechaCreacion desc");

         return str;

      }

   }
}
