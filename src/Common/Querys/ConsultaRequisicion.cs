/*
 * Builds two MySQL texts over requisitions: a branch's list within a creation date range, with the
 * names of the origin and destination areas, and an update that puts one requisition back to
 * status 0.
 */
using Common.Objetos;
using System;
using System.Linq;
using System.Text;

namespace Common.Querys
{
   public class ConsultaRequisicion
   {
      /// <summary>
      /// Consulta a la base de datos para obtener las requisiciones en un rango o estatus
      /// </summary>
      /// <returns>String de la consulta</returns>
      public StringBuilder obtenerRequisiciones()
      {
         StringBuilder str = new StringBuilder();

         str.Append("select	A.idRequisicion, ");
         str.Append("A.consecutivo, ");
         str.Append("A.idAreaOrigen as idOrigen, ");
         str.Append("B.descripcion as origen, ");
         str.Append("A.idAreaDestino as idDestino, ");
         str.Append("C.descripcion as destino, ");
         str.Append("A.estatus, ");
         str.Append("A.comentarios ");
         str.Append(string.Format("from {0} A ", Tablas.REQUISICION));
         str.Append(string.Format("inner	join {0} B on (A.idAreaOrigen=B.idArea) ", Tablas.AREA));
         str.Append(string.Format("inner	join {0} C on (A.idAreaDestino=C.idArea) ", Tablas.AREA));
         // The parentheses group the date range with status 4, and the branch test applies to
         // both, so a branch's status-4 requisitions appear whatever their date. Cutting the
         // creation date to 'YYYY-MM-DD' keeps the whole end day in range.
         str.Append("where (DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin or A.estatus in (4)) ");
         str.Append("and A.idSucursal=@idSucursal");

         return str;
      }


      //metodo para regresar el estatus a un estatus anterior
      public StringBuilder regresarEstatus()
      {

         StringBuilder str = new StringBuilder();

         str.Append(string.Format("update {0} ", Tablas.REQUISICION));
         // Resets the status to 0, sets driver and truck to -1 and empties the status comments;
         // unless both id and consecutive match, no row changes.
         str.Append("set estatus=0, ");
         str.Append("chofer=-1, ");
         str.Append("idCamion=-1, ");
         str.Append("comentariosEstatus='' ");
         str.Append("where idRequisicion=@idRequisicion ");
         str.Append("and consecutivo=@consecutivo ");

         return str;


      }

   }
}
