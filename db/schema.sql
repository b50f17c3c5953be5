-- Base de datos de Common: una tabla por cada nombre de Common.Objetos.Tablas,
-- con las columnas que leen, escriben, unen o filtran las consultas.
-- flujoremision, flujotraspaso y envio guardan el orden de las columnas de sus
-- replicarFlujo, que insertan por posicion.

create table adquisicionempleado (idAdquisicionEmpleado bigint primary key auto_increment, idEmpleado bigint, codigoConcepto int, comentarios varchar(250), monto decimal(12,2), fecha datetime, estatus int, fechaCreacion datetime, usuarioCreacion varchar(50), periodos int, consecutivo int, idSucursal bigint, comentariosEstatus varchar(250));
create table area (idArea bigint primary key auto_increment, descripcion varchar(100), idEmpleado bigint, aplicaRequisicion int, estatus int);
create table camion (idCamion bigint primary key auto_increment, nombre varchar(100), codigoInterno varchar(20), descripcion varchar(100), placas varchar(20), numeroSerie varchar(50), capacidad decimal(12,2), tipo int, modelo varchar(50), adaptacion varchar(100), chofer bigint, combustible int, idSucursal bigint, estatus int, fechaModificacion datetime, usuarioModificacion varchar(50), costoViaje decimal(12,2));
create table camionrefaccion (idCamionRefaccion bigint primary key auto_increment, idCamion bigint, idRefaccion bigint, cantidad decimal(12,2));
create table catalogoadquisicion (codigo int primary key, descripcion varchar(100));
create table cfdiunidad (idUnidad bigint primary key auto_increment, unidad varchar(50));
create table ciudad (idCiudad bigint primary key auto_increment, descripcion varchar(100), idEstado bigint, estatus int);
create table cliente (idCliente bigint primary key auto_increment, idPersona bigint);
create table colonia (idColonia bigint primary key auto_increment, descripcion varchar(100), idPais bigint, idEstado bigint, idMunicipio bigint, codigoPostal varchar(10), parametro int, flete decimal(12,2), fleteDomingo decimal(12,2), estatus int, fechaModificacion datetime, usuarioModificacion varchar(50), kilometros decimal(12,2), costoKm decimal(12,2));
create table comentarioremision (idComentarioRemision bigint primary key auto_increment, idRemision bigint, comentarios varchar(500), usuarioCreacion varchar(50), fechaCreacion datetime, elemento int);
create table empleado (idEmpleado bigint primary key auto_increment, idPersona bigint);
create table empleadoarea (idEmpleadoArea bigint primary key auto_increment, idEmpleado bigint, idArea bigint);
create table envio (
    idEnvio bigint, idRemision bigint, consecutivo int, fechaEntrega datetime, idSucursalOrigen bigint, tipo int, modoEnvio int,
    total decimal(12,2), abono decimal(12,2), restante decimal(12,2), montosCeros int, idSucursalDestino bigint,
    envia varchar(100), comentarios varchar(500), estatus int, numeroImpresion int, fechaCargado datetime, fechaEnRuta datetime,
    fechaEntregado datetime, observacionesSalida varchar(250), chofer bigint, checador bigint, observacionesEntrega varchar(250),
    motivoCancelacion varchar(250), fechaCancelacion datetime, usuarioCancelacion varchar(50), usuarioCreacion varchar(50),
    fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime, fechaProceso datetime, fechaBloqueo datetime,
    idCamion bigint, fechaPago datetime, usuarioPago varchar(50), usuarioClienteLleva varchar(50), fechaClienteLleva datetime,
    costoViaje decimal(12,2), numeroViaje int, viajeCompleto int, viajePagado int, esFaltante int,
    abonoOriginal decimal(12,2), faltanteOriginal decimal(12,2), montoOriginal decimal(12,2),
    primary key (idEnvio));
