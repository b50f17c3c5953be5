/*
 * Four count report formats in two families, each NORMAL or A_B, valued 0 to 3.
 */
namespace Common.ValueObjects
{
    public enum TipoReporte
    {
        FORMATO_CONTEO_NORMAL,
        FORMATO_CONTEO_NORMAL_A_B,
        FORMATO_CONTEO_REFERENCIADOS_NORMAL,
        FORMATO_CONTEO_REFERENCIADOS_A_B,
    }
}
