/*
 * Checks the purchasing-side queries against a fresh database: orders, promotions, phones and
 * suppliers, areas, requisitions, faltantes and adquisiciones. The constructor seeds shared
 * catalogs. Each test adds its own rows, runs one library class's SQL and compares selected
 * columns, using Ordenados where row order is not asserted.
 */
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    public class PruebaCompras : PruebaBD
    {
        /// <summary>
        /// Both employees point to persona 1, so every encargado resolves to Ana Lopez Diaz; area 3
        /// is inactive, and product 3 only appears as a promotion gift.
        /// </summary>
        public PruebaCompras(ServidorMariaDB s) : base(s) =>
            Ejecutar("insert into linea values (1,'Cementos'),(2,'Aceros');" +
                "insert into producto (idProducto,descripcion,idLinea) values (1,'Cemento',1),(2,'Varilla',2),(3,'Regalo',2);" +
                "insert into persona values (1,'F','Ana','Lopez','Diaz'),(2,'M','Aceros SA',null,null); insert into empleado values (1,1),(2,1);" +
                "insert into area (idArea,descripcion,idEmpleado,estatus) values (1,'Ventas',1,1),(2,'Almacen',2,1),(3,'Vieja',1,0)");

        [Fact]
        public void ordenesDeCompra()
        {
            // Orders 1 and 2 share consecutivo 5 and differ in tipoOrden; order 2's item 7 exists
            // only in uniforme, not in producto.
            Ejecutar("insert into orden (idOrden,consecutivo,tipoOrden,idSucursal,estatus,metodoSurtido,referenciaOrden) values (1,5,1,100,2,1,'R1'),(2,5,2,100,2,1,'R2');" +
                "insert into uniforme values (7,'U7','Camisa',1);" +
                "insert into productoorden (idOrden,idProducto,cantidadSurtida,estatusProducto,precioCompraOrden) values (1,1,3,1,9),(1,2,4,1,9),(2,7,2,1,9)");
            var c = new ConsultaOrden();
            Assert.Equal("1:R1", Valores(c.buscarOrden(), new { idSucursal = 100, consecutivo = 5, tipoOrden = 1 }, "idOrden", "referenciaOrden"));
            // true reads the item from uniforme (Camisa, U7); false returns order 1's two
            // products.
            Assert.Equal("Camisa:U7", Valores(c.buscarProductosOrden(true), new { idOrden = 2 }, "descripcion", "codigoInterno"));
            Assert.Equal(2, Filas(c.buscarProductosOrden(false), new { idOrden = 1 }).Count);
            // quitarSurtido resets only order 1. Its estatus and metodoSurtido become 0 and
            // referenciaOrden becomes empty, and each of its products gets cantidadSurtida and
            // estatusProducto 0. The new price touches only product 2, giving 8.50.
            Ejecutar(c.quitarSurtido(), new { idOrden = 1, tipoOrden = 1 });
            Ejecutar(c.actualizarPrecioNegociado(), new { idOrden = 1, idProducto = 2, precioCompraOrden = 8.5 });
            Assert.Equal("0:0:,2:1:R2", Valores("select * from orden", null, "estatus", "metodoSurtido", "referenciaOrden"));
            Assert.Equal("0.00:0:9.00,0.00:0:8.50,2.00:1:9.00", Valores("select * from productoorden", null, "cantidadSurtida", "estatusProducto", "precioCompraOrden"));
        }

        [Fact]
        public void promociones()
        {
            // Promotion 1 is current, promotion 2 expired in 2025, and promotion 3 is inactive,
            // based on product 2 and has no sucursal.
            Ejecutar("insert into sucursal (idSucursal,descripcion) values (100,'Centro');" +
                "insert into promocion (idPromocion,consecutivo,estatus,productoBase,productoPromocion,sucursalPromocion,inicioVigencia,finVigencia) values " +
                "(1,10,1,1,3,100,now() - interval 1 day,now() + interval 1 day),(2,11,1,1,3,100,'2025-01-01','2025-02-01'),(3,12,0,2,3,null,now(),now() + interval 1 day)");
            var c = new ConsultaPromocion();
            Assert.Equal("Cemento:Regalo", Valores(c.buscarPromocion(), new { consecutivo = 10 }, "productoBaseDescripcion", "productoPromocionDescripcion"));
            // Only the current promotion of product 1 is found; the expired one is left out.
            Assert.Equal("1", Valores(c.buscarPromocionProducto(), new { productoBase = 1 }, "idPromocion"));
            Assert.Equal("Varilla", Valores(c.promocionPorId(), new { idPromocion = 3 }, "productoBaseDescripcion"));
            // -1 keeps every estatus, and a missing sucursal shows as empty. With 1 only the
            // active ones (10, 11) remain. With a second argument of 2 only promotion 12 remains,
            // the only one based on product 2.
            Assert.Equal("10:Centro,11:Centro,12:", Valores(c.listaPromociones(-1, 0), null, "consecutivo", "sucursalPromocionStr"));
            Assert.Equal("10,11", Valores(c.listaPromociones(1, 0), null, "consecutivo"));
            Assert.Equal("12", Valores(c.listaPromociones(-1, 2), null, "consecutivo"));
            Assert.Equal("1:Cementos,2:Aceros", Valores(c.obtenerLineasPromocion(), null, "idLinea", "descripcion"));
        }

        [Fact]
        public void telefonosYProveedores()
        {
            Ejecutar("insert into telefono values (1,'8181'),(2,'8282');" +
                "insert into proveedor (idProveedor,idPersona,telefono,estatus) values (1,1,'8181',1),(2,2,'8282',0);" +
                "insert into proveedorproducto (idProveedorProducto,idProveedor,idProducto,esPrincipal) values (1,1,1,1),(2,2,1,1),(3,1,2,1)");
            var c = new ConsultaVarias();
            // A nonzero argument excludes the record being edited, so the same phone checked
            // against itself finds nothing; the supplier check behaves the same way.
            Assert.Equal("1", Valores(c.validarTelefonoExistente(0), new { telefono = "8181" }, "idTelefono"));
            Assert.Equal("", Valores(c.validarTelefonoExistente(1), new { telefono = "8181", idTelefono = 1 }, "idTelefono"));
            Assert.Equal("1", Valores(c.validarProveedorExistente(0), new { idProveedor = 1, idProducto = 1 }, "idProveedor"));
            Assert.Equal("", Valores(c.validarProveedorExistente(1), new { idProveedor = 1, idProducto = 1, idProveedorProducto = 1 }, "idProveedor"));
            // Supplier 2 is inactive and left out; the name joins nombre and both surnames with
            // spaces.
            Assert.Equal("1:Ana Lopez Diaz:8181", Valores(c.proveedoresProducto(), new { idProducto = 1 }, "idProveedor", "proveedor", "telefono"));
            // Making row 2 principal for product 1 clears row 1 and leaves product 2's row 3
            // untouched, giving 0,1,1.
            Ejecutar(c.actualizarProveedorPrincipal(), new { idProducto = 1, idProveedorProducto = 2 });
            Assert.Equal("0,1,1", Valores("select esPrincipal from proveedorproducto order by idProveedorProducto", null, "esPrincipal"));
        }

        [Fact]
        public void areas()
        {
            Ejecutar("insert into empleadoarea (idEmpleado,idArea) values (1,1),(2,2)");
            var c = new ConsultaAreas();
            // The inactive area 3 is left out of the catalog.
            Assert.Equal("1:Ventas:Ana Lopez Diaz,2:Almacen:Ana Lopez Diaz", Ordenados(Valores(c.catalogoAreas(), null, "idArea", "descripcion", "encargado")));
            // Every area appears, the inactive one included, with seleccionado 1 only where
            // employee 1 belongs, in the order Almacen, Ventas, Vieja.
            Assert.Equal("Almacen:0,Ventas:1,Vieja:0", Valores(c.empleadoAreas(), new { idEmpleado = 1 }, "descripcion", "seleccionado"));
        }

        [Fact]
        public void requisiciones()
        {
            // Requisitions 1 and 2 share consecutivo 5 in different sucursales; 3 and 4 are dated
            // 2025 and differ in estatus and areas.
            Ejecutar("insert into requisicion (idRequisicion,consecutivo,idSucursal,idAreaOrigen,idAreaDestino,estatus,fechaCreacion,chofer,idCamion) values " +
                "(1,5,100,1,2,2,'2026-03-02',3,4),(2,5,200,1,2,2,'2026-03-02',3,4),(3,6,100,2,1,4,'2025-01-01',3,4),(4,7,100,1,2,1,'2025-01-01',3,4)");
            var c = new ConsultaRequisicion();
            // Requisition 3 is returned despite its 2025 date, while 4 is not; 2 belongs to
            // sucursal 200. Origen and destino are area names.
            Assert.Equal("1:Ventas:Almacen,3:Almacen:Ventas", Ordenados(Valores(c.obtenerRequisiciones(), new { idSucursal = 100, fechaInicio = "2026-03-01", fechaFin = "2026-03-31" },
                "idRequisicion", "origen", "destino")));
            // Exactly one row changes: requisition 1 gets estatus 0 and chofer and idCamion -1,
            // while requisition 2, with the same consecutivo in sucursal 200, keeps its values.
            Assert.Equal(1, Ejecutar(c.regresarEstatus(), new { idRequisicion = 1, consecutivo = 5 }));
            Assert.Equal("1:0:-1:-1,2:2:3:4", Valores("select * from requisicion where consecutivo=5 order by 1", null, "idRequisicion", "estatus", "chofer", "idCamion"));
        }

        [Fact]
        public void faltantes()
        {
            Ejecutar("insert into faltante (idProducto,idSucursal,estatus,fechaCreacion) values (1,100,0,'2026-03-02'),(2,100,1,'2026-03-02'),(1,200,0,'2026-03-02')");
            var c = new ConsultaFaltantes();
            // "0" returns sucursal 100's estatus 0 faltante, labeled CREADO with the date as
            // dd/MM/yyyy; "3" returns both estatus, with 1 labeled ATENDIDO.
            Assert.Equal("Cemento:CREADO:02/03/2026", Valores(c.buscarFaltantes("0"), new { idSucursal = 100 }, "descripcion", "estatus", "fechaCreacion"));
            Assert.Equal("ATENDIDO,CREADO", Ordenados(Valores(c.buscarFaltantes("3"), new { idSucursal = 100 }, "estatus")));
        }

        [Fact]
        public void adquisiciones()
        {
            Ejecutar("insert into catalogoadquisicion values (1,'Prestamo'),(2,'Uniforme');" +
                "insert into adquisicionempleado (idEmpleado,codigoConcepto,monto,fechaCreacion) values (1,1,100,'2026-03-01'),(1,2,50,'2026-03-05'),(2,1,70,'2026-03-02');" +
                "insert into productoadquisicion (idAdquisicion,idProducto,cantidad) values (1,1,2),(2,2,1)");
            // Employee 2's row is left out, and employee 1's rows come newest first: Uniforme of
            // March 5 before Prestamo of March 1, each with its concept name from the catalog.
            Assert.Equal("Uniforme:50.00,Prestamo:100.00", Valores(new ConsultaAdquisiciones().selectAdquisicionesEmpleado(), new { idEmpleado = 1 }, "concepto", "monto"));
            Assert.Equal("Cemento:2.00", Valores(new ConsultaAdquisicion().productosAdquisicion(), new { idAdquisicion = 1 }, "descripcion", "cantidad"));
        }
    }
}