create table estado (idEstado bigint primary key auto_increment, descripcion varchar(100));
create table fallageneraltaller (idFallaGeneralTaller bigint primary key auto_increment, codigoFalla varchar(20), descripcion varchar(250), fallaPadre varchar(20), estatus int, usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table faltante (idFaltante bigint primary key auto_increment, idProducto bigint, idSucursal bigint, reporta varchar(100), estatus int, usuarioCreacion varchar(50), fechaCreacion datetime, usuarioAtencion varchar(50), fechaAtencion datetime);
create table flujoordentaller (
    idFlujoOrdenTaller bigint primary key auto_increment, idOrdenTaller bigint, estatus int,
    comentarioReportado varchar(500), usuarioReportado varchar(50), fechaReportado datetime, maquinaReportado varchar(100),
    comentarioRevision varchar(500), usuarioRevision varchar(50), fechaRevision datetime, maquinaRevision varchar(100),
    comentarioEnTaller varchar(500), usuarioEnTaller varchar(50), fechaEnTaller datetime, maquinaEnTaller varchar(100),
    comentarioFinalizado varchar(500), usuarioFinalizado varchar(50), fechaFinalizado datetime, maquinaFinalizado varchar(100),
    comentarioEntregado varchar(500), usuarioEntregado varchar(50), fechaEntregado datetime, maquinaEntregado varchar(100),
    comentarioCancelado varchar(500), usuarioCancelado varchar(50), fechaCancelado datetime, maquinaCancelado varchar(100));
create table flujoremision (
    idRemision bigint, estatus int, fechaGuardado datetime, fechaImpreso datetime, maquinaImpresion varchar(100), impresora varchar(100),
    usuarioImpresion varchar(50), fechaProceso datetime, usuarioProceso varchar(50), fechaCargando datetime, usuarioCargando varchar(50),
    fechaRuta datetime, usuarioRuta varchar(50), observacionSalida varchar(250), chofer bigint, checador bigint, idCamion bigint,
    fechaEntregado datetime, usuarioEntregado varchar(50), observacionEntrega varchar(250), fechaCancelado datetime,
    usuarioCancelado varchar(50), motivoCancelacion varchar(250), usuarioClienteLleva varchar(50), fechaClienteLleva datetime,
    usuarioFrente varchar(50), fechaFrente datetime, idSucursalFrente bigint, numeroViaje int, fechaNoEntregado datetime,
    usuarioNoEntregado varchar(50), observacionNoEntregado varchar(250), costoViaje decimal(12,2), viajeCompleto int,
    esFaltante int, pagado int,
    primary key (idRemision, numeroViaje));
create table flujotraspaso (
    idTraspaso bigint, estatus int, fechaGuardado datetime, fechaImpreso datetime, maquinaImpresion varchar(100), impresora varchar(100),
    usuarioImpresion varchar(50), fechaProceso datetime, usuarioProceso varchar(50), fechaCargando datetime, usuarioCargando varchar(50),
    fechaRuta datetime, usuarioRuta varchar(50), observacionSalida varchar(250), chofer bigint, checador bigint, idCamion bigint,
    fechaEntregado datetime, usuarioEntregado varchar(50), observacionEntrega varchar(250), fechaCancelado datetime,
    usuarioCancelado varchar(50), motivoCancelacion varchar(250), numeroViaje int, fechaClienteLleva datetime,
    usuarioClienteLleva varchar(50), fechaNoEntregado datetime, usuarioNoEntregado varchar(50), observacionNoEntregado varchar(250),
    costoViaje decimal(12,2), viajeCompleto int, esFaltante int,
    primary key (idTraspaso, numeroViaje));
create table linea (idLinea bigint primary key auto_increment, descripcion varchar(100));
create table movimientosucursal (idMovimientoSucursal bigint primary key auto_increment, idEntidad bigint, descripcion varchar(250), tipoMovimiento int, modoMovimiento int, codigoModelo int, identificador bigint, idSucursalOrigen bigint, estatus int, usuarioCreacion varchar(50), fechaCreacion datetime, fechaModificacion datetime, usuarioModificacion varchar(50));
create table municipio (idMunicipio bigint primary key auto_increment, descripcion varchar(100), idEstado bigint, estatus int);
create table orden (idOrden bigint primary key auto_increment, consecutivo int, tipoOrden int, idProveedor bigint, idSucursal bigint, fechaEntrega datetime, estatus int, metodoSurtido int, comentarios varchar(500), maquina varchar(100), referenciaOrden varchar(50), solicitante varchar(100), usuarioSurtido varchar(50), fechaSurtido datetime, motivoCancelacion varchar(250), usuarioCancelacion varchar(50), fechaCancelacion datetime, usuarioCreacion varchar(50), fechaCreacion datetime, fechaModificacion datetime, usuarioModificacion varchar(50));
create table ordentaller (idOrdenTaller bigint primary key auto_increment, idCamion bigint, consecutivo int, fechaOrden datetime, tipoOrden int, observaciones varchar(500), tipoProgramacion int, tiempoEspera int, estatus int, idSucursal bigint, usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table ordentallerentregado (idOrdenTallerEntregado bigint primary key auto_increment, idOrdenTaller bigint, entregadoA varchar(100), observaciones varchar(500), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table ordentallerentaller (idOrdenTallerEnTaller bigint primary key auto_increment, idOrdenTaller bigint, observaciones varchar(500), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table ordentallerfalla (idOrdenTaller bigint, codigoFalla varchar(20), origen int);
create table ordentallerfinalizado (idOrdenTallerFinalizado bigint primary key auto_increment, idOrdenTaller bigint, tipoReparacion int, horasTrabajo decimal(12,2), observaciones varchar(500), mecanicoAsignado varchar(100), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table ordentallerrevision (idOrdenTallerRevision bigint primary key auto_increment, idOrdenTaller bigint, tiempoEstimado decimal(12,2), trabajoRealizar varchar(500), mecanicoAsignado varchar(100), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table parametrocolonia (idParametroColonia bigint primary key auto_increment, kmInicial decimal(12,2), kmFinal decimal(12,2), costoKM decimal(12,2), parametro int, envio decimal(12,2), envioDomingoFestivo decimal(12,2), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime);
create table persona (idPersona bigint primary key auto_increment, tipoPersona varchar(1), nombre varchar(100), apellidoPaterno varchar(100), apellidoMaterno varchar(100));
create table producto (idProducto bigint primary key auto_increment, codigoInterno varchar(20), descripcion varchar(250), productoReferencia bigint, cantidadVenta decimal(12,2), peso decimal(12,2), precioVenta decimal(12,2), estatus int, idLinea bigint, codigoFiscal varchar(20), idUnidadMedida bigint, idUnidad bigint, objImpuesto varchar(2), impuesto varchar(3), tipoFactor varchar(10), tasaCuota decimal(12,6));
create table productoadquisicion (idProductoAdquisicion bigint primary key auto_increment, idAdquisicion bigint, idProducto bigint, cantidad decimal(12,2), precio decimal(12,2), importe decimal(12,2));
create table productoenvio (idProductoenvio bigint primary key auto_increment, idEnvio bigint, idProducto bigint, cantidad decimal(12,2), cantidadEnviar decimal(12,2), precio decimal(12,2), importe decimal(12,2), iva decimal(12,2), subtotal decimal(12,2), descuento decimal(12,2), total decimal(12,2), atipica int, consecutivoPromocion int, idIncidenciaCliente bigint, precioCompra decimal(12,2));
create table productoorden (idProductoOrden bigint primary key auto_increment, idOrden bigint, idProducto bigint, cantidadSolicitada decimal(12,2), cantidadSurtida decimal(12,2), precioCompraActual decimal(12,2), precioCompraOrden decimal(12,2), idSucursal bigint, estatusProducto int, productoReferencia bigint);
create table productoremision (idProductoRemision bigint primary key auto_increment, idRemision bigint, idProducto bigint, cantidad decimal(12,2), precio decimal(12,2), importe decimal(12,2), iva decimal(12,2), subtotal decimal(12,2), descuento decimal(12,2), total decimal(12,2), atipica int, consecutivoPromocion int, idIncidenciaCliente bigint, precioCompra decimal(12,2));
create table productosucursal (idProducto bigint, idSucursal bigint, precio decimal(12,2), existencia decimal(12,2), primary key (idProducto, idSucursal));
create table productotraspaso (idProductoTraspaso bigint primary key auto_increment, idTraspaso bigint, idProducto bigint, cantidad decimal(12,2), precio decimal(12,2), importe decimal(12,2), iva decimal(12,2), subtotal decimal(12,2), descuento decimal(12,2), total decimal(12,2));
create table promocion (idPromocion bigint primary key auto_increment, codigo varchar(20), consecutivo int, descripcion varchar(100), descripcionLarga varchar(500), inicioVigencia datetime, finVigencia datetime, estatus int, tipoPromocion int, productoBase bigint, cantidadBase decimal(12,2), cantidadProductoBase decimal(12,2), productoPromocion bigint, cantidadProductoPromocion decimal(12,2), procentajePromocion decimal(12,2), sucursalAlta bigint, sucursalPromocion bigint, fechaCreacion datetime, usuarioCreacion varchar(50), fechaModificacion datetime, usuarioModificacion varchar(50));
create table proveedor (idProveedor bigint primary key auto_increment, idPersona bigint, telefono varchar(20), contacto varchar(100), condicion varchar(100), correo varchar(100), estatus int);
create table proveedorproducto (idProveedorProducto bigint primary key auto_increment, idProveedor bigint, idProducto bigint, esPrincipal int, fechaCreacion datetime);
create table refaccion (idRefaccion bigint primary key auto_increment, codigo varchar(20), descripcion varchar(250));
create table refaccionentaller (idRefaccionEnTaller bigint primary key auto_increment, idOrdenTaller bigint, idRefaccion bigint, cantidad decimal(12,2));
create table refaccionservicio (idRefaccionServicio bigint primary key auto_increment, idServicioCamion bigint, idRefaccion bigint, cantidad decimal(12,2));
create table remision (idRemision bigint primary key auto_increment, numeroCotizacion int, consecutivo int, tipo int, idCliente bigint, idDomicilio bigint, fechaEntrega datetime, idSucursal bigint, recibe varchar(100), estatus int, descuento decimal(12,2), monto decimal(12,2), iva decimal(12,2), parametro int, envio decimal(12,2), envioDomingo decimal(12,2), total decimal(12,2), impreso int, atiende varchar(50), entrega varchar(100), fechaPago datetime, motivoCancelacion varchar(250), llaveComprobante varchar(100), esFrente int, fleteDomingo decimal(12,2), pagado int, envioExpress int, envioCredito int, mejoravit int, montosCeros int, numeroImpresion int, usuarioCreacion varchar(50), fechaCreacion datetime, usuarioCancelacion varchar(50), fechaCancelacion datetime, comentarios varchar(500), usuarioPago varchar(50), sucursalPago bigint, esTransferencia int, equipoDeSeguridad int, canal int);
create view remisionlectura as select * from remision;
create view productoremisionlectura as select * from productoremision;
create table remisionsucursal (idRemision bigint, sucursalOrigen bigint, estatus int, consecutivo int, fechaEstatus datetime, sucursalDestino bigint, primary key (idRemision, sucursalOrigen));
create table requisicion (idRequisicion bigint primary key auto_increment, consecutivo int, idSucursal bigint, idAreaOrigen bigint, idAreaDestino bigint, estatus int, comentarios varchar(500), fechaCreacion datetime, chofer bigint, idCamion bigint, comentariosEstatus varchar(250));
create table serviciocamion (idServicioCamion bigint primary key auto_increment, idCamion bigint, descripcion varchar(250), periodicidad int, fechaCreacion datetime, usuarioCreacion varchar(50), fechaModificacion datetime, usuarioModificacion varchar(50));
create table sucursal (idSucursal bigint primary key auto_increment, descripcion varchar(100), telefono varchar(20), propietario varchar(100), correo varchar(100), fax varchar(20), rfc varchar(13), cp varchar(10), abreviatura varchar(10), idEstado bigint, fechaModificacion datetime, usuarioModificacion varchar(50));
create table telefono (idTelefono bigint primary key auto_increment, telefono varchar(20));
create table traspaso (idTraspaso bigint primary key auto_increment, consecutivo int, numeroOrden int, idSucursalOrigen bigint, idSucursalDestino bigint, estatus int, descuento decimal(12,2), monto decimal(12,2), iva decimal(12,2), total decimal(12,2), impreso int, numeroImpresion int, motivoCancelacion varchar(250), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioCancelacion varchar(50), fechaCancelacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime, chofer bigint, idCamion bigint, atendio varchar(50));
create table traspasouniforme (idTraspasoUniforme bigint primary key auto_increment, consecutivo int, numeroOrden int, idSucursalOrigen bigint, idSucursalDestino bigint, estatus int, descuento decimal(12,2), monto decimal(12,2), iva decimal(12,2), total decimal(12,2), impreso int, numeroImpresion int, motivoCancelacion varchar(250), usuarioCreacion varchar(50), fechaCreacion datetime, usuarioCancelacion varchar(50), fechaCancelacion datetime, usuarioModificacion varchar(50), fechaModificacion datetime, chofer bigint, idCamion bigint, atendio varchar(50));
create table unidadmedida (idUnidadMedida bigint primary key auto_increment, claveUnidadMedida varchar(5));
create table uniforme (idUniforme bigint primary key auto_increment, codigo varchar(20), descripcion varchar(250), idProducto bigint);
create table uniformetraspaso (idUniformeTraspaso bigint primary key auto_increment, idTraspasoUniforme bigint, idUniforme bigint, cantidad decimal(12,2), precio decimal(12,2), importe decimal(12,2), iva decimal(12,2), subtotal decimal(12,2), descuento decimal(12,2), total decimal(12,2));
create table usuario (idUsuario bigint primary key auto_increment, username varchar(50), password varchar(100), intentos int, estatus int, idEmpleado bigint, clavePersonal varchar(20), usuarioModificacion varchar(50), fechaModificacion datetime);
create table validacionenviosucursal (elementoValidacion int, idElemento bigint, idSucursal bigint, fechaCreacion datetime);
create table validacionremisionsucursal (idRemision bigint, idSucursal bigint, estatus int, estatusVentas int, consecutivo int, fechaEstatus datetime, sucursalDestino bigint, pagado int, fechaPago datetime, usuarioPago varchar(50), sucursalPago bigint, primary key (idRemision, idSucursal));
