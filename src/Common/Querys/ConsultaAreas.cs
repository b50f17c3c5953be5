/*
 * Builds two MySQL texts over areas: the active catalog with the full name of each area's employee
 * in charge, and the whole area list flagged for one employee, who is bound through @idEmpleado.
 */
using Common.Objetos;
using System.Linq;
using System.Text;

namespace Common.Querys
{
   public class ConsultaAreas
   {

      //metodo para obtener catalogo de areas
      public StringBuilder catalogoAreas()
      {

         StringBuilder str = new StringBuilder();

         // The name joins first name and both surnames with spaces; MySQL concat gives null if any
         // part is null.
         str.Append("select	A.idArea, descripcion, concat(C.nombre,' ',C.apellidoPaterno,' ',C.apellidoMaterno) as encargado, A.idEmpleado, A.aplicaRequisicion, A.estatus ");
         str.Append(string.Format("from {0} A ", Tablas.AREA));
         str.Append(string.Format("inner	join {0} B on (A.idEmpleado=B.idEmpleado) ", Tablas.EMPLEADO));
         str.Append(string.Format("inner	join {0} C on (B.idPersona=C.idPersona) ", Tablas.PERSONA));

         str.Append("where A.estatus=1 ");

         return str;

      }


      //metodo para obtener areas por empleado
      public StringBuilder empleadoAreas()
      {

         StringBuilder str = new StringBuilder();

         str.Append("select	A.idArea, ");
         str.Append("A.descripcion, ");
         str.Append("(case when B.idEmpleadoArea is null then 0 else 1 end) as seleccionado ");

         str.Append(string.Format("from {0} A ", Tablas.AREA));
         // The employee filter sits in the join rather than in a where clause, so every area stays
         // in the result; with areas 1, 2 and 3 and only 2 linked, seleccionado comes out 0, 1, 0.
         str.Append(string.Format("left join  {0} B on (A.idArea=B.idArea and B.idEmpleado=@idEmpleado) ", Tablas.EMPLEADO_AREA));

         str.Append("order by	A.descripcion ");

         return str;

      }




   }
}
