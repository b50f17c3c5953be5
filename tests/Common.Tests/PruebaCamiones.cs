/*
 * Checks the truck and workshop SQL built by ConsultaCamion against a fresh database. It covers
 * trucks with their parts and services, and workshop orders with their fallas, parts and stage
 * records. It also covers advancing the order flow and the falla catalog. Each test seeds rows
 * with plain inserts, runs the generated text with its parameters and compares selected columns as
 * strings.
 */
using System;
using System.Collections.Generic;
using Common.Entities;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    public class PruebaCamiones : PruebaBD
    {
        /// <summary>
        /// Truck 1 has codigoInterno padded with spaces and estatus 1, truck 2 has estatus 0; every
        /// test starts from these two trucks and two refacciones.
        /// </summary>
        public PruebaCamiones(ServidorMariaDB s) : base(s) =>
            Ejecutar("insert into camion (idCamion,codigoInterno,descripcion,estatus) values (1,' C1 ','Torton',1),(2,'C2','Rabon',0);" +
                "insert into refaccion values (1,'R1','Filtro'),(2,'R2','Balata')");

        private readonly ConsultaCamion c = new ConsultaCamion();

        [Fact]
        public void camiones()
        {
            Ejecutar("insert into camionrefaccion (idCamion,idRefaccion,cantidad) values (1,1,2),(2,2,4);" +
                "insert into serviciocamion (idServicioCamion,idCamion,descripcion) values (1,1,'Afinacion'),(2,1,'Frenos'),(3,2,'Aceite');" +
                "insert into refaccionservicio (idServicioCamion,idRefaccion,cantidad) values (1,1,1),(2,2,4)");
            // Passes every column the update may bind; only truck 2 changes.
            Ejecutar(c.actualizarCamion(), new
            {
                idCamion = 2, nombre = "Rabon 2", codigoInterno = "C2", descripcion = "Rabon", placas = "", numeroSerie = "", capacidad = 8, tipo = 1, modelo = "",
                adaptacion = "", chofer = 5, combustible = 1, idSucursal = 100, estatus = 1, fechaModificacion = DateTime.Now, usuarioModificacion = "ana", costoViaje = 300
            });
            // Truck 1 shows an empty nombre and costoViaje because its nulls print as empty
            // strings; costoViaje comes back with two decimals.
            Assert.Equal("::1,Rabon 2:300.00:1", Valores("select * from camion", null, "nombre", "costoViaje", "estatus"));
            // ' C1 ' is found by "C1", so the lookup tolerates the spaces around the stored code.
            Assert.Equal("1", Valores(c.buscarCamionPorCodigo(), new { codigoInterno = "C1" }, "idCamion"));
            Assert.Equal("2", Valores(c.buscarCamionPorCodigo(), new { codigoInterno = "C2" }, "idCamion"));
            Assert.Equal("R1:Filtro:2.00", Valores(c.refaccionesCamion(), new { idCamion = 1 }, "codigo", "refaccion", "cantidad"));
            // With 0 the services are picked by idCamion. The next call, given 3, picks by
            // idServicioCamion, so Aceite of truck 2 comes back even though idCamion 1 is passed.
            Assert.Equal("Afinacion,Frenos", Valores(c.serviciosCamion(0), new { idCamion = 1 }, "descripcion"));
            Assert.Equal("Aceite", Valores(c.serviciosCamion(3), new { idServicioCamion = 3, idCamion = 1 }, "descripcion"));
            Assert.Equal("R2:Balata:4.00", Valores(c.refaccionesServicio(), new { idServicioCamion = 2 }, "codigo", "descripcion", "cantidad"));
        }

        [Fact]
        public void ordenDeTaller()
        {
            // One parameter set for order 1, reused by every query; `with` copies it with only the
            // named properties changed.
            var p = new
            {
                idOrdenTaller = 1L, idCamion = 1, consecutivo = 1, fechaOrden = DateTime.Now, tipoOrden = 1, observaciones = "ruido", tipoProgramacion = 1, tiempoEspera = 2,
                estatus = (int)EstatusOrdenTaller.REPORTADO, idSucursal = 100, usuarioCreacion = "ana", fechaCreacion = new DateTime(2026, 3, 2), usuarioModificacion = "ana",
                fechaModificacion = DateTime.Now, comentarioReportado = "no frena", usuarioReportado = "ana", fechaReportado = DateTime.Now, maquinaReportado = "pc1", origen = 1,
                tiempoEstimado = 3, trabajoRealizar = "frenos", mecanicoAsignado = "Luis", tipoReparacion = 1, horasTrabajo = 4, entregadoA = "Pedro"
            };
            // Order 3 is inserted directly with estatus 6 and a March date, so the listing filters
            // can tell it apart.
            Ejecutar("insert into fallageneraltaller (codigoFalla,descripcion) values ('F1','Frenos'),('F1A','Balatas');" +
                "insert into ordentaller (idOrdenTaller,idCamion,estatus,fechaCreacion) values (3,1,6,'2026-03-05')");
            Ejecutar(c.guardarOrdenTaller(), p);
            // Order 2 differs in truck, stage and its January creation date.
            Ejecutar(c.guardarOrdenTaller(), p with { idOrdenTaller = 2L, idCamion = 2, consecutivo = 2, estatus = (int)EstatusOrdenTaller.REVISION, fechaCreacion = new DateTime(2026, 1, 2) });
            Ejecutar(c.actualizarOrden(), p with { observaciones = "ruido al frenar" });
            Assert.Equal("1:Torton:ruido al frenar", Valores(c.ordenes(1, false), p, "idOrdenTaller", "descripcion", "observaciones"));
            // The March date range returns orders 1 and 3 and leaves out order 2, created in
            // January.
            Assert.Equal("1,3", Valores(c.ordenes(0, false), new { fechaInicio = "2026-03-01", fechaFin = "2026-03-31" }, "idOrdenTaller"));
            // Without dates, orders 1 and 2 come back, while order 3, stored with estatus 6, does
            // not.
            Assert.Equal("1,2", Valores(c.ordenes(0, true), null, "idOrdenTaller"));
            Assert.Equal("1:no frena:1", Valores(c.obtenerFlujoOrdenTaller(), p, "estatus", "comentarioReportado", "consecutivo"));

            // Fallas are replaced per origen. Saving F1 and F1A, then only F1A, with origen 1
            // leaves F1A alone. Saving F1 with origen 2 adds it beside F1A. An empty list with
            // origen 2 then removes only that F1.
            var fallas = new List<FallaGeneralTaller> { new FallaGeneralTaller { codigoFalla = "F1" }, new FallaGeneralTaller { codigoFalla = "F1A" } };
            Ejecutar(c.guardarFallasOrdenTaller(fallas), p);
            Ejecutar(c.guardarFallasOrdenTaller(fallas.GetRange(1, 1)), p);
            Ejecutar(c.guardarFallasOrdenTaller(fallas.GetRange(0, 1)), p with { origen = 2 });
            Assert.Equal("F1:Frenos:2,F1A:Balatas:1", Ordenados(Valores(c.obtenerFallas(), p, "codigoFalla", "descripcion", "origen")));
            Ejecutar(c.guardarFallasOrdenTaller(new List<FallaGeneralTaller>()), p with { origen = 2 });
            Assert.Equal("F1A:Balatas:1", Valores(c.obtenerFallas(), p, "codigoFalla", "descripcion", "origen"));
            // Each save of refacciones replaces the order's whole list, so only R2 with 3 remains,
            // and an empty list clears it.
            Ejecutar(c.guardarRefaccionesTaller(new List<RefaccionEnTaller> { new RefaccionEnTaller { idRefaccion = 1, cantidad = 2 } }), p);
            Ejecutar(c.guardarRefaccionesTaller(new List<RefaccionEnTaller> { new RefaccionEnTaller { idRefaccion = 2, cantidad = 3 } }), p);
            Assert.Equal("R2:Balata:3.00", Valores(c.obtenerRefacciones(), p, "codigo", "descripcion", "cantidad"));
            Ejecutar(c.guardarRefaccionesTaller(new List<RefaccionEnTaller>()), p);
            Assert.Empty(Filas(c.obtenerRefacciones(), p));

            // For each of the four stage tables: save rows for orders 1 and 2, then update only
            // order 1 (p keeps idOrdenTaller 1). Reading each back by id shows order 2 still
            // carries its creator.
            foreach (var (guardar, actualizar, obtener) in new[]
            {
                (c.guardarTallerRevision(), c.actualizarTallerRevision(), c.obtenerTallerRevision()),
                (c.guardarTallerEnTaller(), c.actualizarTallerEnTaller(), c.obtenerTallerEnTaller()),
                (c.guardarTallerFinalizado(), c.actualizarTallerFinalizado(), c.obtenerTallerFinalizado()),
                (c.guardarTallerEntregado(), c.actualizarTallerEntregado(), c.obtenerTallerEntregado())
            })
            {
                Ejecutar(guardar, p);
                Ejecutar(guardar, p with { idOrdenTaller = 2L });
                Ejecutar(actualizar, p with { observaciones = "listo", usuarioModificacion = "beto" });
                Assert.Equal("1:beto", Valores(obtener, p, "idOrdenTaller", "usuarioModificacion"));
                Assert.Equal("2:ana", Valores(obtener, p with { idOrdenTaller = 2L }, "idOrdenTaller", "usuarioModificacion"));
            }
        }

        /// <summary>
        /// etapa completes the parameter names, so Revision gives comentarioRevision,
        /// usuarioRevision, fechaRevision and maquinaRevision; usuario is the user expected in that
        /// column afterwards, empty for REPORTADO.
        /// </summary>
        [Theory]
        [InlineData(EstatusOrdenTaller.REPORTADO, "Reportado", "")]
        [InlineData(EstatusOrdenTaller.REVISION, "Revision")]
        [InlineData(EstatusOrdenTaller.EN_TALLER, "EnTaller")]
        [InlineData(EstatusOrdenTaller.FINALIZADO, "Finalizado")]
        [InlineData(EstatusOrdenTaller.ENTREGADO, "Entregado")]
        [InlineData(EstatusOrdenTaller.CANCELADO, "Cancelado")]
        public void avanzarFlujoDeTaller(EstatusOrdenTaller estatus, string etapa, string usuario = "ana")
        {
            // Order 2 and its flow row are controls that must keep estatus 1 and no user.
            Ejecutar("insert into ordentaller (idOrdenTaller,estatus) values (1,1),(2,1); insert into flujoordentaller (idOrdenTaller,estatus) values (1,1),(2,1)");
            Ejecutar(c.avanzarFlujo(new FlujoOrdenTaller { estatus = estatus }), new Dictionary<string, object>
            {
                ["idOrdenTaller"] = 1, ["estatus"] = (int)estatus, ["comentario" + etapa] = "ok", ["usuario" + etapa] = "ana", ["fecha" + etapa] = DateTime.Now, ["maquina" + etapa] = "pc1"
            });
            // Sorting by estatus descending lists order 1 before order 2 whenever order 1's
            // estatus is above 1.
            Assert.Equal($"{(int)estatus}:{(int)estatus}:{usuario},1:1:", Valores($"select A.estatus, B.estatus e, B.usuario{etapa} u from ordentaller A join flujoordentaller B using (idOrdenTaller) order by 1 desc", null, "estatus", "e", "u"));
        }

        [Fact]
        public void catalogoDeFallas()
        {
            // Inserted in this order, the fallas get ids 1 to 6, which the later calls rely on: 3
            // is F1A, 4 is F2A and 6 is F'4. F3A points to a parent F3 that is never saved.
            foreach (var (codigo, padre) in new[] { ("F1", ""), ("F2", ""), ("F1A", "F1"), ("F2A", "F2"), ("F3A", "F3"), ("F'4", "") })
                Ejecutar(c.guardarFallaTaller(), new { codigoFalla = codigo, descripcion = codigo, fallaPadre = padre, estatus = 1, usuarioCreacion = "ana", fechaCreacion = DateTime.Now, usuarioModificacion = "ana", fechaModificacion = DateTime.Now });
            // Given an id, guardarFallaTaller updates that falla's descripcion and modifier
            // instead of inserting a new row.
            Ejecutar(c.guardarFallaTaller(3), new { idFallaGeneralTaller = 3, descripcion = "Balatas", usuarioModificacion = "beto", fechaModificacion = DateTime.Now });
            Ejecutar(c.eliminarFallaTaller(), new { idFallaGeneralTaller = 4 });
            // An empty code lists the fallas that have no parent: F1, F2 and F'4.
            Assert.Equal("F1,F2,F'4", Valores(c.fallasTaller(""), null, "codigoFalla"));
            Assert.Equal("3:Balatas:beto", Valores(c.fallasTaller("F1A"), null, "idFallaGeneralTaller", "descripcion", "usuarioModificacion"));
            // No parameters are passed here, so the code travels inside the generated text; the
            // apostrophe in F'4 checks that it still matches.
            Assert.Equal("6", Valores(c.fallasTaller("F'4"), null, "idFallaGeneralTaller"));
            // Extra arguments list the children of those parents: F1A under F1 and F3A under F3,
            // and none under F2 once F2A was deleted.
            Assert.Equal("F1A,F3A", Valores(c.fallasTaller("", "F1", "F2", "F3"), null, "codigoFalla"));
            // null behaves like the empty code, both with and without parents.
            Assert.Equal("F1,F2,F'4|F1A", Valores(c.fallasTaller(null), null, "codigoFalla") + "|" + Valores(c.fallasTaller(null, "F1"), null, "codigoFalla"));
        }
    }
}
