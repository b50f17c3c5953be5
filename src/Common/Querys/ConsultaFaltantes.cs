/*
 * Builds the query that lists a branch's shortage reports with product code and description, a
 * text label for the status and dates formatted as day/month/year. Only the status filter changes
 * with the argument.
 */
using System.Linq;
using System.Text;

namespace Common.Querys
{
    /// <summary>
    /// Clase ConsultaFaltantes que contiene los querys usados para los Faltantes
    /// </summary>
    public class ConsultaFaltantes
    {
        #region Consultas Faltantes
        
        /// <summary>
        /// Busca los Faltantes
        /// </summary>
        /// <returns></returns>
        public StringBuilder buscarFaltantes(string estatus)
        {
            StringBuilder sentencia = new StringBuilder();
            sentencia.Append("select B.codigoInterno,B.descripcion,A.reporta,(case A.estatus when 0 then 'CREADO' when 1 then 'ATENDIDO' when 2 then 'CANCELADO' end) as estatus, ");
            sentencia.Append("A.usuarioCreacion,DATE_FORMAT(A.fechaCreacion,'%d/%m/%Y') as fechaCreacion,A.usuarioAtencion,DATE_FORMAT(A.fechaAtencion,'%d/%m/%Y') as fechaAtencion ");
            sentencia.Append(string.Format("from {0} A ", Objetos.Tablas.FALTANTE));
            sentencia.Append(string.Format("inner join {0} B on (A.idProducto=B.idProducto) ", Objetos.Tablas.PRODUCTO));
            sentencia.Append("where idSucursal=@idSucursal ");

            // "3" means all statuses; the A.estatus=A.estatus condition keeps the clause shape but
            // filters nothing except rows whose estatus is NULL.
            if (estatus == "3")
            {
                sentencia.Append("and A.estatus=A.estatus ");
            }
            else
            {
                int valorEstatus;
                // If the text is null or not numeric, TryParse leaves 0, so the query silently
                // returns only status 0 ('CREADO').
                int.TryParse(estatus, out valorEstatus);
                sentencia.Append(string.Format("and A.estatus={0} ", valorEstatus));
            }
            
            return sentencia;
        }
        #endregion
    }
}
