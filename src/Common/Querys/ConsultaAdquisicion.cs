using Common.Objetos;
using System;
using System.Linq;
using System.Text;

namespace Common.Querys
{
   public class ConsultaAdquisicion
   {

      /// <summary>
      /// Metodo usado para obtener los productos de la adquisicion a partir del id de la adquisicion
      /// </summary>
      /// <returns>Consulta String de mysql</returns>
      public StringBuilder productosAdquisicion()
      {
         StringBuilder str = new StringBuilder();
         str.Append("select	A.idProductoAdquisicion,A.idAdquisicion,A.idProducto,A.cantidad,A.precio, ");
         str.Append("A.importe,B.codigoInterno,B.descripcion,B.productoReferencia,B.cantidadVenta ");

         str.Append(string.Format("from	{0} A ", Tablas.PRODUCTO_ADQUISICION));
         // The inner join leaves out lines whose product has no row in the product table.
         str.Append(string.Format("inner	join {0} B on (A.idProducto=B.idProducto) ", Tablas.PRODUCTO));

         // The 1=1 condition lets the next filter start with "and".
         str.Append("where 1=1 ");
         str.Append("and idAdquisicion=@idAdquisicion ");

         return str;
      }



   }
}
