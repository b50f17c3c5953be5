/*
 * Checks which flow rows the remision and traspaso flow updates change, for every FlujoPedido they
 * handle. Each case seeds three rows at estatus 0 and runs the generated update with one shared
 * parameter set. It then reads the estatus back in id and viaje order.
 */
using System;
using Common.Cache;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Cada flujo que escribe cambia el estatus del pedido pedido, y del viaje pedido cuando filtra por numeroViaje.
    /// </summary>
    public class PruebaFlujos : PruebaBD
    {
        /// <summary>
        /// Sets the static login name before each test builds its queries.
        /// </summary>
        public PruebaFlujos(ServidorMariaDB s) : base(s) => UsuarioLoginCache.username = "ana";

        private static readonly DateTime ahora = DateTime.Now;
        /// <summary>
        /// Targets id 1, viaje 2, and supplies every value any flow may bind.
        /// </summary>
        private static readonly object parametros = new
        {
            idRemision = 1, idTraspaso = 1, numeroViaje = 2, impresora = "p1", chofer = 7, checador = 8, observacionSalida = "", idCamion = 3,
            costoViaje = 250, observacionEntrega = "", motivoCancelacion = "", idSucursalFrente = 200, usuarioNoEntregado = "beto", observacionNoEntregado = "",
            fechaImpreso = ahora, fechaProceso = ahora, fechaCargando = ahora, fechaRuta = ahora, fechaEntregado = ahora, fechaCancelado = ahora,
            fechaClienteLleva = ahora, fechaFrente = ahora, fechaNoEntregado = ahora
        };

        /// <summary>
        /// Seeds rows (1,1), (1,2) and (2,1) and lists their estatus in that order, for example
        /// "0,2,0" when only viaje 2 of id 1 moves to PROCESO.
        /// </summary>
        private string Estatus(object sql, string tabla, string id)
        {
            Ejecutar($"insert into {tabla} ({id},numeroViaje,estatus) values (1,1,0),(1,2,0),(2,1,0)");
            Ejecutar(sql, parametros);
            return Valores($"select estatus from {tabla} order by {id}, numeroViaje", null, "estatus");
        }

        /// <summary>
        /// PROCESO with viaje 0 updates every viaje of the remision; with viaje 2 it updates only
        /// that one.
        /// </summary>
        [Theory]
        [InlineData(FlujoPedido.IMPRESO, 0, true)]
        [InlineData(FlujoPedido.PROCESO, 0, true)]
        [InlineData(FlujoPedido.PROCESO, 2, false)]
        [InlineData(FlujoPedido.CARGANDO, 0, false)]
        [InlineData(FlujoPedido.EN_RUTA, 0, false)]
        [InlineData(FlujoPedido.ENTREGADO, 0, false)]
        [InlineData(FlujoPedido.CANCELADO, 0, true)]
        [InlineData(FlujoPedido.BLOQUEADO, 0, true)]
        [InlineData(FlujoPedido.CLIENTE, 0, false)]
        [InlineData(FlujoPedido.FRENTE, 0, true)]
        [InlineData(FlujoPedido.NO_ENTREGADO, 0, false)]
        public void flujoDeRemision(FlujoPedido flujo, int numeroViaje, bool todosLosViajes)
        {
            var e = (int)flujo;
            // The second row (id 1, viaje 2) always takes the flow's value and id 2 never changes.
            // The first row changes too only when the flow covers all viajes. For example,
            // CANCELADO (6) gives "6,6,0" and CARGANDO (3) gives "0,3,0".
            Assert.Equal($"{(todosLosViajes ? e : 0)},{e},0",
                Estatus(new ConsultaRemision().updateFlujoPedido(flujo, numeroViaje), "flujoremision", "idRemision"));
        }

        [Theory]
        [InlineData(FlujoPedido.IMPRESO, true)]
        [InlineData(FlujoPedido.PROCESO, false)]
        [InlineData(FlujoPedido.CARGANDO, false)]
        [InlineData(FlujoPedido.EN_RUTA, false)]
        [InlineData(FlujoPedido.ENTREGADO, false)]
        [InlineData(FlujoPedido.CANCELADO, true)]
        [InlineData(FlujoPedido.BLOQUEADO, true)]
        [InlineData(FlujoPedido.CLIENTE, true)]
        [InlineData(FlujoPedido.NO_ENTREGADO, false)]
        public void flujoDeTraspaso(FlujoPedido flujo, bool todosLosViajes)
        {
            var e = (int)flujo;
            // updateFlujoTraspaso takes no viaje, so whether a flow touches all viajes depends
            // only on the flow; FRENTE is not covered here.
            Assert.Equal($"{(todosLosViajes ? e : 0)},{e},0",
                Estatus(new ConsultaTraspaso().updateFlujoTraspaso(flujo), "flujotraspaso", "idTraspaso"));
        }
    }
}
