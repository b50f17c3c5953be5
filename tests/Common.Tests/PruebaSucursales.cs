/*
 * Checks the inter-branch queries against seeded tables. These cover movement lists to migrate or
 * apply, copying validation data into remisionsucursal and remision, and shipment validation. They
 * also cover per-branch stock and price reports with the update statements those reports generate,
 * plus branch and user edits. Each test inserts rows with raw SQL, runs the query under test
 * through Ejecutar, Valores or Filas, and compares the resulting rows.
 */
using System.Linq;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    public class PruebaSucursales : PruebaBD
    {
        public PruebaSucursales(ServidorMariaDB s) : base(s) { }

        private readonly ConsultaMovimientoSucursal c = new ConsultaMovimientoSucursal();

        [Fact]
        public void replicacionEntreSucursales()
        {
            // Movements vary in identificador, modoMovimiento, origin sucursal and codigoModelo,
            // so each list shows which rows it drops.
            Ejecutar("insert into movimientosucursal (idMovimientoSucursal,identificador,modoMovimiento,estatus,idSucursalOrigen,codigoModelo) values " +
                "(1,10,0,0,100,1),(2,10,0,0,200,1),(3,10,1,1,200,1),(4,10,1,1,200,17),(5,5,0,0,100,1),(6,10,1,1,100,1);" +
                "insert into remisionsucursal (idRemision,sucursalOrigen,estatus,consecutivo) values (1,100,0,0),(2,200,0,0);" +
                "insert into validacionremisionsucursal (idRemision,idSucursal,estatus,estatusVentas,consecutivo,sucursalDestino,pagado,usuarioPago) values " +
                "(1,100,2,3,30,300,1,'ana'),(2,200,2,3,31,300,1,'ana'),(3,100,1,0,32,300,0,'');" +
                "insert into remision (idRemision,consecutivo,estatus,pagado) values (1,30,1,0),(3,32,1,0);" +
                "insert into envio (idEnvio,numeroViaje,fechaCreacion) values (1,1,now() - interval 2 minute),(2,2,now() - interval 2 minute),(3,1,now());" +
                "insert into productoenvio (idEnvio) values (1),(5);" +
                "insert into validacionenviosucursal (elementoValidacion,idElemento,idSucursal) values (0,1,100),(0,3,100),(0,5,100),(0,1,200)");
            // Only movement 1 matches: movement 2 comes from sucursal 200 and movement 5 has
            // identificador 5.
            Assert.Equal("1", Valores(c.listaMigrar(ModoMovimiento.MIGRAR), new { identificador = 10, modoMovimiento = ModoMovimiento.MIGRAR, idSucursalOrigen = 100 }, "idMovimientoSucursal"));
            // In APLICAR mode, movement 3 from sucursal 200 is returned. Movement 6 from sucursal
            // 100 and movement 4 with codigoModelo 17 are not.
            Assert.Equal("3", Valores(c.listaMigrar(ModoMovimiento.APLICAR), new { identificador = 10, modoMovimiento = ModoMovimiento.APLICAR, idSucursalOrigen = 100 }, "idMovimientoSucursal"));

            // Of sucursal 100's validation rows (remisions 1 and 3), only remision 3 lacks a
            // remisionsucursal row.
            Assert.Equal("3:32", Valores(c.remisionesNoExistentes(100), null, "idRemision", "consecutivo"));
            Ejecutar(c.actualizarRemisionesSucursal(100));
            // Remision 1 takes estatus 2, consecutivo 30 and destination 300 from its sucursal-100
            // validation row. Remision 2 belongs to 200 and is left untouched.
            Assert.Equal("1:2:30:300,2:0:0:", Valores("select * from remisionsucursal order by idRemision", null, "idRemision", "estatus", "consecutivo", "sucursalDestino"));
            Ejecutar(c.actualizarRemisionesPagosFrentes(100));
            // Remision 1 takes estatusVentas 3, pagado and usuarioPago from its validation row.
            // Remision 3, whose validation row has estatusVentas 0 and pagado 0, stays at 1:0.
            Assert.Equal("1:3:1:ana,3:1:0:", Valores("select * from remision order by idRemision", null, "idRemision", "estatus", "pagado", "usuarioPago"));

            // Of the three envios, only envio 1 is listed.
            Assert.Equal("1", Valores(c.enviosSucursal(), null, "idElemento"));
            // Sucursal 100 validates elements 1, 3 and 5. Element 1 has both an envio row and a
            // productoenvio row and drops out. Element 3 has only an envio and element 5 only
            // products, so the missing side reads 0.
            Assert.Equal("3:3:0,5:0:5", Ordenados(Valores(c.validacionEnviosproductos(), new { idSucursal = 100 }, "idElemento", "idEnvioValidacion", "idEnvioProductosValidacion")));
        }

        [Fact]
        public void inventarioYPrecios()
        {
            // The productosucursal rows have no column list: product, sucursal, then two numbers.
            // Viejo has estatus 0.
            Ejecutar("insert into producto (idProducto,descripcion,estatus,precioVenta) values (1,'Cemento',1,11),(2,'Arena',1,5),(3,'Viejo',0,1);" +
                "insert into productosucursal values (1,100010,10,5),(1,100020,12,6),(2,100010,5,1),(2,100020,5,2),(2,100030,5,3),(2,100040,5,4),(2,100050,5,0),(3,100010,1,1)");
            // huinala matches sucursal 100020 and triunfo matches 100030; true reads the first
            // number of each row. Cemento shows 12 at 100020 and No Existe for 100030, where it
            // has no row. Viejo is absent.
            Assert.Equal("Arena:5.00:5.00,Cemento:12.00:No Existe", Valores(c.inventarioSucursal(true), null, "descripcion", "huinala", "triunfo"));
            // false reads the second number of each row, giving Arena 2 and 3.
            Assert.Equal("Arena:2.00:3.00,Cemento:6.00:No Existe", Valores(c.inventarioSucursal(false), null, "descripcion", "huinala", "triunfo"));
            // diferencia is Si for Cemento, stocked at 10 in 100010 and 12 in 100020, and No for
            // Arena, which is 5 everywhere.
            Assert.Equal("Arena:5.00:No,Cemento:12.00:Si", Valores(c.inventarioSucursal(), null, "descripcion", "huinala", "diferencia"));
            var actualizaciones = Filas(c.actualizarExistencia(), new { idSucursal = 100020 }).Select(f => (string)f["actualizacion"]).ToList();
            // The Cemento statement carries 6.00, its second number at 100020, and the product's
            // precioVenta of 11.
            Assert.Contains("update productosucursal set existencia=6.00,precio=11.00 where idProducto=1 and idSucursal=100020", actualizaciones);
            // Products 1 and 2 have rows at 100020, and two statements come back.
            Assert.Equal(2, actualizaciones.Count);
            // Running the statements copies precioVenta into productosucursal.precio.
            foreach (var sql in actualizaciones) Ejecutar(sql);
            Assert.Equal("11.00", Valores("select precio from productosucursal where idProducto=1 and idSucursal=100020", null, "precio"));
        }

        [Fact]
        public void sucursalesYUsuarios()
        {
            Ejecutar("insert into sucursal (idSucursal,descripcion) values (100,'Centro'),(200,'Norte');" +
                "insert into persona values (1,'F','Ana','Lopez','Diaz'),(2,'F','Beto','Ruiz','Paz'); insert into empleado values (1,1),(2,2);" +
                "insert into usuario (idUsuario,username,password,idEmpleado) values (1,'beto','x',2),(2,'ana','y',1)");
            Ejecutar(new ConsultaSucursal().actualizarSucursal(), new { idSucursal = 100, descripcion = "Centro Mty", telefono = "", propietario = "", correo = "", fax = "", rfc = "", cp = "64000", fechaModificacion = System.DateTime.Now, usuarioModificacion = "ana", abreviatura = "CEN", idEstado = 1 });
            // Only sucursal 100 changes; Norte keeps an empty cp.
            Assert.Equal("Centro Mty:64000,Norte:", Valores("select * from sucursal", null, "descripcion", "cp"));

            var c = new ConsultaUsuario();
            var usuario = new { idUsuario = 1, intentos = 0, password = "nueva", estatus = 1, idEmpleado = 2, usuarioModificacion = "ana", fechaModificacion = System.DateTime.Now, clavePersonal = "" };
            Ejecutar(c.actualizarUsuario(true), usuario);
            // The false variant sets estatus to 0 but leaves the stored password y in place,
            // unlike the true call above, which stored nueva.
            Ejecutar(c.actualizarUsuario(false), usuario with { idUsuario = 2, password = "otra", idEmpleado = 1, estatus = 0 });
            Assert.Equal("nueva:1,y:0", Valores("select * from usuario", null, "password", "estatus"));
            // Each username is paired with its employee's full name. ana comes first even though
            // beto has the lower idUsuario.
            Assert.Equal("ana:Ana Lopez Diaz,beto:Beto Ruiz Paz", Valores(c.catalogoUsuario(), null, "username", "empleadoStr"));
        }
    }
}
