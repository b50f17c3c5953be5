/*
 * Builds the SQL for orders: reading an order header by branch, consecutive and type, listing its
 * lines from either the uniform catalog or the product catalog, undoing fulfillment, and setting a
 * line's negotiated purchase price. Each method returns new text that the caller runs with the
 * matching @ parameters bound.
 */
using System.Linq;
using System.Text;

namespace Common.Querys
{
    /// <summary>
    /// Clase ConsultaOrden que contiene los querys usados para las Ordenes
    /// </summary>
    public class ConsultaOrden
    {
        #region Consultas Ordenes
        
        /// <summary>
        /// Obtiene loa Encabezado de la Orden
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarOrden()
        {
            // All three of @idSucursal, @consecutivo and @tipoOrden must match; a consecutive is
            // identified within its branch and order type.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select idOrden,consecutivo,tipoOrden,idProveedor,idSucursal,fechaEntrega, ");
            sentencia.Append("estatus,metodoSurtido,comentarios,maquina,referenciaOrden,solicitante, ");
            sentencia.Append("usuarioSurtido,fechaSurtido,motivoCancelacion,usuarioCancelacion,fechaCancelacion, ");
            sentencia.Append("usuarioCreacion,fechaCreacion,fechaModificacion,usuarioModificacion ");
            sentencia.Append(string.Format("from {0} ",Objetos.Tablas.ORDEN));
            sentencia.Append("where idSucursal=@idSucursal ");
            sentencia.Append("and consecutivo=@consecutivo ");
            sentencia.Append("and tipoOrden=@tipoOrden ");
            return sentencia;
        }

        /// <summary>
        /// Busca los Productos de la Orden
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarProductosOrden(bool esUniforme)
        {
            StringBuilder sentencia = new StringBuilder();
            // Uniform lines read UNIFORME and alias its columns, with codigo as codigoInterno and
            // a constant cantidadVenta of 1. This way both branches return the same column names
            // to the caller. In both branches the join condition is in WHERE, not in an ON clause.
            if (esUniforme)
            {
                sentencia.Append("select 	A.idProductoOrden,A.idOrden,A.idProducto,A.cantidadSolicitada,A.cantidadSurtida, ");
                sentencia.Append("A.precioCompraActual,A.precioCompraOrden,A.idSucursal,A.estatusProducto, ");
                sentencia.Append("A.productoReferencia, B.descripcion, B.codigo as codigoInterno, B.idProducto as productoReferencia, 1 as cantidadVenta ");
                sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.PRODUCTO_ORDEN));
                sentencia.Append(string.Format("inner join {0} B ", Objetos.Tablas.UNIFORME));
                sentencia.Append("where A.idOrden=@idOrden ");
                sentencia.Append("and A.idProducto =B.idUniforme ");
            }
            else
            {
                sentencia.Append("select A.idProductoOrden,A.idOrden,A.idProducto,A.cantidadSolicitada,A.cantidadSurtida, ");
                sentencia.Append("A.precioCompraActual,A.precioCompraOrden,A.idSucursal,A.estatusProducto,A.productoReferencia, ");
                sentencia.Append("B.descripcion, B.codigoInterno, B.productoReferencia, B.cantidadVenta ");
                sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.PRODUCTO_ORDEN));
                sentencia.Append(string.Format("inner join {0} B ", Objetos.Tablas.PRODUCTO));
                sentencia.Append("where A.idOrden=@idOrden ");
                sentencia.Append("and A.idProducto =B.idProducto ");
            }
            return sentencia;
        }

        /// <summary>
        /// Cancela el surtido de la Orden
        /// </summary>
        /// <returns></returns>
        public StringBuilder quitarSurtido()
        {
            StringBuilder sentencia = new StringBuilder();
            // Two statements in one text: the header goes back to estatus 0 with no fulfillment
            // method or reference, and every line of @idOrden gets a fulfilled quantity of 0. The
            // line reset does not check @tipoOrden. The connection must allow several statements
            // per command.
            sentencia.Append(string.Format("update {0} set estatus=0,metodoSurtido=0,referenciaOrden='' where idOrden=@idOrden and tipoOrden=@tipoOrden; ",Objetos.Tablas.ORDEN));
            sentencia.Append(string.Format("update {0} set cantidadSurtida=0,estatusProducto=0 where idOrden=@idOrden; ", Objetos.Tablas.PRODUCTO_ORDEN));
            return sentencia;
        }

        /// <summary>
        /// Actualiza el Precio Negociado
        /// </summary>
        /// <returns></returns>
        public StringBuilder actualizarPrecioNegociado()
        {
            StringBuilder sentencia = new StringBuilder();
            // Changes the negotiated price of the one order line that matches both @idOrden and
            // @idProducto.
            sentencia.Append(string.Format("update {0} set precioCompraOrden=@precioCompraOrden where idOrden=@idOrden and idProducto=@idProducto; ", Objetos.Tablas.PRODUCTO_ORDEN));
            return sentencia;
        }
        #endregion
    }
}
