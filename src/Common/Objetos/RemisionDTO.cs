using Common.ValueObjects;

namespace Common.Objetos
{
    /// <summary>
    /// Datos para buscar y listar remisiones y cotizaciones
    /// </summary>
    public class RemisionDTO
    {
        public bool soloLectura { get; set; }
        public long idRemision { get; set; }
        public int consecutivo { get; set; }
        public int numeroCotizacion { get; set; }
        public AccionesRemision accion { get; set; }
    }
}
