/*
 * Builds SQL statement text for transfers (traspasos) and remisiones, using MySQL functions such
 * as ifnull, DATE_FORMAT and DATEDIFF. Each method returns a new StringBuilder holding one
 * statement, or two in rehabilitar, with named @parameters that the caller must bind before
 * running it. Table names come from the Tablas constants. Some statements also embed the logged-in
 * user from UsuarioLoginCache and the machine name, so the text depends on the session at the
 * moment it is built. The flow methods map a FlujoPedido stage to the columns stamped for that
 * stage, and replicarFlujo copies trip 1 of a flow into a new trip.
 */
using System;
using System.Linq;
using System.Text;
using Common.Cache;
using Common.ValueObjects;
using Common.Objetos;

namespace Common.Querys
{
    /// <summary>
    /// Query builders for transfers between branches, covering regular products and uniforms, plus
    /// the transfer delivery flow. Nothing is shared between calls, so one instance can be reused
    /// freely.
    /// </summary>
    public class ConsultaTraspaso
    {
        public StringBuilder buscarTraspaso(long idTraspaso = 0L)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select idTraspaso,consecutivo,numeroOrden,idSucursalOrigen,idSucursalDestino, estatus, ");
            query.Append("descuento,monto,iva,total,impreso,numeroImpresion,motivoCancelacion, usuarioCreacion, ");
            query.Append("fechaCreacion,usuarioCancelacion,fechaCancelacion,usuarioModificacion,fechaModificacion, chofer, idCamion, ifnull(null, '0001-01-01 00:00:00') as fechaEntrega,atendio ");
            query.Append($"from {Tablas.TRASPASO} ");
            query.Append("where idSucursalOrigen=@idSucursalOrigen ");
            if (idTraspaso > 0L)
            {
                query.Append("and idTraspaso=@idTraspaso ");
            }
            else
            {
                query.Append("and consecutivo=@consecutivo ");
            }

            return query;
        }

        public StringBuilder buscarTraspasoUniforme(long idTraspaso = 0L)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select idTraspasoUniforme,consecutivo,numeroOrden,idSucursalOrigen,idSucursalDestino, estatus, ");
            query.Append("descuento,monto,iva,total,impreso,numeroImpresion,motivoCancelacion, usuarioCreacion, ");
            query.Append("fechaCreacion,usuarioCancelacion,fechaCancelacion,usuarioModificacion,fechaModificacion, chofer, idCamion, ifnull(null, '0001-01-01 00:00:00') as fechaEntrega,atendio ");
            query.Append($"from {Tablas.TRASPASO_UNIFORME} ");
            query.Append("where idSucursalOrigen=@idSucursalOrigen ");
            if (idTraspaso > 0L)
            {
                query.Append("and idTraspasoUniforme=@idTraspasoUniforme ");
            }
            else
            {
                query.Append("and consecutivo=@consecutivo ");
            }

