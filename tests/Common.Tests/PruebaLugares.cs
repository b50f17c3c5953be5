/*
 * Checks the municipio, ciudad and colonia queries: listings by estado or municipio, a colonia
 * update, and the shipping charge chosen by kilometers.
 */
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    public class PruebaLugares : PruebaBD
    {
        public PruebaLugares(ServidorMariaDB s) : base(s) { }

        [Fact]
        public void municipiosColoniasYTarifas()
        {
            // Municipio 11 belongs to estado 1 and ciudad 3 is inactive; the kilometer ranges are
            // inserted out of order.
            Ejecutar("insert into estado values (1,'Nuevo Leon'),(2,'Coahuila');" +
                "insert into municipio values (10,'Monterrey',1,1),(20,'Saltillo',2,1),(11,'Apodaca',1,1);" +
                "insert into ciudad values (1,'Monterrey',1,1),(2,'Saltillo',2,1),(3,'Vieja',1,0);" +
                "insert into colonia (idColonia,descripcion,idMunicipio,flete,fleteDomingo,kilometros) values (1,'Centro',10,50,80,5),(2,'Mitras',10,60,90,8),(3,'Obispado',20,70,95,9);" +
                "insert into parametrocolonia (kmInicial,kmFinal,envio) values (10.01,20,150),(0,10,100)");
            var municipio = new ConsultaMunicipio();
            // A nonzero id filters by estado and 0 lists all; names come alphabetically, Apodaca
            // before Monterrey even though its id is higher.
            Assert.Equal("Apodaca,Monterrey", Valores(municipio.listaMunicipios(1), new { idEstado = 1 }, "descripcion"));
            Assert.Equal("Apodaca,Monterrey,Saltillo", Valores(municipio.listaMunicipios(0), null, "descripcion"));
            // The inactive ciudad Vieja never appears.
            Assert.Equal("Monterrey", Valores(municipio.listaCiudades(1), new { idEstado = 1 }, "descripcion"));
            Assert.Equal("Monterrey,Saltillo", Valores(municipio.listaCiudades(0), null, "descripcion"));

            var colonia = new ConsultaColonia();
            Assert.Equal("80.00,90.00", Valores(colonia.listaColonias(10), new { idMunicipio = 10 }, "fleteDomingo"));
            Assert.Equal("Centro,Mitras,Obispado", Valores(colonia.listaColonias(0), null, "descripcion"));
            // Moves colonia 2 to municipio 11 and changes exactly one row.
            Assert.Equal(1, Ejecutar(colonia.actualizarColonia(), new { idColonia = 2, descripcion = "Mitras Sur", idPais = 1, idEstado = 1, idMunicipio = 11, codigoPostal = "64460", parametro = 2, flete = 65, fleteDomingo = 99, estatus = 1, fechaModificacion = System.DateTime.Now, usuarioModificacion = "ana", kilometros = 12, costoKm = 4 }));
            Assert.Equal("Mitras Sur:11:12.00", Valores("select * from colonia where idColonia=2", null, "descripcion", "idMunicipio", "kilometros"));
            // The ranges come back ordered by kmInicial, though they were inserted in reverse.
            Assert.Equal("0.00,10.01", Valores(colonia.parametrosColonia(), null, "kmInicial"));
            // 12.5 km falls in the 10.01 to 20 range, so the charge is 150.
            Assert.Equal("150.00", Valores(colonia.obtenerParametroEnvio(), new { kilometros = 12.5 }, "envio"));
        }
    }
}
