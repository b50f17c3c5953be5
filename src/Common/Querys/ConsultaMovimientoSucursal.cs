/*
 * Builds the SQL used to sync branches with the central server. It lists pending movement records,
 * copies remission status and payment data from a validation table into the remission tables, and
 * finds remissions that are missing on one side. It also compares price or stock of each active
 * product across a fixed set of branch ids and checks shipments that were created today or listed
 * for validation. Some methods bind @ parameters, while others write the branch id straight into
 * the text. Nothing is kept between calls.
 */
using System.Linq;
using System.Text;

namespace Common.Querys
{
    /// <summary>
    /// Holds no fields; every method builds and returns new SQL text.
    /// </summary>
    public class ConsultaMovimientoSucursal
    {
        /// <summary>
        /// Metodo que devuelve la lista de movimientos que se deben replicar
        /// </summary>
        /// <returns></returns>
        public StringBuilder listaMigrar(Common.ValueObjects.ModoMovimiento modoMovimiento)
        {
            // Movement records from @identificador on with the given @modoMovimiento. In MIGRAR
            // mode these are the branch's own records with estatus 0. In any other mode they are
            // records with estatus 1 that came from other branches, with codigoModelo 17 left out.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select idMovimientoSucursal, idEntidad, descripcion, tipoMovimiento, modoMovimiento, codigoModelo, identificador, idSucursalOrigen, estatus, usuarioCreacion, fechaCreacion, fechaModificacion, usuarioModificacion ");
            sentencia.Append(string.Format("from {0} ",Objetos.Tablas.MOVIMIENTO_SUCURSAL));
            sentencia.Append("where identificador>=@identificador ");
            sentencia.Append("and modoMovimiento=@modoMovimiento ");
            if (modoMovimiento== Common.ValueObjects.ModoMovimiento.MIGRAR)
            {
                sentencia.Append("and estatus=0 ");
                sentencia.Append("and idSucursalOrigen=@idSucursalOrigen ");
            }
            else
            {
                sentencia.Append("and estatus=1 ");
                sentencia.Append("and idSucursalOrigen not in (@idSucursalOrigen)");
                sentencia.Append("and codigoModelo not in (17)");
            }
            // The ordering keeps the movements of one entity together and in id order.
            sentencia.Append("order by idMovimientoSucursal, idEntidad, tipoMovimiento ");
            return sentencia;
        }

        /// <summary>
        /// Actualiza las Remisiones de las Sucursales
        /// </summary>
        /// <returns></returns>
        public StringBuilder actualizarRemisionesSucursal(long idSucursal)
        {
            StringBuilder sentencia = new StringBuilder();
            // MySQL multi-table UPDATE: each REMISION_SUCURSAL row takes status, consecutive,
            // status date and destination from the validation row with the same remission and
            // origin branch. The branch id is written into the text, and the trailing semicolon
            // lets this text be run together with other statements.
            sentencia.Append(string.Format("update {0} A, ",Objetos.Tablas.REMISION_SUCURSAL));
            sentencia.Append(string.Format("{0} B ",Objetos.Tablas.VALIDACION_REMISION_SUCURSAL));
            sentencia.Append("set A.estatus=B.estatus, ");
            sentencia.Append("A.consecutivo=B.consecutivo, ");
            sentencia.Append("A.fechaEstatus=B.fechaEstatus, ");
            sentencia.Append("A.sucursalDestino=B.sucursalDestino ");
            sentencia.Append("where A.idRemision=B.idRemision ");
            sentencia.Append("and A.sucursalOrigen=B.idSucursal ");
            sentencia.Append(string.Format("and B.idSucursal={0}; ",idSucursal));
            return sentencia;
        }

        /// <summary>
        /// Actualiza la tabla remision para las remisiones que fueron modificadas 
        /// </summary>
        /// <returns></returns>
        public StringBuilder actualizarRemisionesPagosFrentes(long idSucursal)
        {
            StringBuilder sentencia = new StringBuilder();
            // Copies the sales status and payment fields from the validation table onto REMISION
            // for the branch's remissions. This happens only when the status actually differs and
            // the new status is not 0 or 4, so rows that already match are left alone.
            sentencia.Append(string.Format("update {0} A, ",Objetos.Tablas.REMISION));
            sentencia.Append(string.Format("{0} B ",Objetos.Tablas.VALIDACION_REMISION_SUCURSAL));
            sentencia.Append("set A.estatus=B.estatusVentas, ");
            sentencia.Append("A.pagado=B.pagado, ");
            sentencia.Append("A.fechaPago=B.fechaPago, ");
            sentencia.Append("A.usuarioPago=B.usuarioPago, ");
            sentencia.Append("A.sucursalPago=B.sucursalPago ");
            sentencia.Append("where A.idRemision=B.idRemision ");
            sentencia.Append("and A.consecutivo=B.consecutivo ");
            sentencia.Append(string.Format("and B.idSucursal={0} ",idSucursal));
            sentencia.Append("and A.estatus<>B.estatusVentas ");
            sentencia.Append("and B.estatusVentas not in (0,4); ");
            return sentencia;
        }

