/*
 * Two phone kinds, FIJO implicitly 0 and CELULAR implicitly 1.
 */
namespace Common.ValueObjects
{
    public enum TipoTelefono
    {
        FIJO, 
        CELULAR
    }
}
