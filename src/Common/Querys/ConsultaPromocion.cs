/*
 * Builds the MySQL texts for promotions: lookups by consecutive number or by id, the active
 * promotions of a base product, a filtered listing, and the product lines that have promotions.
 * Each call returns a new StringBuilder. Most methods leave parameters such as @consecutivo,
 * @productoBase or @idPromocion for the caller to bind, while listaPromociones writes its two
 * filters straight into the text. The product table is joined twice under separate aliases, once
 * for the base product and once for the promotional one.
 */
using Common.Objetos;
using System.Linq;
using System.Text;

namespace Common.Querys
{
    public class ConsultaPromocion
    {
        //regresa la promocion a partir de un consecutivo
        public StringBuilder buscarPromocion()
        {
            StringBuilder str = new StringBuilder();

            // B is the base product and C the promotional one; their code and description columns
            // get distinct aliases so the two sets can be told apart in the result.
            str.Append("select A.idPromocion," +
                "A.codigo," +
                "A.consecutivo," +
                "A.descripcion," +
                "A.descripcionLarga," +
                "A.inicioVigencia," +
                "A.finVigencia," +
                "A.estatus," +
                "A.tipoPromocion," +
                "A.cantidadProductoBase," +
                "A.productoPromocion," +
                "A.cantidadProductoPromocion," +
                "A.procentajePromocion," +
                "A.sucursalAlta," +
                "A.fechaCreacion," +
                "A.usuarioCreacion," +
                "A.fechaModificacion," +
                "A.usuarioModificacion," +
                "B.codigoInterno as codigoInternoBase,B.idProducto as productoBase,B.descripcion as productoBaseDescripcion," +
                "C.codigoInterno as codigoInternoPromocion,C.idProducto as productoPromocion,C.descripcion as productoPromocionDescripcion, A.cantidadBase,A.sucursalPromocion ");

            str.Append(string.Format("from {0} A ", Tablas.PROMOCION));
            // Left joins keep the promotion even when a product id has no match; that product's
            // columns then come back null.
            str.Append(string.Format("left join {0} B on (A.productoBase=B.idProducto) ", Tablas.PRODUCTO));
            str.Append(string.Format("left join {0} C on (A.productoPromocion=C.idProducto) ", Tablas.PRODUCTO));
            // Only the consecutive number is matched, with no status or date filter, so inactive
            // or expired promotions are returned too.
            str.Append("where A.consecutivo=@consecutivo ");
            return str;
        }

        //busca lista de promociones activas y vigentes de un producto base
        public StringBuilder buscarPromocionProducto()
        {
            StringBuilder str = new StringBuilder();

            // No product join here: the rows carry the promotion's own columns, including the base
            // product id, but no product codes or descriptions.
            str.Append("select A.idPromocion," +
                "A.codigo," +
                "A.consecutivo," +
                "A.descripcion," +
                "A.descripcionLarga," +
                "A.inicioVigencia," +
                "A.finVigencia," +
                "A.estatus," +
                "A.tipoPromocion," +
                "A.cantidadProductoBase," +
                "A.productoPromocion," +
                "A.cantidadProductoPromocion," +
                "A.procentajePromocion," +
                "A.sucursalAlta," +
                "A.fechaCreacion," +
                "A.usuarioCreacion," +
                "A.fechaModificacion," +
                "A.usuarioModificacion," +
                "A.productoBase, A.cantidadBase, A.sucursalPromocion ");

            str.Append(string.Format("from {0} A ", Tablas.PROMOCION));
            str.Append("where A.productoBase=@productoBase ");
            // Only status 1 passes, and today's date as 'YYYY-MM-DD' must lie between start and
            // end inclusive, so a promotion whose validity ends today still matches.
            str.Append("and estatus=1 and DATE_FORMAT(now(),'%Y-%m-%d') between inicioVigencia and finVigencia ");


            return str;
        }

