using Common.Querys;
using Xunit;

namespace Common.Tests
{
    public class PruebaLugares : PruebaBD
    {
        public PruebaLugares(ServidorMariaDB s) : base(s) { }

        [Fact]
        public void J21_municipiosColoniasYTarifas()
        {
            Ejecutar("insert into estado values (1,'Nuevo Leon'),(2,'Coahuila');" +
                "insert into municipio values (10,'Monterrey',1,1),(20,'Saltillo',2,1),(11,'Apodaca',1,1);" +
                "insert into ciudad values (1,'Monterrey',1,1),(2,'Saltillo',2,1),(3,'Vieja',1,0);" +
                "insert into colonia (idColonia,descripcion,idMunicipio,flete,fleteDomingo,kilometros) values (1,'Centro',10,50,80,5),(2,'Mitras',10,60,90,8),(3,'Obispado',20,70,95,9);" +
                "insert into parametrocolonia (kmInicial,kmFinal,envio) values (10.01,20,150),(0,10,100)");
            var municipio = new ConsultaMunicipio();
            Assert.Equal("Apodaca,Monterrey", Columna(municipio.listaMunicipios(1), "descripcion", new { idEstado = 1 }));
            Assert.Equal("Apodaca,Monterrey,Saltillo", Columna(municipio.listaMunicipios(0), "descripcion"));
            Assert.Equal("Monterrey", Columna(municipio.listaCiudades(1), "descripcion", new { idEstado = 1 }));
            Assert.Equal("Monterrey,Saltillo", Columna(municipio.listaCiudades(0), "descripcion"));

            var colonia = new ConsultaColonia();
            Assert.Equal("80.00,90.00", Columna(colonia.listaColonias(10), "fleteDomingo", new { idMunicipio = 10 }));
            Assert.Equal("Centro,Mitras,Obispado", Columna(colonia.listaColonias(0), "descripcion"));
            Assert.Equal(1, Ejecutar(colonia.actualizarColonia(), new { idColonia = 2, descripcion = "Mitras Sur", idPais = 1, idEstado = 1, idMunicipio = 11, codigoPostal = "64460", parametro = 2, flete = 65, fleteDomingo = 99, estatus = 1, fechaModificacion = System.DateTime.Now, usuarioModificacion = "ana", kilometros = 12, costoKm = 4 }));
            Assert.Equal("Mitras Sur:11:12.00", Columna("select concat(descripcion,':',idMunicipio,':',kilometros) c from colonia where idColonia=2", "c"));
            Assert.Equal("0.00,10.01", Columna(colonia.parametrosColonia(), "kmInicial"));
            Assert.Equal("150.00", Columna(colonia.obtenerParametroEnvio(), "envio", new { kilometros = 12.5 }));
        }
    }
}
