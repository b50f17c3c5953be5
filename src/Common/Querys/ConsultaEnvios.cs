/*
 * Builds the SQL text for shipments (envíos): lists of shipments sent from or received at a
 * branch, one shipment's header, its remission, its products, credit shipments awaiting
 * collection, the shipment rows of a remission, and an insert that copies a first trip into a new
 * trip row. Each method creates a new StringBuilder, appends clauses in a fixed order and returns
 * it without running it. The caller executes the text and must bind every @ parameter that the
 * chosen branch of the method refers to. Table names come from the Objetos.Tablas constants, and
 * no state is shared between methods or calls.
 */
using System.Linq;
using System.Text;

namespace Common.Querys
{
    /// <summary>
    /// Clase ConsultaEnvios que contiene los querys usados para los Envios
    /// </summary>
    public class ConsultaEnvios
    {
        #region Envios
        
        /// <summary>
        /// Obtiene los Envios Enviados por Sucursal
        /// </summary>
        /// <returns></returns>
        public StringBuilder obtenerPedidosEnviados(bool buscarCancelados = false, int consecutivo = 0)
        {
            // Lists the shipments leaving the branch in @idSucursalOrigen. When consecutivo > 0
            // the rows are filtered by the remission's consecutive and the date range is ignored,
            // so @fechaInicio and @fechaFin are not needed. Otherwise @fechaInicio and @fechaFin
            // must be bound and @consecutivo is not needed.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select A.idEnvio, A.consecutivo, B.descripcion, A.estatus, A.idRemision, A.motivoCancelacion, A.fechaCancelacion, A.usuarioCancelacion, ");
            sentencia.Append("A.fechaCreacion,A.fechaEntrega,A.total,A.abono,A.restante,A.fechaEntrega as fechaPago, ");
            // Codes 1 to 4 become readable labels; the CASE has no ELSE, so any other modoEnvio
            // comes back as NULL.
            sentencia.Append("(case A.modoEnvio when 1 then 'Por Cobrar' when 2 then 'Pago Parcial' when 3 then 'Pagado' when 4 then 'Firma' end) as modoEnvio, ");
            // Translates the remission's tipo in the same way; values outside 1 to 4 give NULL.
            sentencia.Append("(case C.tipo when 1 then 'Pedido' when 2 then 'Crédito' when 3 then 'N. sin Envio' when 4 then 'C. se lo Lleva' end) as tipoCadena, ");
            // D is joined on idSucursalDestino, the same column as B, so "origen" and D.idSucursal
            // here hold the destination branch's description and id.
            sentencia.Append("D.descripcion as origen, ");
            sentencia.Append("D.idSucursal, ");
            sentencia.Append("A.comentarios, A.tipo, A.numeroViaje, A.viajeCompleto ");
            sentencia.Append(string.Format("from {0} A inner join {1} B on (A.idSucursalDestino=B.idSucursal) ", Objetos.Tablas.ENVIO, Objetos.Tablas.SUCURSAL));
            sentencia.Append(string.Format("inner join {0} C on (A.idRemision=C.idRemision) ", Objetos.Tablas.REMISION));
            sentencia.Append(string.Format("inner join {0} D on (A.idSucursalDestino=D.idSucursal) ", Objetos.Tablas.SUCURSAL));
            // Always present, so @idSucursalOrigen must be bound for every variant.
            sentencia.Append("where A.idSucursalOrigen=@idSucursalOrigen ");
            
            if (buscarCancelados)
            {
                // Limits the result to status 6, the status whose date buscarEnvioExistente reads
                // from fechaCancelacion; the same flag also adds the cancellation date to the date
                // window further down.
                sentencia.Append("and A.estatus=6 ");
            }
            
            if (consecutivo > 0)
            {
                sentencia.Append("and C.consecutivo=@consecutivo ");
            }
            else
            {
                // The parentheses group the date alternatives, so the branch filter and the
                // optional status filter apply to every OR.
                sentencia.Append("and ( ");
                // DATE_FORMAT turns the datetime into a 'YYYY-MM-DD' string, so the range is
                // compared by whole day and both ends are inclusive: a shipment delivered late in
                // the evening of the @fechaFin day still matches.
                sentencia.Append("DATE_FORMAT(A.fechaEntrega,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                sentencia.Append("or DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                if (buscarCancelados)
                {
                    // With buscarCancelados, a shipment also matches when only its cancellation
                    // falls inside the range.
                    sentencia.Append("or DATE_FORMAT(A.fechaCancelacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                }
                sentencia.Append(") ");
            }
            // Groups rows by status, then destination, and keeps the trips of one consecutive
            // together in numeroViaje order.
            sentencia.Append("order by A.estatus,A.idSucursalDestino, A.consecutivo, A.numeroViaje");
            return sentencia;
        }

        /// <summary>
        /// Obtiene los Envios Recibidos por Sucursal
        /// </summary>
        /// <returns></returns>
        public StringBuilder obtenerPedidosRecibidos(int consecutivo = 0)
        {
            // Mirror of obtenerPedidosEnviados for shipments arriving at @idSucursalDestino, with
            // viajePagado added. Here consecutivo == 0 selects the date filter, so any other
            // value, negative ones included, filters by @consecutivo.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select A.idEnvio, A.consecutivo, B.descripcion, A.estatus, A.idRemision, A.motivoCancelacion, A.fechaCancelacion, A.usuarioCancelacion,A.fechaCreacion,A.fechaEntrega, ");
            sentencia.Append("A.fechaCreacion,A.fechaEntrega,A.total,A.abono,A.restante,A.fechaEntrega as fechaPago, ");
            sentencia.Append("(case A.modoEnvio when 1 then 'Por Cobrar' when 2 then 'Pago Parcial' when 3 then 'Pagado' when 4 then 'Firma' end) as modoEnvio, ");
            sentencia.Append("(case C.tipo when 1 then 'Pedido' when 2 then 'Crédito' when 3 then 'N. sin Envio' when 4 then 'C. se lo Lleva' end) as tipoCadena, ");
            sentencia.Append("D.descripcion as origen, ");
            sentencia.Append("D.idSucursal, ");
            sentencia.Append("A.comentarios, A.tipo, A.numeroViaje, A.viajeCompleto, A.viajePagado ");
            sentencia.Append(string.Format("from {0} A inner join {1} B on (A.idSucursalOrigen=B.idSucursal) ", Objetos.Tablas.ENVIO, Objetos.Tablas.SUCURSAL));
            sentencia.Append(string.Format("inner join {0} C on (A.idRemision=C.idRemision) ", Objetos.Tablas.REMISION));
            // In this query D is joined on the origin branch, so "origen" really holds the branch
            // the shipment came from.
            sentencia.Append(string.Format("inner join {0} D on (A.idSucursalOrigen=D.idSucursal) ", Objetos.Tablas.SUCURSAL));
            sentencia.Append("where A.idSucursalDestino=@idSucursalDestino ");
            
            if (consecutivo == 0)
            {
                // Same whole-day inclusive comparison as in the sent list, but without the
                // cancellation date.
                sentencia.Append("and (DATE_FORMAT(A.fechaEntrega,'%Y-%m-%d') between @fechaInicio and @fechaFin or DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin) ");
            }
            else
            {
                sentencia.Append("and C.consecutivo=@consecutivo ");   
            }
            // Sorted by status, then origin branch, consecutive and trip number.
            sentencia.Append("order by A.estatus,A.idSucursalOrigen, A.consecutivo, A.numeroViaje");
            return sentencia;
        }

        /// <summary>
        /// Obtiene la Informacion de un Envio
        /// </summary>
        /// <returns></returns>
        public StringBuilder obtenerInformacionEnvio()
        {
            // Reads every column of one shipment by @idEnvio, plus the origin branch's
            // description. Because the join is inner, a shipment whose origin branch has no
            // SUCURSAL row returns no row.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select A.idEnvio,A.idRemision,A.consecutivo,A.fechaEntrega,A.idSucursalOrigen,A.tipo,A.modoEnvio,A.total,A.abono,A.restante,A.montosCeros,A.idSucursalDestino, A.envia,A.comentarios,A.estatus,A.numeroImpresion,A.fechaCargado,A.fechaEnRuta,A.fechaEntregado,A.observacionesSalida,A.chofer,A.checador, A.observacionesEntrega,A.motivoCancelacion,A.fechaCancelacion,A.usuarioCancelacion,A.usuarioCreacion,A.fechaCreacion,A.usuarioModificacion,A.fechaModificacion, B.descripcion,A.idCamion,A.fechaPago,A.usuarioPago, A.usuarioClienteLleva, A.fechaClienteLleva, A.fechaProceso, A.fechaBloqueo, A.numeroViaje, A.viajeCompleto, A.viajePagado,A.esFaltante,A.abonoOriginal,A.faltanteOriginal,A.montoOriginal ");
            sentencia.Append(string.Format("from {0} A inner join {1} B on (A.idSucursalOrigen = B.idSucursal)", Objetos.Tablas.ENVIO, Objetos.Tablas.SUCURSAL));
            sentencia.Append("where A.idEnvio=@idEnvio");
            return sentencia;
        }

        /// <summary>
        /// Obtiene la Information de una Remision Envio
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarRemisionEnvio()
        {
            // Reads one remission; both @idRemision and @consecutivo must match, so a remission id
            // with the wrong consecutive returns nothing.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select idRemision, numeroCotizacion, consecutivo, ");
            sentencia.Append("tipo, idCliente, idDomicilio, fechaEntrega, ");
            sentencia.Append("idSucursal, recibe, estatus, descuento, ");
            sentencia.Append("monto, iva, parametro, envio, envioDomingo, ");
            sentencia.Append("total, impreso, atiende, entrega, fechaPago, ");
            sentencia.Append("motivoCancelacion, llaveComprobante, esFrente, ");
            sentencia.Append("fleteDomingo, pagado, envioExpress, ");
            sentencia.Append("envioCredito, mejoravit, numeroImpresion, usuarioCreacion, ");
            sentencia.Append("fechaCreacion, usuarioCancelacion, fechaCancelacion, comentarios, usuarioPago, sucursalPago, esTransferencia, equipoDeSeguridad, canal ");
            sentencia.Append(string.Format("from {0} ",Objetos.Tablas.REMISION));
            sentencia.Append("where idRemision=@idRemision ");
            sentencia.Append("and consecutivo=@consecutivo ");
            return sentencia;
        }

        /// <summary>
        /// Obtiene los productos del Envio
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarProductosEnvio(bool vieneDeVentana, int numeroDeViajes)
        {
            // Lists product lines with product catalog data. Only when vieneDeVentana is true and
            // numeroDeViajes > 1 are the lines taken by remission, which gathers the lines of
            // every shipment row sharing @idRemision; in every other case, for example
            // numeroDeViajes = 1, the filter is @idEnvio alone.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select A.idProductoenvio, A.idEnvio, A.idProducto, ");
            sentencia.Append("A.cantidad,A.cantidadEnviar, A.precio, A.importe, A.iva, A.subtotal, ");
            sentencia.Append("A.descuento, A.total, B.descripcion, B.codigoInterno, B.productoReferencia, B.cantidadVenta,A.atipica,A.consecutivoPromocion,A.idIncidenciaCliente,A.precioCompra, B.peso ");
            sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.PRODUCTO_ENVIO));
            sentencia.Append(string.Format("inner join {0} B on (A.idProducto=B.idProducto) ", Objetos.Tablas.PRODUCTO));
            sentencia.Append(string.Format("inner join {0} C on (A.idEnvio=C.idEnvio) ", Objetos.Tablas.ENVIO));
            // "1=1" lets every following condition start with "and", whichever branch is taken.
            sentencia.Append("where 1=1 ");
            if (vieneDeVentana && numeroDeViajes>1)
            {
                sentencia.Append("and	C.idRemision=@idRemision ");
            }
            else
            {
                sentencia.Append("and A.idEnvio=@idEnvio ");
            }

            // Repeats the product join as a WHERE condition; the result is the same as with the ON
            // clause alone.
            sentencia.Append("and A.idProducto = B.idProducto ");
            return sentencia;
        }
        
        #endregion

        #region consultaCobros
        /// <summary>
        /// Obtiene los Envios de Credito para hacer Cobros
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarEnviosCobro()
        {
            // Lists credit shipments (tipo 2) created within the inclusive day range that either
            // leave or arrive at the branch. The branch parameter is spelled @idSucusal and must
            // be bound under exactly that name. In MySQL, CONCAT returns NULL if any name part is
            // NULL, so a client with a missing surname gets a NULL cliente.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select A.idEnvio,A.consecutivo,B.fechaCreacion as fechaPedido,concat(D.nombre,' ', D.apellidoPaterno, ' ', D.apellidoMaterno) as cliente, ");
            sentencia.Append("E.descripcion as origen,A.fechaCreacion as fechaEnvio,F.descripcion as destino,A.idSucursalOrigen,A.idSucursalDestino, ");
            // The amount shown is the pending balance (restante); statuses 10, 11 and 12 get
            // labels, and any other status gives NULL.
            sentencia.Append("A.tipo,A.restante as monto,(case A.estatus when 10 then 'Por Cobrar' when 11 then 'Pagado' when 12 then 'Por Eliminar' end) as estatus, A.idRemision, A.numeroViaje, A.viajeCompleto, A.viajePagado ");
            sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.ENVIO));
            sentencia.Append(string.Format("inner join {0} B on (A.idRemision=B.idRemision) ", Objetos.Tablas.REMISION));
            sentencia.Append(string.Format("inner join {0} C on (B.idCliente=C.idCliente) ", Objetos.Tablas.CLIENTE));
            sentencia.Append(string.Format("inner join {0} D on (C.idPersona=D.idPersona) ", Objetos.Tablas.PERSONA));
            sentencia.Append(string.Format("inner join {0} E on (A.idSucursalOrigen=E.idSucursal) ", Objetos.Tablas.SUCURSAL));
            sentencia.Append(string.Format("inner join {0} F on (A.idSucursalDestino=F.idSucursal) ", Objetos.Tablas.SUCURSAL));
            sentencia.Append("where DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
            sentencia.Append("and A.tipo = 2 ");
            // One parameter is used for both sides, so a shipment between two other branches is
            // excluded.
            sentencia.Append("and (A.idSucursalOrigen = @idSucusal or A.idSucursalDestino = @idSucusal) ");
            return sentencia;
        }

