/*
 * Seven statuses numbered 0 to 6 in order; FlujoOrdenTaller.estatus defaults to INICIAL.
 */
namespace Common.ValueObjects
{
    public enum EstatusOrdenTaller
    {
        INICIAL,
        REPORTADO,
        REVISION,
        EN_TALLER,
        FINALIZADO,
        ENTREGADO,
        CANCELADO
    }
}
