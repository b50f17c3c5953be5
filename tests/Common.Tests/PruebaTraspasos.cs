/*
 * Exercises ConsultaTraspaso on transfers of products and of uniforms. It covers lookups by id or
 * by consecutivo within the origin sucursal, the transfers' product lines, the trip flow update,
 * and copying a trip. Rows are seeded with raw SQL and read back through Valores.
 */
using Common.Cache;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    public class PruebaTraspasos : PruebaBD
    {
        public PruebaTraspasos(ServidorMariaDB s) : base(s) { }

        [Fact]
        public void traspasoYSusProductos()
        {
            // Transfers 1 and 2 share consecutivo 7 under different origins, for products and
            // uniforms alike.
            Ejecutar("insert into traspaso (idTraspaso,consecutivo,idSucursalOrigen) values (1,7,100),(2,7,200),(3,8,100);" +
                "insert into traspasouniforme (idTraspasoUniforme,consecutivo,idSucursalOrigen) values (1,7,100),(2,7,200);" +
                "insert into producto (idProducto,descripcion,precioVenta) values (1,'Cemento',10),(2,'Varilla',20);" +
                "insert into productotraspaso (idTraspaso,idProducto,cantidad,importe) values (1,2,3,57),(3,1,1,9);" +
                "insert into uniforme values (5,'U5','Camisa',1),(6,'U6','Gorra',1);" +
                "insert into uniformetraspaso (idTraspasoUniforme,idUniforme,cantidad) values (1,5,2),(2,6,1)");
            var c = new ConsultaTraspaso();
            Assert.Equal("3", Valores(c.buscarTraspaso(3), new { idSucursalOrigen = 100, idTraspaso = 3 }, "idTraspaso"));
            // Without an id, consecutivo 7 in sucursal 100 finds transfer 1, not transfer 2.
            Assert.Equal("1", Valores(c.buscarTraspaso(), new { idSucursalOrigen = 100, consecutivo = 7 }, "idTraspaso"));
            Assert.Equal("2", Valores(c.buscarTraspasoUniforme(2), new { idSucursalOrigen = 200, idTraspasoUniforme = 2 }, "idTraspasoUniforme"));
            Assert.Equal("1", Valores(c.buscarTraspasoUniforme(), new { idSucursalOrigen = 100, consecutivo = 7 }, "idTraspasoUniforme"));
            // The stored importe of 57 is returned as is.
            Assert.Equal("Varilla:57.00", Valores(c.buscarProductosTraspaso(), new { idTraspaso = 1 }, "descripcion", "importe"));
            // With true, the importe is recomputed as cantidad 3 times precioVenta 20, which gives
            // 60.
            Assert.Equal("Varilla:60.00", Valores(c.buscarProductosTraspaso(true), new { idTraspaso = 1 }, "descripcion", "importe"));
            Assert.Equal("Camisa:2.00", Valores(c.buscarProductosTraspasoUniforme(), new { idTraspasoUniforme = 1 }, "descripcion", "cantidad"));
        }

        [Fact]
        public void flujoDelTraspaso()
        {
            UsuarioLoginCache.username = "ana";
            Ejecutar("insert into flujotraspaso (idTraspaso,numeroViaje,estatus,usuarioProceso) values (1,1,3,'beto'),(2,1,3,'beto')");
            var c = new ConsultaTraspaso();
            // usuarioRuta is not in the parameters; it comes from UsuarioLoginCache.username set
            // above.
            Ejecutar(c.updateFlujoTraspaso(FlujoPedido.EN_RUTA), new { idTraspaso = 1, numeroViaje = 1, fechaRuta = System.DateTime.Now, chofer = 7, checador = 8, observacionSalida = "", idCamion = 3, costoViaje = 250 });
            Assert.Equal(1, Ejecutar(c.replicarFlujo(2), new { idTraspaso = 1, esFaltante = 1 }));
            // Trip 1 is now at estatus 4 with chofer 7 and costo 250. The copied trip 2 starts at
            // estatus 1, chofer -1, costo 0 and esFaltante 1, keeping usuarioProceso beto.
            Assert.Equal("1:4:ana:7:250.00::beto,2:1::-1:0.00:1:beto", Valores("select * from flujotraspaso where idTraspaso=1 order by numeroViaje", null,
                "numeroViaje", "estatus", "usuarioRuta", "chofer", "costoViaje", "esFaltante", "usuarioProceso"));
        }
    }
}
