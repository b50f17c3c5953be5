/*
 * Runs the remission queries of ConsultaRemision against a MariaDB test database and checks the
 * rows they return. Each test seeds its own tables with raw SQL through Ejecutar. It then runs a
 * generated statement with an anonymous parameter object, or reads rows back with Valores. The
 * expected strings separate rows with commas and columns with colons. UsuarioLoginCache.username
 * is set before flow updates whose rows record the acting user.
 */
using System;
using Common.Cache;
using Common.Objetos;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    public class PruebaRemisiones : PruebaBD
    {
        public PruebaRemisiones(ServidorMariaDB s) : base(s) { }

        private readonly ConsultaRemision c = new ConsultaRemision();

        [Fact]
        public void remisionYSusProductos()
        {
            // Remisions 2 and 3 share consecutivo 30 but sit in sucursales 100 and 200, so the
            // lookups below show whether the sucursal filter is applied.
            Ejecutar("insert into remision (idRemision,numeroCotizacion,consecutivo,idSucursal,estatus,sucursalPago) values (1,5,0,100,0,0),(2,6,30,100,3,200),(3,0,30,200,1,0);" +
                "insert into producto (idProducto,descripcion) values (1,'Cemento'),(2,'Varilla');" +
                "insert into productoremision (idRemision,idProducto,cantidad) values (2,1,4),(3,2,1);" +
                "insert into flujoremision (idRemision,numeroViaje) values (2,1),(2,2)");
            Assert.Equal("2", Valores(c.buscarRemision(new RemisionDTO { idRemision = 2 }), new { idRemision = 2 }, "idRemision"));
            // Consecutivo 30 in sucursal 100 matches remision 2 only, because remision 3 carries
            // the same consecutivo in sucursal 200.
            Assert.Equal("2", Valores(c.buscarRemision(new RemisionDTO { consecutivo = 30 }), new { idSucursal = 100, consecutivo = 30 }, "idRemision"));
            Assert.Equal("1", Valores(c.buscarRemision(new RemisionDTO { numeroCotizacion = 5 }), new { idSucursal = 100, numeroCotizacion = 5 }, "idRemision"));
            // With soloLectura, the same consecutivo looked up in sucursal 200 yields remision 3.
            Assert.Equal("3:200", Valores(c.buscarRemision(new RemisionDTO { soloLectura = true, consecutivo = 30 }), new { idSucursal = 200, consecutivo = 30 }, "idRemision", "idSucursal"));
            // Cantidad 4 comes back formatted with two decimals.
            Assert.Equal("Cemento:4.00", Valores(c.buscarProductosRemision(false), new { idRemision = 2 }, "descripcion", "cantidad"));
            Assert.Equal("Varilla", Valores(c.buscarProductosRemision(true), new { idRemision = 3 }, "descripcion"));
            Assert.Equal("3:200", Valores(c.obtenerInformacionPago(100), new { idRemision = 2, idSucursal = 100 }, "estatus", "sucursalPago"));
            // Remision 3 belongs to sucursal 200, so filtering by 100 returns no row and the
            // string is empty.
            Assert.Equal("", Valores(c.obtenerInformacionPago(100), new { idRemision = 3, idSucursal = 100 }, "estatus"));
            // With 0, only idRemision is passed, and remision 3 is found even though its sucursal
            // is 200.
            Assert.Equal("1", Valores(c.obtenerInformacionPago(0), new { idRemision = 3 }, "estatus"));
            Assert.Equal("2", Valores(c.buscarNumeroFlujosRemisionEnvio(Tablas.FLUJO_REMISION), new { idRemision = 2 }, "numeroDeViajes"));
            // Remision 3 has no flujoremision rows, yet the count is 1. Remision 2, with two
            // trips, gives 2.
            Assert.Equal("1", Valores(c.buscarNumeroFlujosRemisionEnvio(Tablas.FLUJO_REMISION), new { idRemision = 3 }, "numeroDeViajes"));
        }

        [Fact]
        public void cotizacionesYRemisiones()
        {
            Ejecutar("insert into persona values (1,'M','Ferreteria Sol',null,null),(2,'F','Ana','Lopez','Diaz');" +
                "insert into cliente values (1,1),(2,2);" +
                "insert into remision (idRemision,numeroCotizacion,consecutivo,idCliente,fechaCreacion) values " +
                "(1,5,0,1,'2026-03-02'),(2,6,30,2,'2026-03-03'),(3,7,0,2,'2026-04-01'),(4,8,0,2,now()),(5,9,0,2,now() - interval 10 day)");
            var rango = new { fechaInicio = "2026-03-01", fechaFin = "2026-04-30" };
            // Both quotations dated inside the range come back. Remision 3, dated after remision
            // 1, comes first. The 'M' person shows only its name; the 'F' person shows name and
            // both surnames.
            Assert.Equal("3:Ana Lopez Diaz,1:Ferreteria Sol", Valores(c.listaPresupuestosRemisiones(new RemisionDTO { accion = AccionesRemision.BUSCAR_COTIZACION }), rango, "idRemision", "cliente"));
            // Only remision 2 has a nonzero consecutivo, and it alone is listed as a remission.
            Assert.Equal("2", Valores(c.listaPresupuestosRemisiones(new RemisionDTO { accion = AccionesRemision.BUSCAR_REMISION }), rango, "idRemision"));
            // For cliente 2, only remision 4 (created with now()) is listed, with 0 days. Remision
            // 5, created ten days earlier, and remision 3 are left out.
            Assert.Equal("4:0", Valores(c.buscarCotizacionesVigentes(), new { idCliente = 2 }, "idRemision", "dias"));
        }

        [Fact]
        public void edicionDeRemision()
        {
            Ejecutar("insert into remision (idRemision,consecutivo,estatus,total) values (1,0,0,100),(2,40,1,100);" +
                "insert into flujoremision (idRemision,numeroViaje,estatus) values (1,1,5),(2,1,5)");
            // Remision 1 gets consecutivo 41 and estatus 1 before its data are changed.
            Ejecutar(c.generarRemision(), new { idRemision = 1, consecutivo = 41, estatus = 1, comentarios = "", fechaCreacion = DateTime.Now, fechaEntrega = DateTime.Now });
            var datos = new
            {
                idRemision = 1, consecutivo = 41, comentarios = "urgente", fechaEntrega = DateTime.Now, entrega = "", esTransferencia = 0, tipo = 1, mejoravit = 0, recibe = "",
                idCliente = 1, idDomicilio = 1, equipoDeSeguridad = 0, canal = 1, envioExpress = 1, iva = 16, monto = 100, total = 116, envio = 0, envioDomingo = 0
            };
            Ejecutar(c.cambiarDatos(true, false), datos);
            // The with expression copies the anonymous object, changing only comentarios and
            // total. The assertion shows that the false variant stores the new comentarios but
            // keeps the total of 116 from the previous call.
            Ejecutar(c.cambiarDatos(false, false), datos with { comentarios = "sin prisa", total = 999 });
            // Remision 2 is untouched: consecutivo 40, estatus 1, empty comentarios and total 100.
            Assert.Equal("41:1:sin prisa:116.00,40:1::100.00", Valores("select * from remision order by idRemision", null, "consecutivo", "estatus", "comentarios", "total"));

            Ejecutar(c.rehabilitar(true, true), new { idRemision = 1 });
            // rehabilitar(true, true) leaves the remission at estatus 3 and its trip at estatus 1.
            Assert.Equal("3:1", Valores("select A.estatus, B.estatus e from remision A join flujoremision B using (idRemision) where idRemision=1", null, "estatus", "e"));
            Ejecutar(c.rehabilitar(false, false), new { idRemision = 1 });
            // After rehabilitar(false, false), remision 1 and its trip are both at 0, while
            // remision 2 stays at 1 and 5.
            Assert.Equal("0:0,1:5", Valores("select A.estatus, B.estatus e from remision A join flujoremision B using (idRemision) order by 1", null, "estatus", "e"));
        }

        [Fact]
        public void flujoDeRemision()
        {
            // updateFlujoPedido takes the delivering user from this cache, which is why
            // usuarioEntregado reads ana.
            UsuarioLoginCache.username = "ana";
            Ejecutar("insert into flujoremision (idRemision,numeroViaje,estatus,usuarioProceso) values (1,1,4,'beto'),(2,1,4,'beto')");
            Ejecutar(c.updateFlujoPedido(FlujoPedido.ENTREGADO), new { idRemision = 1, numeroViaje = 1, fechaEntregado = DateTime.Now, observacionEntrega = "ok" });
            // Exactly one row is affected, a second trip for remision 1, even though remision 2
            // also has a flow row.
            Assert.Equal(1, Ejecutar(c.replicarFlujo(2), new { idRemision = 1, esFaltante = 1, pagado = 0 }));
            // Trip 1 is now at estatus 5 with ana and the observation. The copied trip 2 starts at
            // estatus 1 with esFaltante 1 and pagado 0, and keeps usuarioProceso beto from trip 1.
            Assert.Equal("1:5:ana:ok:::beto,2:1:::1:0:beto", Valores("select * from flujoremision where idRemision=1 order by numeroViaje", null,
                "numeroViaje", "estatus", "usuarioEntregado", "observacionEntrega", "esFaltante", "pagado", "usuarioProceso"));
        }

        [Fact]
        public void comentariosDeRemision()
        {
            // The four comments are expected to receive idComentarioRemision 1 to 4 in this order.
            // The third one is tied to elemento 1.
            foreach (var (id, texto, elemento) in new[] { (1, "primero", 0), (1, "segundo", 0), (1, "del envio", 1), (2, "otra", 0) })
                Ejecutar(c.guardarComentarios(0), new { idRemision = id, comentarios = texto, usuarioCreacion = "ana", fechaCreacion = DateTime.Now, elemento });
            // guardarComentarios(1) rewrites the text of comment 1 in place.
            Ejecutar(c.guardarComentarios(1), new { idRemision = 1, idComentarioRemision = 1, comentarios = "corregido" });
            // Results come newest first and are limited to remision 1 and elemento 0. Comment 3
            // (elemento 1) and comment 4 (remision 2) are therefore excluded.
            Assert.Equal("2:segundo,1:corregido", Valores(c.listaComentarios(), new { idRemision = 1, elemento = 0 }, "idComentarioRemision", "comentarios"));
        }

        [Fact]
        public void conceptosCfdi()
        {
            Ejecutar("insert into unidadmedida values (1,'H87'),(2,'KGM'); insert into cfdiunidad values (1,'Pieza'),(2,'Kilo');" +
                "insert into producto (idProducto,descripcion,codigoFiscal,tasaCuota,idUnidadMedida,idUnidad) values (1,'Cemento','30111601',0.16,1,1),(2,'Clavo','31161700',0,2,2);" +
                "insert into productoremision (idRemision,idProducto,cantidad,precio,total,descuento) values (1,1,2,116,232,0),(2,2,1,10,10,0)");
            // The price of 116 includes tasaCuota 0.16. ValorUnitario is 116/1.16 = 100, Importe
            // is 2*100 = 200, and the tax is 200*0.16 = 32. The unit columns come from
            // unidadmedida and cfdiunidad through the product's ids.
            Assert.Equal("30111601:H87:Pieza:100.00:200.00:32.00", Valores(new ConsultaRemision().obtenerConceptosRemision(), new { idRemision = 1 },
                "ClaveProdServ", "ClaveUnidad", "Unidad", "ValorUnitario", "Importe", "montoImpuesto"));
        }
    }
}
