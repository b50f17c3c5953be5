/*
 * Builds MySQL texts to check for duplicate phones and product suppliers, to list a product's
 * suppliers and to clear the principal-supplier flag. The check methods take the id of the record
 * being edited, where zero or less stands for a new record.
 */
using Common.Objetos;
using System;
using System.Linq;
using System.Text;

namespace Common.Querys
{
    public class ConsultaVarias
    {
        //metodo para validar si se repite el telefono
        public StringBuilder validarTelefonoExistente(long idTelefono)
        {
            StringBuilder str = new StringBuilder();

            str.Append("select idTelefono ");
            str.Append(string.Format("from {0} ", Tablas.TELEFONO));
            str.Append("where 1=1 ");
            str.Append("and telefono=@telefono ");
            // With a positive id the record itself is excluded, so saving a phone with its own
            // number finds no duplicate; any row returned means another record holds the number.
            // Only then must the caller also bind @idTelefono.
            if (idTelefono > 0)
            {
                str.Append("and idTelefono <>@idTelefono ");
            }

            return str;
        }

        //metodo para validar si se repite el proveedor del producto
        public StringBuilder validarProveedorExistente(long idProveedorProducto)
        {
            StringBuilder str = new StringBuilder();

            str.Append("select idProveedor ");
            str.Append(string.Format("from {0} ", Tablas.PROVEEDOR_PRODUCTO));
            str.Append("where 1=1 ");
            str.Append("and idProveedor=@idProveedor ");
            str.Append("and idProducto=@idProducto ");
            // Same rule: a supplier and product pair counts as repeated only when another row
            // already holds it.
            if (idProveedorProducto > 0)
            {
                str.Append("and idProveedorProducto <>@idProveedorProducto ");
            }

            return str;
        }

        /// <summary>
        /// Metodo usado para obtener los proveedores del producto
        /// </summary>
        /// <returns>Consulta String de mysql</returns>
        public StringBuilder proveedoresProducto()
        {
            StringBuilder str = new StringBuilder();
            str.Append("select A.idProveedorProducto,A.idProveedor, ");
            // Persons of type 'F' get their name plus both surnames; every other type shows the
            // name alone. Only suppliers with status 1 are listed.
            str.Append("case C.tipoPersona when 'F' then concat(C.nombre, ' ', C.apellidoPaterno, ' ', C.apellidoMaterno) else C.nombre end as proveedor, ");
            str.Append("B.telefono, B.contacto, B.condicion, B.correo, A.idProducto, C.idPersona,A.fechaCreacion,A.esPrincipal ");

            str.Append(string.Format("from {0} A ", Tablas.PROVEEDOR_PRODUCTO));
            str.Append(string.Format("inner join {0} B on A.idProveedor=B.idProveedor ", Tablas.PROVEEDOR));
            str.Append(string.Format("inner join {0} C on B.idPersona=C.idPersona ", Tablas.PERSONA));

            str.Append("where B.estatus=1 ");
            str.Append("and A.idProducto=@idProducto ");

            return str;
        }

        //metodo para actualizar el proveedor principal
        public StringBuilder actualizarProveedorPrincipal()
        {
            StringBuilder str = new StringBuilder();

            // Clears esPrincipal on every other row of the product and leaves the given row as it
            // is; this statement does not set the flag on that row.
            str.Append(string.Format("update {0} set ", Tablas.PROVEEDOR_PRODUCTO));
            str.Append("esPrincipal=0 ");
            str.Append("where esPrincipal=1 ");
            str.Append("and idProducto=@idProducto ");
            str.Append("and idProveedorProducto<>@idProveedorProducto ");

            return str;
        }
    }
}