            return query;
        }

        /// <summary>
        /// Returns the lines of one transfer joined to their product. The join condition is given
        /// in the WHERE clause, because the INNER JOIN has no ON.
        /// </summary>
        public StringBuilder buscarProductosTraspaso(bool vieneDeTablero = false)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select A.idProductoTraspaso, A.idTraspaso, A.idProducto, ");
            query.Append("A.cantidad, A.iva, A.subtotal, ");//no.3
            query.Append("A.descuento, B.descripcion, B.codigoInterno, B.productoReferencia, B.cantidadVenta,B.peso, ");
            // When called from the board, price, amount and total are recalculated from the
            // product's current sale price rather than read from the stored line. For example, 3
            // units at 12.50 give importe and total of 37.50. Both branches keep the aliases
            // precio, importe and total, so one reader can map either result.
            if (vieneDeTablero)
            {
                query.Append("B.precioVenta as precio, round(A.cantidad*B.precioVenta,2) as importe,round(A.cantidad*B.precioVenta,2) as total ");
            }
            else
            {
                query.Append("A.precio, A.importe,A.total ");
            }
            query.Append($"from {Tablas.PRODUCTO_TRASPASO} A ");
            query.Append($"inner join {Tablas.PRODUCTO} B ");
            query.Append("where A.idTraspaso=@idTraspaso ");
            query.Append("and A.idProducto =B.idProducto ");
            return query;
        }

        /// <summary>
        /// Gives uniform lines the same columns that product lines use. cantidadVenta is fixed at
        /// 1, peso at 0, and the uniform's idProducto is aliased as productoReferencia. The code
        /// column is named codigo here, not codigoInterno.
        /// </summary>
        public StringBuilder buscarProductosTraspasoUniforme(bool vieneDeTablero = false)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select A.idUniformeTraspaso, A.idTraspasoUniforme, A.idUniforme, ");
            query.Append("A.cantidad, A.iva, A.subtotal, A.descuento,B.descripcion, B.codigo, B.idProducto as productoReferencia, ");
            query.Append("1 as cantidadVenta,0 as peso, A.precio, A.importe,A.total ");
            query.Append($"from {Tablas.UNIFORME_TRASPASO} A ");
            query.Append($"inner join {Tablas.UNIFORME} B ");
            query.Append("where A.idTraspasoUniforme=@idTraspasoUniforme ");
            query.Append("and A.idUniforme =B.idUniforme ");
            return query;
        }

        /// <summary>
        /// Returns an empty builder for GUARDADO and for any stage without a case, such as FRENTE,
        /// so the caller must check the length before running it. The stage is written into the SQL
        /// as its integer value.
        /// </summary>
        public StringBuilder updateFlujoTraspaso(FlujoPedido flujoTraspaso)
        {
            StringBuilder query = new StringBuilder();
            switch (flujoTraspaso)
            {
                case FlujoPedido.GUARDADO:
                    break;
                // Printing updates every flow row of the transfer, because no trip filter is
                // applied. It records the current user and this machine's name as literals in the
                // text.
                case FlujoPedido.IMPRESO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaImpreso=@fechaImpreso,usuarioImpresion='{UsuarioLoginCache.username}',maquinaImpresion='{Environment.MachineName}',impresora=@impresora where idTraspaso=@idTraspaso");
                    break;
                case FlujoPedido.PROCESO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaProceso=@fechaProceso,usuarioProceso='{UsuarioLoginCache.username}' ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                case FlujoPedido.CARGANDO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaCargando=@fechaCargando,usuarioCargando='{UsuarioLoginCache.username}' ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                // The dispatch stage needs every route parameter bound: chofer, checador,
                // observacionSalida, idCamion and costoViaje, plus @numeroViaje.
                case FlujoPedido.EN_RUTA:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaRuta=@fechaRuta,usuarioRuta='{UsuarioLoginCache.username}',chofer=@chofer,checador=@checador,observacionSalida=@observacionSalida,idCamion=@idCamion,costoViaje=@costoViaje ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                case FlujoPedido.ENTREGADO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaEntregado=@fechaEntregado,usuarioEntregado='{UsuarioLoginCache.username}',observacionEntrega=@observacionEntrega ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                // Cancelling and blocking apply to all trips of the transfer, because there is no
                // numeroViaje filter.
                case FlujoPedido.CANCELADO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaCancelado=@fechaCancelado,usuarioCancelado='{UsuarioLoginCache.username}',motivoCancelacion=@motivoCancelacion ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    break;
                case FlujoPedido.BLOQUEADO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso} ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    break;
                case FlujoPedido.CLIENTE:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaClienteLleva=@fechaClienteLleva,usuarioClienteLleva='{UsuarioLoginCache.username}' ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    break;
                // Unlike the other stages, the user who recorded the failed delivery comes from
                // @usuarioNoEntregado rather than from the session cache.
                case FlujoPedido.NO_ENTREGADO:
                    query.Append($"update {Tablas.FLUJO_TRASPASO} ");
                    query.Append($"set estatus={(int)flujoTraspaso},fechaNoEntregado=@fechaNoEntregado,usuarioNoEntregado=@usuarioNoEntregado,observacionNoEntregado=@observacionNoEntregado ");
                    query.Append("where idTraspaso=@idTraspaso ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;

            }
            return query;
        }

        public StringBuilder replicarFlujo(int numeroViaje)
        {
            StringBuilder query = new StringBuilder();
            query.Append($"insert into {Tablas.FLUJO_TRASPASO} ");
            // The select list is matched to the table by position, with no column list. If a
            // column is added to or reordered in the flow table, this statement no longer lines up
            // and must be edited to match.
            query.Append($"select idTraspaso, {(int)FlujoPedido.IMPRESO} , fechaGuardado, fechaImpreso, maquinaImpresion, impresora, usuarioImpresion, now(), usuarioProceso, fechaCargando, '', ");
            query.Append("fechaRuta, '', '', -1, -1, -1, fechaEntregado, '', '', fechaCancelado, usuarioCancelado, ");//no.11
            query.Append($"motivoCancelacion, {numeroViaje},fechaClienteLleva,usuarioClienteLleva,fechaNoEntregado,'','',0,0,@esFaltante ");
            query.Append($"from {Tablas.FLUJO_TRASPASO} ");
            query.Append("where idTraspaso=@idTraspaso ");
            // Copies from trip 1 only, so a transfer with no trip 1 row inserts nothing.
            query.Append("and numeroViaje=1 ");
            return query;
        }
    }
    /// <summary>
    /// Query builders for remisiones and quotations: header, lines, invoice concepts, comments,
    /// payment data and the delivery flow.
    /// </summary>
    public class ConsultaRemision
    {
        /// <summary>
        /// The soloLectura flag switches to the read-only table. The "where 1=1" lets every later
        /// filter begin with "and".
        /// </summary>
        public StringBuilder buscarRemision(RemisionDTO remisionDTO)
        {
            string tabla = remisionDTO.soloLectura ? Tablas.REMISION_LECTURA : Tablas.REMISION;
            StringBuilder query = new StringBuilder();
            query.Append("select idRemision, numeroCotizacion, consecutivo, ");
            query.Append("tipo, idCliente, idDomicilio, fechaEntrega, ");
            query.Append("idSucursal, recibe, estatus, descuento, ");
            query.Append("monto, iva, parametro, envio, envioDomingo, ");
            query.Append("total, impreso, atiende, entrega, fechaPago, ");
            query.Append("motivoCancelacion, llaveComprobante, esFrente, ");
            query.Append("fleteDomingo, pagado, envioExpress, ");
            query.Append("envioCredito, mejoravit, montosCeros, numeroImpresion, usuarioCreacion, ");
            query.Append("fechaCreacion, usuarioCancelacion, fechaCancelacion, comentarios, usuarioPago, sucursalPago, esTransferencia, equipoDeSeguridad, ");
            query.Append("canal ");
            query.Append($"from {tabla} ");
            query.Append("where 1=1 ");
            // When no idRemision is given, the search is by branch, with consecutivo and
            // numeroCotizacion added only when they are positive. If both are 0, every remision of
            // the branch matches.
            if (remisionDTO.idRemision == 0L)
            {
                query.Append("and idSucursal=@idSucursal ");
                if (remisionDTO.consecutivo > 0)
                {
                    query.Append("and consecutivo=@consecutivo ");
                }

                if (remisionDTO.numeroCotizacion > 0)
                {
                    query.Append("and numeroCotizacion=@numeroCotizacion ");
                }
            }
            else
            {
                query.Append("and idRemision=@idRemision ");
            }
            return query;
        }

        /// <summary>
        /// Lines are joined to the product table both for descriptions and for the product's
        /// current sale price. That price is returned as tmpPrecioVenta, next to the stored line
        /// price.
        /// </summary>
        public StringBuilder buscarProductosRemision(bool soloLectura)
        {
            string tabla = soloLectura ? Tablas.PRODUCTO_REMISION_LECTURA : Tablas.PRODUCTO_REMISION;
            StringBuilder query = new StringBuilder();
            query.Append("select A.idProductoRemision, A.idRemision, A.idProducto, ");
            query.Append("A.cantidad, A.precio, A.importe, A.iva, A.subtotal, ");
            query.Append("A.descuento, A.total, B.descripcion, B.codigoInterno, B.productoReferencia, B.cantidadVenta, A.atipica, A.consecutivoPromocion, A.idIncidenciaCliente, A.precioCompra, B.precioVenta as tmpPrecioVenta,B.peso ");
            query.Append($"from {tabla} A ");
            query.Append($"inner join {Tablas.PRODUCTO} B on (A.idProducto =B.idProducto)");
            query.Append("where A.idRemision=@idRemision ");
            return query;
        }

        public StringBuilder generarRemision()
        {
            StringBuilder query = new StringBuilder();
            query.Append($"update {Tablas.REMISION} ");
            query.Append("set consecutivo=@consecutivo, ");
            query.Append("estatus=@estatus, ");
            query.Append("comentarios=@comentarios, ");
            query.Append("fechaCreacion=@fechaCreacion, ");
            query.Append("fechaEntrega=@fechaEntrega ");
            query.Append("where idRemision=@idRemision ");
            return query;
        }

        public StringBuilder listaPresupuestosRemisiones(RemisionDTO remisionDTO)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select A.idRemision, A.numeroCotizacion, A.consecutivo, ");
            // Companies (tipoPersona 'M') are shown by nombre alone. Any other person type shows
            // the name followed by both surnames.
            query.Append("(case when C.tipoPersona = 'M' then C.nombre else concat(C.nombre,' ', C.apellidoPaterno,' ', C.apellidoMaterno) end) as cliente, ");
            query.Append("A.monto, A.atiende, A.fechaCreacion as fecha, A.estatus ");
            query.Append($"from {Tablas.REMISION} A ");
            query.Append($"inner join {Tablas.CLIENTE} B on (A.idCliente=B.idCliente)");
            query.Append($"inner join {Tablas.PERSONA} C on (B.idPersona=C.idPersona)");
            query.Append("where DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
            // Quotations are rows that have a quotation number but no consecutivo yet. Any other
            // action lists only rows whose consecutivo is above 0.
            if (remisionDTO.accion == AccionesRemision.BUSCAR_COTIZACION)
            {
                query.Append("and A.numeroCotizacion>0 ");
                query.Append("and A.consecutivo=0 ");
            }
            else
            {
                query.Append("and A.consecutivo>0 ");
            }

            // Sorts by the first column, idRemision, so the newest rows come first.
            query.Append("order by 1 desc ");
            return query;
        }

        /// <summary>
        /// Works like updateFlujoTraspaso but on the remision flow, and adds the FRENTE stage. For
        /// GUARDADO and any stage without a case, it returns an empty builder.
        /// </summary>
        public StringBuilder updateFlujoPedido(FlujoPedido flujoPedido, int numeroViaje = 0)
        {
            string clausula = "";
            StringBuilder query = new StringBuilder();
            switch (flujoPedido)
            {
                case FlujoPedido.GUARDADO:
                    break;
                case FlujoPedido.IMPRESO:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaImpreso=@fechaImpreso,usuarioImpresion='{UsuarioLoginCache.username}',maquinaImpresion='{Environment.MachineName}',impresora=@impresora where idRemision=@idRemision");
                    break;
                case FlujoPedido.PROCESO:
                    // With numeroViaje 0 the process stage is stamped on every trip of the
                    // remision. A positive value limits it to @numeroViaje, which must then be
                    // bound.
                    if (numeroViaje > 0)
                    {
                        clausula = "and numeroViaje=@numeroViaje";
                    }

                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaProceso=@fechaProceso,usuarioProceso='{UsuarioLoginCache.username}' ");
                    query.Append($"where idRemision=@idRemision {clausula}");
                    break;
                case FlujoPedido.CARGANDO:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaCargando=@fechaCargando,usuarioCargando='{UsuarioLoginCache.username}' ");
                    query.Append("where idRemision=@idRemision ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                case FlujoPedido.EN_RUTA:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaRuta=@fechaRuta,usuarioRuta='{UsuarioLoginCache.username}',chofer=@chofer,checador=@checador,observacionSalida=@observacionSalida,idCamion=@idCamion,costoViaje=@costoViaje ");
                    query.Append("where idRemision=@idRemision ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                case FlujoPedido.ENTREGADO:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaEntregado=@fechaEntregado,usuarioEntregado='{UsuarioLoginCache.username}',observacionEntrega=@observacionEntrega ");
                    query.Append("where idRemision=@idRemision ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                case FlujoPedido.CANCELADO:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaCancelado=@fechaCancelado,usuarioCancelado='{UsuarioLoginCache.username}',motivoCancelacion=@motivoCancelacion ");
                    query.Append("where idRemision=@idRemision ");
                    break;
                case FlujoPedido.BLOQUEADO:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido} ");
                    query.Append("where idRemision=@idRemision ");
                    break;
                // Unlike the transfer version, CLIENTE here is applied to a single trip and needs
                // @numeroViaje.
                case FlujoPedido.CLIENTE:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaClienteLleva=@fechaClienteLleva,usuarioClienteLleva='{UsuarioLoginCache.username}' ");
                    query.Append("where idRemision=@idRemision ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;
                // Records the branch handling the order from @idSucursalFrente, across all trips
                // of the remision.
                case FlujoPedido.FRENTE:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaFrente=@fechaFrente,usuariofrente='{UsuarioLoginCache.username}',idSucursalFrente=@idSucursalFrente ");
                    query.Append("where idRemision=@idRemision ");
                    break;
                case FlujoPedido.NO_ENTREGADO:
                    query.Append($"update {Tablas.FLUJO_REMISION} ");
                    query.Append($"set estatus={(int)flujoPedido},fechaNoEntregado=@fechaNoEntregado,usuarioNoEntregado=@usuarioNoEntregado,observacionNoEntregado=@observacionNoEntregado ");
                    query.Append("where idRemision=@idRemision ");
                    query.Append("and numeroViaje=@numeroViaje ");
                    break;

            }
            return query;
        }

        /// <summary>
        /// Returns the remision's lines with columns aliased as invoice concept fields
        /// (ClaveProdServ, ValorUnitario, Importe and so on). Stored prices include tax, so the tax
        /// is removed by dividing by 1 + tasaCuota. For example, with precio 116, total 232 and
        /// tasaCuota 0.16, this gives ValorUnitario 100.00, Importe 200.00 and montoImpuesto 32.00.
        /// Every line's product must have a unit of measure and a fiscal unit, or the inner joins
        /// drop that line.
        /// </summary>
        public StringBuilder obtenerConceptosRemision()
        {
            StringBuilder query = new StringBuilder();
            query.Append("select A.idRemision,A.idProducto,B.codigoFiscal as ClaveProdServ,B.codigoInterno as NoIdentificacion,A.cantidad as Cantidad,B.descripcion as Descripcion, ");
            query.Append("C.claveUnidadMedida as ClaveUnidad,round(A.precio/(1 + B.tasaCuota),2) as ValorUnitario, ");
            query.Append("round(A.total/(1 + B.tasaCuota),2) as Importe,A.descuento as Descuento,round((A.total/(1 + B.tasaCuota))*B.tasaCuota,2) as montoImpuesto, ");
            query.Append("D.unidad as Unidad,B.objImpuesto as ObjetoImp,B.impuesto as Impuesto,B.tipoFactor as TipoFactor,B.tasaCuota as TasaOCuota ");
            query.Append($"from {Tablas.PRODUCTO_REMISION} A ");
            query.Append($"inner join {Tablas.PRODUCTO} B on (A.idProducto=B.idProducto) ");
            query.Append($"inner join {Tablas.UNIDAD_MEDIDA} C on (B.idUnidadMedida=C.idUnidadMedida) ");
            query.Append($"inner join {Tablas.CFDI_UNIDAD} D on (B.idUnidad=D.idUnidad) ");
            query.Append("where idRemision=@idRemision ");
            return query;
        }

        public StringBuilder replicarFlujo(int numeroViaje)
        {
            StringBuilder query = new StringBuilder();
            query.Append($"insert into {Tablas.FLUJO_REMISION} ");
            query.Append($"select idRemision, {(int)FlujoPedido.IMPRESO} , fechaGuardado, fechaImpreso, maquinaImpresion, impresora, usuarioImpresion, now(), usuarioProceso, fechaCargando, '', ");
            query.Append("fechaRuta, '', '', -1, -1, -1, fechaEntregado, '', '', fechaCancelado, usuarioCancelado, ");//no.11
            query.Append($"motivoCancelacion, usuarioClienteLleva, fechaClienteLleva, usuarioFrente, fechaFrente, idSucursalFrente, {numeroViaje},fechaNoEntregado,'','',0,0,@esFaltante,@pagado ");
            query.Append($"from {Tablas.FLUJO_REMISION} ");
            query.Append("where idRemision=@idRemision ");
            query.Append("and numeroViaje=1 ");
            return query;
        }

        /// <summary>
        /// The base columns are always rewritten. Shipping, VAT and amount columns are added only
        /// when express shipping or the products changed, and then all six of their parameters must
        /// be bound.
        /// </summary>
        public StringBuilder cambiarDatos(bool cambiarEnvioExpress, bool cambioEnProductos)
        {
            StringBuilder query = new StringBuilder();
            query.Append($"update {Tablas.REMISION} set comentarios=@comentarios,fechaEntrega=@fechaEntrega,entrega=@entrega, esTransferencia=@esTransferencia, tipo=@tipo, mejoravit=@mejoravit, ");
            query.Append("recibe=@recibe, idCliente=@idCliente, idDomicilio=@idDomicilio, equipoDeSeguridad=@equipoDeSeguridad, canal=@canal ");
            if (cambiarEnvioExpress || cambioEnProductos)
            {
                query.Append(",envioExpress=@envioExpress ");
                query.Append(",iva=@iva ");
                query.Append(",monto=@monto ");
                query.Append(",total=@total ");
                query.Append(",envio=@envio ");
                query.Append(",envioDomingo=@envioDomingo ");
            }
            // Both the consecutivo and the id have to match, so a stale consecutivo updates no
            // rows.
            query.Append(" where consecutivo=@consecutivo and idRemision=@idRemision ");
            return query;
        }

        /// <summary>
        /// An id of 0 inserts a new comment. Any other id updates only that comment's text, and
        /// only within the given remision.
        /// </summary>
        public StringBuilder guardarComentarios(int idComentarioRemision)
        {
            StringBuilder query = new StringBuilder();
            if (idComentarioRemision == 0)
            {
                query.Append($"insert into {Tablas.COMENTARIO_REMISION} (idRemision,comentarios,usuarioCreacion,fechaCreacion,elemento) values ");
                query.Append("(@idRemision,@comentarios,@usuarioCreacion,@fechaCreacion,@elemento) ");
            }
            else
            {
                query.Append($"update {Tablas.COMENTARIO_REMISION} set comentarios=@comentarios where idRemision=@idRemision and idComentarioRemision=@idComentarioRemision ");
            }

            return query;

        }

        public StringBuilder listaComentarios()
        {
            StringBuilder query = new StringBuilder();
            query.Append("select idComentarioRemision,idRemision,comentarios,usuarioCreacion,fechaCreacion,elemento ");
            query.Append($"from {Tablas.COMENTARIO_REMISION} ");
            query.Append("where idRemision=@idRemision ");
            query.Append("and elemento=@elemento ");
            query.Append("order by idComentarioRemision desc ");
            return query;
        }

        /// <summary>
        /// Returns two statements separated by semicolons, so the executor must accept more than
        /// one statement per command. The remision status becomes 0 or 3 depending on pagado, and
        /// every flow row goes back to IMPRESO or GUARDADO depending on impreso.
        /// </summary>
        public StringBuilder rehabilitar(bool pagado, bool impreso)
        {
            StringBuilder query = new StringBuilder();
            query.Append($"update {Tablas.REMISION} set ");
            if (!pagado)
            {
                query.Append("estatus=0 ");
            }
            else
            {
                query.Append("estatus=3 ");
            }

            query.Append("where idRemision=@idRemision; ");
            query.Append($"update {Tablas.FLUJO_REMISION} set ");
            if (impreso)
            {
                query.Append($"estatus = {(int)FlujoPedido.IMPRESO} ");
            }
            else
            {
                query.Append($"estatus = {(int)FlujoPedido.GUARDADO} ");
            }

            query.Append("where idRemision=@idRemision; ");

            return query;
        }

        /// <summary>
        /// A positive idSucursal also requires the remision to belong to that branch. With 0, only
        /// the id is matched.
        /// </summary>
        public StringBuilder obtenerInformacionPago(long idSucursal)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select estatus,sucursalPago ");
            query.Append($"from {Tablas.REMISION} ");
            query.Append("where idRemision=@idRemision ");
            if (idSucursal > 0L)
            {
                query.Append("and idSucursal=@idSucursal ");
            }

            return query;
        }

        /// <summary>
        /// Lists the client's quotations that were never turned into remisiones and were created
        /// less than 8 days ago by DATEDIFF. Day differences 0 to 7 are kept, so a quotation from 8
        /// days ago is left out.
        /// </summary>
        public StringBuilder buscarCotizacionesVigentes()
        {
            StringBuilder query = new StringBuilder();
            query.Append("select\tA.idRemision, A.numeroCotizacion, A.fechaCreacion, A.atiende, DATEDIFF(now(),A.fechaCreacion) as dias ");
            query.Append($"from {Tablas.REMISION} A ");
            query.Append("where A.idCliente=@idCliente ");
            query.Append("and A.numeroCotizacion>0 ");
            query.Append("and A.consecutivo=0 ");
            query.Append("and DATEDIFF(now(),A.fechaCreacion)<8 ");
            query.Append("order by 1 desc ");
            return query;
        }

        /// <summary>
        /// The table name comes from the caller and is placed directly into the text. ifnull
        /// returns 1 when the remision has no flow rows, so the caller cannot tell no rows apart
        /// from a single trip.
        /// </summary>
        public StringBuilder buscarNumeroFlujosRemisionEnvio(string tabla)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select ifnull(max(numeroViaje),1) as numeroDeViajes ");
            query.Append($"from {tabla} A ");
            query.Append("where idRemision=@idRemision ");
            return query;
        }
    }
}