        /// <summary>
        /// Metodo que busca los envios diferentes al que llega
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarEnvioExistente()
        {
            // Returns the shipment rows of one remission and consecutive sent from one branch,
            // together with the remission's payment data. This lets a caller see which rows
            // already exist for that remission.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select A.idEnvio,A.estatus,B.pagado, A.idSucursalDestino,B.sucursalPago as idSucursalPago, A.tipo, A.idRemision, A.numeroViaje, A.viajeCompleto, A.viajePagado, ");
            // fechaEstatus picks the date column that matches the current status; for example
            // estatus 4 reads fechaEnRuta, and any status above 8 falls back to fechaModificacion.
            sentencia.Append("(case A.estatus ");
            sentencia.Append("when 0 then A.fechaCreacion ");
            sentencia.Append("when 1 then A.fechaModificacion ");
            sentencia.Append("when 2 then A.fechaProceso ");
            sentencia.Append("when 3 then A.fechaCargado ");
            sentencia.Append("when 4 then A.fechaEnRuta ");
            sentencia.Append("when 5 then A.fechaEntregado ");
            sentencia.Append("when 6 then A.fechaCancelacion ");
            sentencia.Append("when 7 then A.fechaBloqueo ");
            sentencia.Append("when 8 then A.fechaCLienteLleva ");
            sentencia.Append("else A.fechaModificacion ");
            sentencia.Append("end ) as fechaEstatus,esFaltante,abonoOriginal,faltanteOriginal,montoOriginal ");
            sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.ENVIO));
            sentencia.Append(string.Format("inner join {0} B on (A.idRemision=B.idRemision) ", Objetos.Tablas.REMISION));
            sentencia.Append("where A.idRemision=@idRemision ");
            sentencia.Append("and A.consecutivo=@consecutivo ");
            sentencia.Append("and A.idSucursalOrigen=@idSucursalOrigen ");
            // Rows whose remission has the higher pagado value come first.
            sentencia.Append("order by B.pagado desc ");
            return sentencia;
        }
        #endregion


        #region consultas destino a Matriz
        public StringBuilder replicarFlujo(int numeroViaje,long idEnvio)
        {            
            // Inserts a copy of the trip-1 row of @idEnvio under the id passed as idEnvio, with
            // numeroViaje set to the given trip. Values are positional, so their order must match
            // the column order of the ENVIO table. Tracking fields are filled with fixed
            // placeholders ('0001-01-01', -1, empty strings, NULL, 0) instead of the source
            // values.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append(string.Format("insert into {0} ", Objetos.Tablas.ENVIO));    
            sentencia.Append(string.Format("select {0},idRemision,consecutivo,fechaEntrega,idSucursalOrigen,tipo,modoEnvio,total,abono,restante,montosCeros,idSucursalDestino, ",idEnvio));
            sentencia.Append("envia,comentarios,1,numeroImpresion,'0001-01-01','0001-01-01','0001-01-01','',-1,-1,'', ");
            sentencia.Append("'','0001-01-01','',usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion,'0001-01-01', ");
            // numeroViaje and idEnvio are written straight into the text, while @esFaltante must
            // be bound as a parameter.
            sentencia.Append(string.Format("'0001-01-01',-1,fechaPago,usuarioPago,null,null,0,{0},0,0,@esFaltante,abonoOriginal,faltanteOriginal,montoOriginal ", numeroViaje));
            sentencia.Append(string.Format("from {0} ", Objetos.Tablas.ENVIO));
            sentencia.Append("where idEnvio=@idEnvio ");
            // Copies only from trip 1 of non-credit shipments; if the source has tipo 2 or is not
            // trip 1, the SELECT is empty and nothing is inserted.
            sentencia.Append("and numeroViaje=1 ");
            sentencia.Append("and tipo not in (2) ");
            return sentencia;
        }
        #endregion
        
    }
}