        //regrese una promocion a partir de su id
        public StringBuilder promocionPorId()
        {
            StringBuilder str = new StringBuilder();

            str.Append("select A.idPromocion," +
                "A.codigo," +
                "A.consecutivo," +
                "A.descripcion," +
                "A.descripcionLarga," +
                "A.inicioVigencia," +
                "A.finVigencia," +
                "A.estatus," +
                "A.tipoPromocion," +
                "A.cantidadProductoBase," +
                "A.productoPromocion," +
                "A.cantidadProductoPromocion," +
                "A.procentajePromocion," +
                "A.sucursalAlta," +
                "A.fechaCreacion," +
                "A.usuarioCreacion," +
                "A.fechaModificacion," +
                "A.usuarioModificacion," +
                "B.codigoInterno as codigoInternoBase,B.idProducto as productoBase,B.descripcion as productoBaseDescripcion," +
                "C.codigoInterno as codigoInternoPromocion,C.idProducto as productoPromocion,C.descripcion as productoPromocionDescripcion, A.cantidadBase, A.sucursalPromocion ");

            str.Append(string.Format("from {0} A ", Tablas.PROMOCION));
            str.Append(string.Format("left join {0} B on (A.productoBase=B.idProducto) ", Tablas.PRODUCTO));
            str.Append(string.Format("left join {0} C on (A.productoPromocion=C.idProducto) ", Tablas.PRODUCTO));
            // Same columns and joins as buscarPromocion; only the key used to find the row
            // differs.
            str.Append("where A.idPromocion=@idPromocion ");
            return str;
        }


        //regrese las promociones dado un estatus
        public StringBuilder listaPromociones(int estatus, int idLinea)
        {
            StringBuilder str = new StringBuilder();

            str.Append("select A.idPromocion, ");
            str.Append("A.codigo, ");
            str.Append("A.consecutivo, ");
            str.Append("A.descripcion, ");
            str.Append("A.descripcionLarga, ");
            // Only the start date is turned into dd/mm/yyyy text; the end date keeps its stored
            // form.
            str.Append("DATE_FORMAT(A.inicioVigencia,'%d/%m/%Y') as inicioVigencia, ");
            str.Append("A.finVigencia, ");
            str.Append("B.codigoInterno as codigoInternoBase, ");
            str.Append("A.productoBase, ");
            str.Append("B.descripcion as productoBaseDescripcion, ");
            str.Append("A.cantidadProductoBase, ");
            str.Append("A.productoPromocion as productoPromocion, ");
            str.Append("C.codigoInterno as codigoInternoPromocion, ");
            str.Append("C.descripcion as productoPromocionDescripcion, ");
            str.Append("A.cantidadProductoPromocion, ");
            str.Append("A.procentajePromocion, ");
            str.Append("A.estatus, ");
            str.Append("A.tipoPromocion, ");
            str.Append("A.fechaCreacion, ");
            str.Append("A.usuarioCreacion, ");
            str.Append("A.fechaModificacion, ");
            str.Append("A.usuarioModificacion, ");
            str.Append("A.sucursalAlta, ");
            str.Append("A.cantidadBase, ");
            str.Append("A.sucursalPromocion, ");
            str.Append("D.descripcion as sucursalPromocionStr ");

            str.Append(string.Format("from {0} A ", Tablas.PROMOCION));
            str.Append(string.Format("left join {0} B on (A.productoBase=B.idProducto) ", Tablas.PRODUCTO));
            str.Append(string.Format("left join {0} C on (A.productoPromocion=C.idProducto) ", Tablas.PRODUCTO));
            // Gives the name of the branch where the promotion applies, or null when no branch
            // matches.
            str.Append(string.Format("left join {0} D on (A.sucursalPromocion=D.idSucursal) ", Tablas.SUCURSAL));

            str.Append("where 1=1 ");
            // A negative estatus turns the status filter off, so -1 lists every status; zero or
            // more is written into the text, e.g. 1 gives "and A.estatus=1 ".
            if (estatus >= 0)
            {
                str.Append(string.Format("and A.estatus={0} ", estatus));
            }
            // An idLinea of zero or less skips the line filter; a positive one tests the
            // left-joined base product, so promotions without a base product drop out.
            if (idLinea > 0)
            {
                str.Append(string.Format("and B.idLinea={0} ", idLinea));
            }

            str.Append("ORDER by A.consecutivo");

            return str;
        }


        public StringBuilder obtenerLineasPromocion()
        {
            StringBuilder str = new StringBuilder();

            // Lists the lines of the base products of all promotions, whatever their status or
            // dates; "order by 1" sorts by the first selected column, idLinea.
            str.Append("select	distinct C.idLinea, C.descripcion ");
            str.Append(string.Format("from {0} A ", Tablas.PROMOCION));
            // These joins are inner, unlike the listing, so promotions without a base product or a
            // line add nothing.
            str.Append(string.Format("inner	join {0} B on (A.productoBase=B.idProducto) ", Tablas.PRODUCTO));
            str.Append(string.Format("inner	join {0} C on (B.idLinea=C.idLinea) ", Tablas.LINEA));
            str.Append("order	by 1 ");

            return str;
        }


    }
}
