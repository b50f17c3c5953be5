/*
 * Checks ConsultaEnvios against a fresh database. It covers shipments sent and received by
 * sucursal, shipment detail and products, and pending charges. It also covers finding an existing
 * shipment and copying one into a new viaje. The constructor seeds three sucursales, one client
 * and two remisiones, one of them paid at sucursal 100.
 */
using System;
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    public class PruebaEnvios : PruebaBD
    {
        public PruebaEnvios(ServidorMariaDB s) : base(s) =>
            Ejecutar("insert into sucursal (idSucursal,descripcion) values (100,'Centro'),(200,'Norte'),(300,'Sur');" +
                "insert into persona values (1,'F','Ana','Lopez','Diaz'); insert into cliente values (1,1);" +
                "insert into remision (idRemision,consecutivo,tipo,idCliente,pagado,sucursalPago) values (1,30,1,1,1,100),(2,31,2,1,0,0);" +
                "insert into producto (idProducto,descripcion) values (1,'Cemento'),(2,'Varilla')");

        private readonly ConsultaEnvios c = new ConsultaEnvios();

        [Fact]
        public void enviosEnviadosYRecibidos()
        {
            // Envio 1 goes from 100 to 200 in March. Envio 2 goes from 100 to 300, created in
            // January and cancelled in March. Envio 3 comes from 300 to 100 in March, and envio 4
            // from 200 to 100 in January.
            Ejecutar("insert into envio (idEnvio,idRemision,idSucursalOrigen,idSucursalDestino,estatus,fechaCreacion,fechaEntrega,fechaCancelacion,numeroViaje) values " +
                "(1,1,100,200,0,'2026-03-02','2026-03-05',null,1),(2,2,100,300,6,'2026-01-02','2026-01-03','2026-03-04',1),(3,2,300,100,0,'2026-03-02','2026-03-02',null,1),(4,1,200,100,0,'2026-01-02','2026-01-02',null,1)");
            // One parameter set serves both directions, with sucursal 100 as both origin and
            // destination.
            var marzo = new { idSucursalOrigen = 100, idSucursalDestino = 100, fechaInicio = "2026-03-01", fechaFin = "2026-03-31", consecutivo = 31 };
            Assert.Equal("1:Norte", Valores(c.obtenerPedidosEnviados(), marzo, "idEnvio", "descripcion"));
            // true returns envio 2, the one cancelled in March, with its destination name.
            Assert.Equal("2:Sur", Valores(c.obtenerPedidosEnviados(true), marzo, "idEnvio", "descripcion"));
            // Passing consecutivo 31 finds envio 2 of remision 2, sent from 100, even though it
            // was created in January.
            Assert.Equal("2", Valores(c.obtenerPedidosEnviados(false, 31), marzo, "idEnvio"));
            // Only envio 3 is received in March; envio 4 is from January.
            Assert.Equal("3:Sur", Valores(c.obtenerPedidosRecibidos(), marzo, "idEnvio", "descripcion"));
            Assert.Equal("3", Valores(c.obtenerPedidosRecibidos(31), marzo, "idEnvio"));
        }

        [Fact]
        public void detalleDelEnvio()
        {
            Ejecutar("insert into envio (idEnvio,idRemision,idSucursalOrigen,numeroViaje) values (10,1,100,1),(11,1,100,2),(12,2,200,1);" +
                "insert into productoenvio (idEnvio,idProducto,cantidad) values (10,1,5),(11,2,3),(12,1,1)");
            Assert.Equal("11:1:Centro", Valores(c.obtenerInformacionEnvio(), new { idEnvio = 11 }, "idEnvio", "idRemision", "descripcion"));
            Assert.Equal("1", Valores(c.buscarRemisionEnvio(), new { idRemision = 1, consecutivo = 30 }, "idRemision"));
            Assert.Equal("", Valores(c.buscarRemisionEnvio(), new { idRemision = 1, consecutivo = 31 }, "idRemision"));
            // false returns only envio 10's products; with true, two rows come back for the same
            // parameters, as remision 1 has products in both envios 10 and 11.
            Assert.Equal("Cemento:5.00", Valores(c.buscarProductosEnvio(false, 2), new { idEnvio = 10, idRemision = 1 }, "descripcion", "cantidad"));
            Assert.Equal(2, Filas(c.buscarProductosEnvio(true, 2), new { idEnvio = 10, idRemision = 1 }).Count);
        }

        [Fact]
        public void cobrosYViajes()
        {
            Ejecutar("insert into envio (idEnvio,idRemision,consecutivo,tipo,idSucursalOrigen,idSucursalDestino,estatus,fechaCreacion,fechaEnRuta,restante,numeroViaje,abonoOriginal) values " +
                "(1,1,5,2,100,200,10,'2026-03-02',null,80,1,20),(2,1,6,1,100,200,4,'2026-03-02','2026-03-04',0,1,50),(3,2,7,2,300,100,10,'2026-01-02',null,0,1,0)");
            // Envio 1, with estatus 10 and 80 left, appears as Por Cobrar with its restante as
            // monto; envio 3 goes to 100 and is dated January.
            Assert.Equal("1:Ana Lopez Diaz:Centro:Norte:80.00:Por Cobrar", Valores(c.buscarEnviosCobro(), new { idSucusal = 200, fechaInicio = "2026-03-01", fechaFin = "2026-03-31" },
                "idEnvio", "cliente", "origen", "destino", "monto", "estatus"));
            // Found by remision, consecutivo and origin. fechaEstatus carries fechaEnRuta, while
            // pagado and idSucursalPago come from remision 1.
            var existente = Filas(c.buscarEnvioExistente(), new { idRemision = 1, consecutivo = 6, idSucursalOrigen = 100 });
            Assert.Equal((2L, new DateTime(2026, 3, 4), 1, 100L), ((long)existente[0]["idEnvio"], existente[0]["fechaEstatus"], existente[0]["pagado"], existente[0]["idSucursalPago"]));

            // Copying envio 2 into id 9 as viaje 2 inserts one row, while envio 1 yields none. The
            // copy keeps remision, consecutivo and abonoOriginal, and restarts with estatus 1,
            // chofer -1 and viajeCompleto 0.
            Assert.Equal(1, Ejecutar(c.replicarFlujo(2, 9), new { idEnvio = 2, esFaltante = 1 }));
            Assert.Equal(0, Ejecutar(c.replicarFlujo(2, 8), new { idEnvio = 1, esFaltante = 1 }));
            Assert.Equal("9:1:6:2:1:-1:0:50.00", Valores("select * from envio where idEnvio=9", null, "idEnvio", "idRemision", "consecutivo", "numeroViaje", "estatus", "chofer", "viajeCompleto", "abonoOriginal"));
        }
    }
}
