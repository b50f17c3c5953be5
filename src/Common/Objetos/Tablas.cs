/*
 * Holds the database table names as string constants, one per table. Every value is its constant
 * name lowercased with the underscores dropped, so ORDEN_TALLER_EN_TALLER maps to
 * ordentallerentaller. Because these are const fields, the compiler copies each value into every
 * assembly that uses it, so a changed value only takes effect in those assemblies once they are
 * rebuilt.
 */
namespace Common.Objetos
{
    /// <summary>
    /// Nombres de las tablas de la base de datos
    /// </summary>
    public static class Tablas
    {
        /// <summary>
        /// Names run in ordinal alphabetical order, so a new table goes where its constant name
        /// sorts.
        /// </summary>
        public const string ADQUISICION_EMPLEADO = "adquisicionempleado";
        public const string AREA = "area";
        public const string CAMION = "camion";
        /// <summary>
        /// Multi-word values only join the parts: camion plus refaccion gives camionrefaccion, with
        /// no separator.
        /// </summary>
        public const string CAMION_REFACCION = "camionrefaccion";
        public const string CATALOGO_ADQUISICION = "catalogoadquisicion";
        public const string CFDI_UNIDAD = "cfdiunidad";
        public const string CIUDAD = "ciudad";
        public const string CLIENTE = "cliente";
        public const string COLONIA = "colonia";
        public const string COMENTARIO_REMISION = "comentarioremision";
        public const string EMPLEADO = "empleado";
        public const string EMPLEADO_AREA = "empleadoarea";
        public const string ENVIO = "envio";
        public const string ESTADO = "estado";
        public const string FALLA_GENERAL_TALLER = "fallageneraltaller";
        public const string FALTANTE = "faltante";
        /// <summary>
        /// These three flow tables differ only by suffix, and the compiler cannot catch one swapped
        /// for another.
        /// </summary>
        public const string FLUJO_ORDEN_TALLER = "flujoordentaller";
        public const string FLUJO_REMISION = "flujoremision";
        public const string FLUJO_TRASPASO = "flujotraspaso";
        public const string LINEA = "linea";
        public const string MOVIMIENTO_SUCURSAL = "movimientosucursal";
        public const string MUNICIPIO = "municipio";
        public const string ORDEN = "orden";
        /// <summary>
        /// This constant and the five after it share the ordentaller prefix, yet each names its own
        /// table.
        /// </summary>
        public const string ORDEN_TALLER = "ordentaller";
        /// <summary>
        /// ENTREGADO comes before EN_TALLER because in ordinal order the underscore sorts after
        /// every capital letter.
        /// </summary>
        public const string ORDEN_TALLER_ENTREGADO = "ordentallerentregado";
        public const string ORDEN_TALLER_EN_TALLER = "ordentallerentaller";
        public const string ORDEN_TALLER_FALLA = "ordentallerfalla";
        public const string ORDEN_TALLER_FINALIZADO = "ordentallerfinalizado";
        public const string ORDEN_TALLER_REVISION = "ordentallerrevision";
        public const string PARAMETRO_COLONIA = "parametrocolonia";
        public const string PERSONA = "persona";
        public const string PRODUCTO = "producto";
        public const string PRODUCTO_ADQUISICION = "productoadquisicion";
        public const string PRODUCTO_ENVIO = "productoenvio";
        public const string PRODUCTO_ORDEN = "productoorden";
        public const string PRODUCTO_REMISION = "productoremision";
        /// <summary>
        /// PRODUCTO_REMISION and PRODUCTO_REMISION_LECTURA name two separate tables, as do REMISION
        /// and REMISION_LECTURA.
        /// </summary>
        public const string PRODUCTO_REMISION_LECTURA = "productoremisionlectura";
        public const string PRODUCTO_SUCURSAL = "productosucursal";
        public const string PRODUCTO_TRASPASO = "productotraspaso";
        public const string PROMOCION = "promocion";
        public const string PROVEEDOR = "proveedor";
        public const string PROVEEDOR_PRODUCTO = "proveedorproducto";
        public const string REFACCION = "refaccion";
        public const string REFACCION_EN_TALLER = "refaccionentaller";
        public const string REFACCION_SERVICIO = "refaccionservicio";
        public const string REMISION = "remision";
        public const string REMISION_LECTURA = "remisionlectura";
        public const string REMISION_SUCURSAL = "remisionsucursal";
        public const string REQUISICION = "requisicion";
        public const string SERVICIO_CAMION = "serviciocamion";
        public const string SUCURSAL = "sucursal";
        public const string TELEFONO = "telefono";
        public const string TRASPASO = "traspaso";
        public const string TRASPASO_UNIFORME = "traspasouniforme";
        public const string UNIDAD_MEDIDA = "unidadmedida";
        public const string UNIFORME = "uniforme";
        public const string UNIFORME_TRASPASO = "uniformetraspaso";
        public const string USUARIO = "usuario";
        /// <summary>
        /// The two VALIDACION constants close the list, so they sit after USUARIO in name order.
        /// </summary>
        public const string VALIDACION_ENVIO_SUCURSAL = "validacionenviosucursal";
        public const string VALIDACION_REMISION_SUCURSAL = "validacionremisionsucursal";
    }
}
