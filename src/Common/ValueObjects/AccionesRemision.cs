/*
 * Stored in RemisionDTO.accion; BUSCAR_COTIZACION is 0, so an unset accion holds it.
 */
namespace Common.ValueObjects
{
    public enum AccionesRemision
    {
        BUSCAR_COTIZACION,
        BUSCAR_REMISION
    }
}
