namespace Common.ValueObjects
{
    public enum ModoMovimiento
    {
        /// <summary>
        /// Movimientos de esta sucursal que se deben migrar
        /// </summary>
        MIGRAR,

        /// <summary>
        /// Movimientos de otras sucursales que se deben aplicar en esta
        /// </summary>
        APLICAR
    }
}