        /// <summary>
        /// De las Remisiones que se encuentran en el Server, busca cuales no existen en la Sucursal
        /// </summary>
        /// <returns></returns>
        public StringBuilder remisionesNoExistentes(long idSucursal)
        {
            // The RIGHT JOIN keeps every validation row of the branch, and "A.idRemision is null"
            // keeps only those with no matching REMISION_SUCURSAL row on remission and origin
            // branch.
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select B.idRemision, B.idSucursal, B.estatus, B.consecutivo, B.fechaEstatus, B.sucursalDestino ");
            sentencia.Append(string.Format("from {0} A ",Objetos.Tablas.REMISION_SUCURSAL));
            sentencia.Append(string.Format("right join {0} B on (A.idRemision=B.idRemision and A.sucursalOrigen=B.idSucursal) ",Objetos.Tablas.VALIDACION_REMISION_SUCURSAL));
            sentencia.Append(string.Format("where B.idSucursal={0} ", idSucursal));
            sentencia.Append("and A.idRemision is null; ");
            return sentencia;
        }

        /// <summary>
        /// One row per active product, with one column per fixed branch id taken through a separate
        /// left join. mostrarPrecioSucursal chooses price or stock. ifnull shows 'No Existe' when
        /// the product has no row for that branch. The price variant adds an empty diferencia
        /// column.
        /// </summary>
        public StringBuilder inventarioSucursal(bool mostrarPrecioSucursal)
        {
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select	A.idProducto, ");
            sentencia.Append("A.codigoInterno, ");
            sentencia.Append("A.descripcion, ");
            if (mostrarPrecioSucursal)
            {
                sentencia.Append("ifnull(B.precio,'No Existe') as miguelAleman, ");
                sentencia.Append("ifnull(C.precio,'No Existe') as huinala, ");
                sentencia.Append("ifnull(D.precio,'No Existe') as triunfo, ");
                sentencia.Append("ifnull(E.precio,'No Existe') as cedis, ");
                sentencia.Append("ifnull(F.precio,'No Existe') as berel, ");
                sentencia.Append("'' as diferencia ");
            }
            else
            {
                sentencia.Append("ifnull(B.existencia,'No Existe') as miguelAleman, ");
                sentencia.Append("ifnull(C.existencia,'No Existe') as huinala, ");
                sentencia.Append("ifnull(D.existencia,'No Existe') as triunfo, ");
                sentencia.Append("ifnull(E.existencia,'No Existe') as cedis, ");
                sentencia.Append("ifnull(F.existencia,'No Existe') as berel ");                
            }
            sentencia.Append(string.Format("from {0} A ",Objetos.Tablas.PRODUCTO));
            sentencia.Append(string.Format("left	join {0} B on (A.idProducto=B.idProducto and B.idSucursal=100010) ",Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} C on (A.idProducto=C.idProducto and C.idSucursal=100020) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} D on (A.idProducto=D.idProducto and D.idSucursal=100030) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} E on (A.idProducto=E.idProducto and E.idSucursal=100040) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} F on (A.idProducto=F.idProducto and F.idSucursal=100050) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append("where 1=1 ");
            sentencia.Append("and A.estatus=1 ");
            sentencia.Append("order by A.descripcion ");
            return sentencia;
        }
        
        public StringBuilder actualizarExistencia()
        {
            StringBuilder sentencia = new StringBuilder();
            // Returns no data rows; it builds, for each product row of @idSucursal, the text of an
            // UPDATE that sets existencia to that row's value and precio to the catalog's
            // precioVenta. DISTINCT drops identical statements, and the caller runs the generated
            // text elsewhere.
            sentencia.Append("select	distinct concat('update productosucursal set existencia=',A.existencia,',precio=',B.precioVenta,' where idProducto=',A.idProducto,' and idSucursal=',A.idSucursal) as actualizacion ");
            sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("inner	join {0} B on (A.idProducto=B.idProducto) ", Objetos.Tablas.PRODUCTO));
            sentencia.Append("where idSucursal=@idSucursal ");            
            return sentencia;
        }

        /// <summary>
        /// Same layout as the price variant, but a missing branch price becomes 0 and diferencia is
        /// computed.
        /// </summary>
        public StringBuilder inventarioSucursal()
        {
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select	A.idProducto, ");
            sentencia.Append("A.codigoInterno, ");
            sentencia.Append("A.descripcion, ");
            sentencia.Append("ifnull(B.precio,0) as miguelAleman, ");
            sentencia.Append("ifnull(C.precio,0) as huinala, ");
            sentencia.Append("ifnull(D.precio,0) as triunfo, ");
            sentencia.Append("ifnull(E.precio,0) as cedis, ");
            sentencia.Append("ifnull(F.precio,0) as berel, ");
            //Diferencia
            sentencia.Append("(case  ");
            // Every branch is compared with the first branch column (B). For example, if B=10,
            // C=10 and D=12, the result is 'Si'; a product with no row in C counts as 0 and also
            // gives 'Si' when B is 10.
            sentencia.Append("    when (ifnull(B.precio,0)<>ifnull(C.precio,0) or ifnull(B.precio,0)<>ifnull(D.precio,0) or ifnull(B.precio,0)<>ifnull(E.precio,0) or ifnull(B.precio,0)<>ifnull(F.precio,0)) then 'Si' ");
            sentencia.Append("    else 'No' ");
            sentencia.Append("    end ");
            sentencia.Append(") as diferencia ");            
            sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.PRODUCTO));
            sentencia.Append(string.Format("left	join {0} B on (A.idProducto=B.idProducto and B.idSucursal=100010) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} C on (A.idProducto=C.idProducto and C.idSucursal=100020) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} D on (A.idProducto=D.idProducto and D.idSucursal=100030) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} E on (A.idProducto=E.idProducto and E.idSucursal=100040) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append(string.Format("left	join {0} F on (A.idProducto=F.idProducto and F.idSucursal=100050) ", Objetos.Tablas.PRODUCTO_SUCURSAL));
            sentencia.Append("where 1=1 ");
            sentencia.Append("and A.estatus=1 ");
            sentencia.Append("order by A.descripcion ");
            return sentencia;
        }

        public StringBuilder enviosSucursal()
        {
            StringBuilder sentencia = new StringBuilder();
            // Today's trip-1 shipments, each tagged with elementoValidacion 0 and paired with its
            // origin branch and the minutes elapsed since creation.
            sentencia.Append("select 	distinct 0 as elementoValidacion, idEnvio as idElemento, fechaCreacion, idSucursalOrigen as idSucursal, TIMESTAMPDIFF(MINUTE, fechaCreacion, now()) AS minutos_transcurridos ");
            sentencia.Append(string.Format("from {0}  ",Objetos.Tablas.ENVIO));
            sentencia.Append("where DATE_FORMAT(fechaCreacion,'%Y-%m-%d')=DATE_FORMAT(now(),'%Y-%m-%d') ");
            sentencia.Append("and numeroViaje=1 ");
            // Shipments under 2 minutes old are skipped; for example, one created 1 minute ago
            // appears on a later run.
            sentencia.Append("and TIMESTAMPDIFF(MINUTE, fechaCreacion, now()) >= 2 "); 
            return sentencia;
        }

        public StringBuilder validacionEnviosproductos()
        {
            StringBuilder sentencia = new StringBuilder();
            // Returns the validation rows of @idSucursal whose shipment has no ENVIO row or no
            // product rows; ifnull turns those missing ids into 0. Because the ENVIO join also
            // requires elementoValidacion=0, rows of any other kind always have a NULL B and are
            // always returned.
            sentencia.Append("select A.elementoValidacion, A.idElemento, A.idSucursal, A.fechaCreacion, ");
            sentencia.Append("ifnull(B.idEnvio,0) as idEnvioValidacion, ifnull(C.idEnvio,0) as idEnvioProductosValidacion ");
            sentencia.Append(string.Format("from {0} A  ", Objetos.Tablas.VALIDACION_ENVIO_SUCURSAL));
            sentencia.Append(string.Format("left join {0} B on (A.idElemento=B.idEnvio and A.elementoValidacion=0)  ", Objetos.Tablas.ENVIO));
            // Grouping product lines per shipment first means each shipment joins at most one C
            // row, so the result is not multiplied by its line count.
            sentencia.Append(string.Format("left join (select idEnvio, count(0) as cuantos from {0} group by idEnvio) C on (A.idElemento=C.idEnvio)  ",Objetos.Tablas.PRODUCTO_ENVIO));
            sentencia.Append("where	A.idSucursal=@idSucursal and (B.idEnvio is null or C.idEnvio is null) ");
            return sentencia;
        }
    }
}
