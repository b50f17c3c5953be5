/*
 * Builds the SQL text for trucks, their spare parts and services, workshop orders and their stage
 * records, and the general workshop fault catalogue. Each method returns a new StringBuilder
 * holding one or more statements. Table names come from Tablas constants and values are referenced
 * as @-named parameters that the caller binds before running the command. Workshop data is keyed
 * by idOrdenTaller: guardarOrdenTaller creates the order together with its flow row, avanzarFlujo
 * moves both to a new status, and each stage table (revision, in workshop, finished, delivered)
 * has its own insert, update and select. A few methods write list items or text filters straight
 * into the SQL, after passing text through escaparTexto.
 */
using Common.Objetos;
using Common.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Common.Querys
{
    /// <summary>
    /// Stateless, so one instance can be shared and its methods called in any order.
    /// </summary>
    public class ConsultaCamion
    {
        public StringBuilder actualizarCamion()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} ", Tablas.CAMION));
            sql.Append("set nombre=@nombre, ");
            sql.Append("codigoInterno=@codigoInterno, ");
            sql.Append("descripcion=@descripcion, ");
            sql.Append("placas=@placas, ");
            sql.Append("numeroSerie=@numeroSerie, ");
            sql.Append("capacidad=@capacidad, ");
            sql.Append("tipo=@tipo, ");
            sql.Append("modelo=@modelo, ");
            sql.Append("adaptacion=@adaptacion, ");
            sql.Append("chofer=@chofer, ");
            sql.Append("combustible=@combustible, ");
            sql.Append("idSucursal=@idSucursal, ");
            sql.Append("estatus=@estatus, ");
            sql.Append("fechaModificacion=@fechaModificacion, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("costoViaje=@costoViaje ");
            sql.Append("where idCamion=@idCamion");
            return sql;
        }

        /// <summary>
        /// Looks up an active truck (estatus=1) by internal code. Only the stored code is trimmed,
        /// so a stored "C-01 " matches a bound "C-01", but a bound value with spaces matches
        /// nothing.
        /// </summary>
        public StringBuilder buscarCamionPorCodigo()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("select idCamion from {0} where trim(codigoInterno)=@codigoInterno and estatus=1", Tablas.CAMION));
            return sql;
        }

        /// <summary>
        /// Lists the parts assigned to one truck, taking the part code and description from the
        /// parts table. The inner join drops any assignment whose part no longer exists.
        /// </summary>
        public StringBuilder refaccionesCamion()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select	A.idCamionRefaccion, ");
            sql.Append("A.idCamion, ");
            sql.Append("A.idRefaccion, ");
            sql.Append("B.codigo, ");
            sql.Append("B.descripcion as refaccion, ");
            sql.Append("A.cantidad ");
            sql.Append(string.Format("from {0} A ", Tablas.CAMION_REFACCION));
            sql.Append(string.Format("inner join {0} B on (A.idRefaccion=B.idRefaccion) ", Tablas.REFACCION));
            sql.Append("where A.idCamion=@idCamion");
            return sql;
        }

        public StringBuilder serviciosCamion(long idServicioCamion)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select idServicioCamion,idCamion,descripcion,periodicidad,fechaCreacion,usuarioCreacion,fechaModificacion,usuarioModificacion ");
            sql.Append(string.Format("from {0} ", Tablas.SERVICIO_CAMION));
            sql.Append("where 1=1 ");
            if (idServicioCamion > 0)
            {
                sql.Append("and idServicioCamion=@idServicioCamion ");
            }
            else
            {
                sql.Append("and idCamion=@idCamion ");
            }
            return sql;
        }

        /// <summary>
        /// Lists the parts used by one truck service, joined to the parts table for code and
        /// description.
        /// </summary>
        public StringBuilder refaccionesServicio()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select 	A.idRefaccionServicio, A.idServicioCamion, A.idRefaccion, A.cantidad, B.codigo, B.descripcion ");
            sql.Append(string.Format("from {0} A ", Tablas.REFACCION_SERVICIO));
            sql.Append(string.Format("inner	join {0} B on (A.idRefaccion=B.idRefaccion) ", Tablas.REFACCION));
            sql.Append("where A.idServicioCamion=@idServicioCamion");
            return sql;
        }

        public StringBuilder guardarOrdenTaller()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("insert into {0} ", Tablas.ORDEN_TALLER));
            sql.Append("(idOrdenTaller,idCamion,consecutivo,fechaOrden,tipoOrden,observaciones,tipoProgramacion,tiempoEspera,estatus,idSucursal,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion) values ");
            sql.Append("(@idOrdenTaller,@idCamion,@consecutivo,@fechaOrden,@tipoOrden,@observaciones,@tipoProgramacion,@tiempoEspera,@estatus,@idSucursal,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion); ");
            sql.Append(string.Format("insert into {0} (idOrdenTaller,estatus,comentarioReportado,usuarioReportado,fechaReportado,maquinaReportado) values ", Tablas.FLUJO_ORDEN_TALLER));
            sql.Append("(@idOrdenTaller,@estatus,@comentarioReportado,@usuarioReportado,@fechaReportado,@maquinaReportado) ");
            return sql;
        }

        /// <summary>
        /// Changes only the editable order fields. Truck, sequence number, status and branch are
        /// left as they are; status changes go through avanzarFlujo.
        /// </summary>
        public StringBuilder actualizarOrden()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(string.Format("update {0} ", Tablas.ORDEN_TALLER));
            sql.Append("set tipoOrden=@tipoOrden, ");
            sql.Append("observaciones=@observaciones, ");
            sql.Append("tipoProgramacion=@tipoProgramacion, ");
            sql.Append("tiempoEspera=@tiempoEspera, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("fechaModificacion=@fechaModificacion ");
            sql.Append("where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        public StringBuilder guardarFallasOrdenTaller(List<FallaGeneralTaller> fallas)
        {
            var parametros = new List<string>();
            var sql = new StringBuilder();
            sql.Append(string.Format("delete from {0} where idOrdenTaller = @idOrdenTaller and origen=@origen; ", Tablas.ORDEN_TALLER_FALLA));
            if (fallas.Count == 0) return sql;
            sql.Append(string.Format("insert into {0} ", Tablas.ORDEN_TALLER_FALLA));
            sql.Append("(idOrdenTaller, codigoFalla, origen) values ");
            foreach (FallaGeneralTaller falla in fallas)
            {
                parametros.Add(string.Format("(@idOrdenTaller, '{0}', @origen)", escaparTexto(falla.codigoFalla)));
            }
            sql.Append(string.Join(",", parametros));
            sql.Append(";");
            return sql;
        }

        public StringBuilder guardarRefaccionesTaller(List<RefaccionEnTaller> refacciones)
        {
            var parametros = new List<string>();
            var sql = new StringBuilder();
            sql.Append(string.Format("delete from {0} where idOrdenTaller = @idOrdenTaller; ", Tablas.REFACCION_EN_TALLER));
            if (refacciones.Count == 0) return sql;
            sql.Append(string.Format("insert into {0} ", Tablas.REFACCION_EN_TALLER));
            sql.Append("(idOrdenTaller, idRefaccion, cantidad) values ");
            foreach (RefaccionEnTaller refaccion in refacciones)
            {
                parametros.Add(string.Format("(@idOrdenTaller, {0}, {1})", refaccion.idRefaccion, refaccion.cantidad));
            }
            sql.Append(string.Join(",", parametros));
            sql.Append(";");
            return sql;
        }

        public StringBuilder ordenes(long idOrdenTaller,bool todosNoEntregados)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select	A.idOrdenTaller, A.consecutivo, B.codigoInterno as codigoInternoCamion, A.tipoOrden, A.observaciones, A.fechaCreacion, A.usuarioCreacion, A.estatus, B.idCamion, B.descripcion, ");
            sql.Append("A.tipoProgramacion, A.tiempoEspera ");
            sql.Append(string.Format("from {0} A ", Tablas.ORDEN_TALLER));
            sql.Append(string.Format("inner	join {0} B on (A.idCamion=B.idCamion) ", Tablas.CAMION));
            sql.Append("where 1 = 1 ");
            if (todosNoEntregados)
            {
                // The two status values are written in as integers from the enum, so no parameter
                // has to be bound for this branch.
                sql.Append(string.Format("and A.estatus not in ({0},{1}) ", (int)Common.ValueObjects.EstatusOrdenTaller.ENTREGADO, (int)Common.ValueObjects.EstatusOrdenTaller.CANCELADO));
            }
            else
            {
                if (idOrdenTaller > 0)
                {
                    sql.Append("and idOrdenTaller=@idOrdenTaller ");
                }
                else
                {
                    // DATE_FORMAT turns the creation timestamp into a 'YYYY-MM-DD' string before
                    // it is compared. That means @fechaFin includes the whole of its day, for
                    // example '2' through '5' in the day field both inclusive, as long as the
                    // bounds are passed in the same format.
                    sql.Append("and DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                }
            }
            sql.Append("order by A.idOrdenTaller ");            
            return sql;
        }

        /// <summary>
        /// Returns the faults recorded on one order, with the catalogue description and the origin
        /// of each row. Codes missing from the catalogue are dropped by the inner join.
        /// </summary>
        public StringBuilder obtenerFallas()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select B.idFallaGeneralTaller, B.codigoFalla, B.descripcion, A.origen ");
            sql.Append(string.Format("from {0} A ", Tablas.ORDEN_TALLER_FALLA));
            sql.Append(string.Format("inner join {0} B on (A.codigoFalla=B.codigoFalla) ", Tablas.FALLA_GENERAL_TALLER));
            sql.Append("where 1 = 1 ");
            sql.Append("and A.idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Returns the part lines of one order. Joining through the order table means an order id
        /// with no order row returns nothing even if part lines exist.
        /// </summary>
        public StringBuilder obtenerRefacciones()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select	B.idRefaccionEnTaller, A.idOrdenTaller, B.idRefaccion, C.descripcion, B.cantidad, C.codigo ");
            sql.Append(string.Format("from {0} A ", Tablas.ORDEN_TALLER));
            sql.Append(string.Format("inner	join {0} B on (A.idOrdenTaller=B.idOrdenTaller) ", Tablas.REFACCION_EN_TALLER));
            sql.Append(string.Format("inner	join {0} C on (B.idRefaccion=C.idRefaccion) ", Tablas.REFACCION));
            sql.Append("where 1 = 1 ");
            sql.Append("and A.idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Reads the whole flow row of an order: the comment, user, date and machine of every
        /// stage, plus the order's sequence number taken from the order table.
        /// </summary>
        public StringBuilder obtenerFlujoOrdenTaller()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idFlujoOrdenTaller, A.idOrdenTaller, A.estatus, A.comentarioReportado, A.usuarioReportado, A.fechaReportado, A.maquinaReportado, A.comentarioRevision, A.usuarioRevision, A.fechaRevision, A.maquinaRevision, ");
            sql.Append("A.comentarioEnTaller, A.usuarioEnTaller, A.fechaEnTaller, A.maquinaEnTaller, A.comentarioFinalizado, A.usuarioFinalizado, A.fechaFinalizado, A.maquinaFinalizado, A.comentarioEntregado, A.usuarioEntregado, ");
            sql.Append("A.fechaEntregado, A.maquinaEntregado, A.comentarioCancelado, A.usuarioCancelado, A.fechaCancelado, A.maquinaCancelado, B.consecutivo ");
            sql.Append(string.Format("from {0} A ", Tablas.FLUJO_ORDEN_TALLER));
            sql.Append(string.Format("inner join {0} B on (A.idOrdenTaller = B.idOrdenTaller) ", Tablas.ORDEN_TALLER));
            sql.Append("where 1=1 ");
            sql.Append("and A.idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        public StringBuilder avanzarFlujo(FlujoOrdenTaller flujo)
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("update {0} set estatus=@estatus where idOrdenTaller=@idOrdenTaller; ", Tablas.ORDEN_TALLER));
            sql.Append(string.Format("update {0} ", Tablas.FLUJO_ORDEN_TALLER));
            sql.Append("set estatus=@estatus ");
            switch (flujo.estatus)
            {
                case Common.ValueObjects.EstatusOrdenTaller.INICIAL:
                    break;
                case Common.ValueObjects.EstatusOrdenTaller.REPORTADO:
                    break;
                case Common.ValueObjects.EstatusOrdenTaller.REVISION:
                    sql.Append(", comentarioRevision=@comentarioRevision, ");
                    sql.Append("usuarioRevision=@usuarioRevision, ");
                    sql.Append("fechaRevision=@fechaRevision, ");
                    sql.Append("maquinaRevision=@maquinaRevision ");
                    break;
                case Common.ValueObjects.EstatusOrdenTaller.EN_TALLER:
                    sql.Append(", comentarioEnTaller=@comentarioEnTaller, ");
                    sql.Append("usuarioEnTaller=@usuarioEnTaller, ");
                    sql.Append("fechaEnTaller=@fechaEnTaller, ");
                    sql.Append("maquinaEnTaller=@maquinaEnTaller ");
                    break;
                case Common.ValueObjects.EstatusOrdenTaller.FINALIZADO:
                    sql.Append(", comentarioFinalizado=@comentarioFinalizado, ");
                    sql.Append("usuarioFinalizado=@usuarioFinalizado, ");
                    sql.Append("fechaFinalizado=@fechaFinalizado, ");
                    sql.Append("maquinaFinalizado=@maquinaFinalizado ");
                    break;
                case Common.ValueObjects.EstatusOrdenTaller.ENTREGADO:
                    sql.Append(", comentarioEntregado=@comentarioEntregado, ");
                    sql.Append("usuarioEntregado=@usuarioEntregado, ");
                    sql.Append("fechaEntregado=@fechaEntregado, ");
                    sql.Append("maquinaEntregado=@maquinaEntregado ");
                    break;
                case Common.ValueObjects.EstatusOrdenTaller.CANCELADO:
                    sql.Append(", comentarioCancelado=@comentarioCancelado, ");
                    sql.Append("usuarioCancelado=@usuarioCancelado, ");
                    sql.Append("fechaCancelado=@fechaCancelado, ");
                    sql.Append("maquinaCancelado=@maquinaCancelado ");
                    break;
                default:
                    break;
            }
            sql.Append("where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Stores the revision stage of an order. It is one of four insert, update and select sets,
        /// each keyed by idOrdenTaller.
        /// </summary>
        public StringBuilder guardarTallerRevision()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("insert into {0} (idOrdenTaller,tiempoEstimado,trabajoRealizar,mecanicoAsignado,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion) ", Tablas.ORDEN_TALLER_REVISION)); 
            sql.Append("values (@idOrdenTaller,@tiempoEstimado,@trabajoRealizar,@mecanicoAsignado,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion) ");
            return sql;
        }

        /// <summary>
        /// Updates the revision row matched by idOrdenTaller. An order with no revision row yet is
        /// not changed.
        /// </summary>
        public StringBuilder actualizarTallerRevision()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("update {0} set  ",Tablas.ORDEN_TALLER_REVISION)); 
            sql.Append("tiempoEstimado=@tiempoEstimado, ");
            sql.Append("trabajoRealizar=@trabajoRealizar, ");
            sql.Append("mecanicoAsignado=@mecanicoAsignado, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("fechaModificacion=@fechaModificacion ");
            sql.Append("where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Reads the revision row or rows of the given order.
        /// </summary>
        public StringBuilder obtenerTallerRevision()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("select idOrdenTallerRevision, idOrdenTaller,tiempoEstimado,trabajoRealizar,mecanicoAsignado,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion from {0} ", Tablas.ORDEN_TALLER_REVISION));
            sql.Append(" where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Stores the observations of the in-workshop stage of an order.
        /// </summary>
        public StringBuilder guardarTallerEnTaller()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("insert into {0} (idOrdenTaller,observaciones,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion) ", Tablas.ORDEN_TALLER_EN_TALLER));
            sql.Append("values (@idOrdenTaller,@observaciones,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion) ");
            return sql;
        }

        /// <summary>
        /// Updates the in-workshop row matched by idOrdenTaller.
        /// </summary>
        public StringBuilder actualizarTallerEnTaller()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("update {0} set  ", Tablas.ORDEN_TALLER_EN_TALLER));
            sql.Append("observaciones=@observaciones, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("fechaModificacion=@fechaModificacion ");
            sql.Append("where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Reads the in-workshop row or rows of the given order.
        /// </summary>
        public StringBuilder obtenerTallerEnTaller()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("select idOrdenTallerEnTaller,idOrdenTaller,observaciones,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion from {0} ", Tablas.ORDEN_TALLER_EN_TALLER));
            sql.Append(" where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Stores the finished stage: repair type, hours worked, observations and assigned
        /// mechanic.
        /// </summary>
        public StringBuilder guardarTallerFinalizado()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("insert into {0} (idOrdenTaller,tipoReparacion,horasTrabajo,observaciones,mecanicoAsignado,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion) ", Tablas.ORDEN_TALLER_FINALIZADO));
            sql.Append("values (@idOrdenTaller,@tipoReparacion,@horasTrabajo,@observaciones,@mecanicoAsignado,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion) ");
            return sql;
        }

        /// <summary>
        /// Updates the finished-stage row matched by idOrdenTaller.
        /// </summary>
        public StringBuilder actualizarTallerFinalizado()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("update {0} set  ", Tablas.ORDEN_TALLER_FINALIZADO));
            sql.Append("tipoReparacion=@tipoReparacion, ");
            sql.Append("horasTrabajo=@horasTrabajo, ");
            sql.Append("observaciones=@observaciones, ");
            sql.Append("mecanicoAsignado=@mecanicoAsignado, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("fechaModificacion=@fechaModificacion ");
            sql.Append("where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Reads the finished-stage row or rows of the given order.
        /// </summary>
        public StringBuilder obtenerTallerFinalizado()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("select idOrdenTallerFinalizado,idOrdenTaller,tipoReparacion,horasTrabajo,observaciones,mecanicoAsignado,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion from {0} ", Tablas.ORDEN_TALLER_FINALIZADO));
            sql.Append(" where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Stores who received the truck and the delivery observations.
        /// </summary>
        public StringBuilder guardarTallerEntregado()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("insert into {0} (idOrdenTaller,entregadoA,observaciones,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion) ", Tablas.ORDEN_TALLER_ENTREGADO));
            sql.Append("values (@idOrdenTaller,@entregadoA,@observaciones,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion) ");
            return sql;
        }

        /// <summary>
        /// An id of 0, the default, inserts a new catalogue fault with its code, parent and status.
        /// Any other id updates only the description and audit columns of that fault, so the code,
        /// parent and status cannot be changed through this method.
        /// </summary>
        public StringBuilder guardarFallaTaller(int idFallaGeneralTaller = 0)
        {
            var sql = new StringBuilder();
            if (idFallaGeneralTaller == 0)
            {
                sql.Append(string.Format("insert into {0} (codigoFalla,descripcion,fallaPadre,estatus,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion) ", Tablas.FALLA_GENERAL_TALLER));
                sql.Append("values (@codigoFalla,@descripcion,@fallaPadre,@estatus,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion) ");
            }
            else
            {
                sql.Append(string.Format("update {0} ", Tablas.FALLA_GENERAL_TALLER));
                sql.Append("set descripcion=@descripcion, ");
                sql.Append("usuarioModificacion=@usuarioModificacion, ");
                sql.Append("fechaModificacion=@fechaModificacion ");
                sql.Append("where idFallaGeneralTaller=@idFallaGeneralTaller ");
            }
            return sql;
        }

        /// <summary>
        /// Removes one catalogue fault by its id.
        /// </summary>
        public StringBuilder eliminarFallaTaller()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("delete from {0} where idFallaGeneralTaller=@idFallaGeneralTaller ", Tablas.FALLA_GENERAL_TALLER));
            return sql;
        }

        /// <summary>
        /// Updates the delivery row matched by idOrdenTaller.
        /// </summary>
        public StringBuilder actualizarTallerEntregado()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("update {0} set  ", Tablas.ORDEN_TALLER_ENTREGADO));
            sql.Append("entregadoA=@entregadoA, ");
            sql.Append("observaciones=@observaciones, ");
            sql.Append("usuarioModificacion=@usuarioModificacion, ");
            sql.Append("fechaModificacion=@fechaModificacion ");
            sql.Append("where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Reads the delivery row or rows of the given order.
        /// </summary>
        public StringBuilder obtenerTallerEntregado()
        {
            var sql = new StringBuilder();
            sql.Append(string.Format("select idOrdenTallerEntregado,idOrdenTaller,entregadoA,observaciones,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion from {0} ", Tablas.ORDEN_TALLER_ENTREGADO));
            sql.Append(" where idOrdenTaller=@idOrdenTaller ");
            return sql;
        }

        /// <summary>
        /// Chooses one filter. With an empty or blank code and no parents, it lists the top-level
        /// faults whose fallaPadre is ''. A non-blank code selects that code, compared untrimmed,
        /// and any parents passed in are ignored. A blank code with parents lists their children,
        /// so fallasTaller(null, "A", "B") appends "and fallaPadre in ('A','B') ".
        /// </summary>
        public StringBuilder fallasTaller(string codigoFalla, params string[] fallaPadre)
        {
            var sql = new StringBuilder();
            sql.Append("select idFallaGeneralTaller,codigoFalla,descripcion,estatus,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion ");
            sql.Append(string.Format("from {0} ", Tablas.FALLA_GENERAL_TALLER));
            sql.Append("where 1=1 ");
            // Null becomes "" here, so the Trim calls below cannot fail on a null code.
            codigoFalla = codigoFalla ?? "";
            if (codigoFalla.Trim().Length == 0 && fallaPadre.Length == 0)
            {
                sql.Append("and fallaPadre=''");
            }else if (codigoFalla != null)
            {
                if (codigoFalla.Trim().Length > 0)
                {
                    sql.Append("and codigoFalla='" + escaparTexto(codigoFalla) + "'");
                }
                else if (fallaPadre.Length > 0)
                {
                    var fallasPadre = fallaPadre.Select(x => "'" + escaparTexto(x) + "'");
                    sql.Append("and fallaPadre in (" + string.Join(",", fallasPadre) + ") ");
                }
            } 
            return sql;
        }

        /// <summary>
        /// Doubles every backslash and every single quote so that the value can sit inside a quoted
        /// SQL string, so "O'B\\" becomes "O''B\\\\". Null is returned unchanged.
        /// </summary>
        private static string escaparTexto(string valor)
        {
            if (valor == null)
            {
                return valor;
            }
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
