/*
 * Runs a private MariaDB server for the tests and gives each test its own database built from
 * db/schema.sql. ServidorMariaDB is created once for the MariaDB collection. It sets up a data
 * directory in a temp folder, starts mariadbd on a Unix socket and waits until a connection opens;
 * Dispose kills the server and removes the folder. Each PruebaBD instance calls Nueva and keeps
 * the open connection. It runs library SQL text with @ parameters and reads rows into
 * dictionaries, which Valores flattens to strings for assertions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MySqlConnector;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// MariaDB propio de las pruebas: carpeta temporal, socket Unix y sin puerto TCP.
    /// Cada prueba recibe una base nueva con db/schema.sql.
    /// </summary>
    public sealed class ServidorMariaDB : IDisposable
    {
        /// <summary>
        /// Holds the data directory, socket and pid file; Dispose deletes the folder with
        /// everything inside.
        /// </summary>
        private readonly string carpeta = Directory.CreateTempSubdirectory("common-mariadb").FullName;
        private readonly Process servidor;
        private readonly string esquema;
        /// <summary>
        /// Numbers the databases made by Nueva; Interlocked keeps the names distinct even when
        /// calls run at the same time.
        /// </summary>
        private int bases;

        public ServidorMariaDB()
        {
            // Walks up from the build output folder until it reaches one that contains
            // db/schema.sql.
            var raiz = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "db", "schema.sql"))) raiz = Path.GetDirectoryName(raiz);
            esquema = File.ReadAllText(Path.Combine(raiz, "db", "schema.sql"));
            var datos = $"--no-defaults --datadir={carpeta}/datos --user={Environment.UserName}";
            // The install must finish before mariadbd opens the same data directory.
            Iniciar("mariadb-install-db", $"{datos} --auth-root-authentication-method=normal --skip-test-db").WaitForExit();
            servidor = Iniciar(File.Exists("/usr/sbin/mariadbd") ? "/usr/sbin/mariadbd" : "mariadbd",
                $"{datos} --socket={carpeta}/mysqld.sock --pid-file={carpeta}/mysqld.pid --skip-networking");
            // Retries the connection every 100 ms. The filter lets the exception through after
            // about 300 failed tries, or once the server process has exited, so a failed start
            // ends the fixture instead of looping forever.
            for (int i = 0; ; i++)
            {
                try { using var c = Conexion(""); c.Open(); return; }
                catch (MySqlException) when (i < 300 && !servidor.HasExited) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Output is redirected and read asynchronously with no handlers attached, so the lines are
        /// dropped and the child never blocks on a full pipe.
        /// </summary>
        private static Process Iniciar(string programa, string argumentos)
        {
            var proceso = Process.Start(new ProcessStartInfo(programa, argumentos) { RedirectStandardOutput = true, RedirectStandardError = true });
            proceso.BeginOutputReadLine();
            proceso.BeginErrorReadLine();
            return proceso;
        }

        private MySqlConnection Conexion(string baseDatos) =>
            new MySqlConnection($"Server={carpeta}/mysqld.sock;Protocol=Unix;User ID=root;Database={baseDatos}");

        /// <summary>
        /// Each call creates the next database, for example prueba3 on the third call. It loads the
        /// whole schema text as one command and returns the open connection, which the caller must
        /// dispose.
        /// </summary>
        public MySqlConnection Nueva()
        {
            var nombre = "prueba" + Interlocked.Increment(ref bases);
            using (var c = Conexion(""))
            {
                c.Open();
                new MySqlCommand($"create database {nombre}", c).ExecuteNonQuery();
            }
            var cn = Conexion(nombre);
            cn.Open();
            new MySqlCommand(esquema, cn).ExecuteNonQuery();
            return cn;
        }

        public void Dispose()
        {
            servidor.Kill();
            servidor.WaitForExit();
            Directory.Delete(carpeta, true);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("MariaDB")] share one ServidorMariaDB and do not run in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("MariaDB")]
    public class ColeccionMariaDB : ICollectionFixture<ServidorMariaDB> { }

    /// <summary>
    /// Corre el texto de la libreria como el programa: un MySqlCommand con sus parametros @.
    /// </summary>
    [Collection("MariaDB")]
    public abstract class PruebaBD : IDisposable
    {
        protected readonly MySqlConnection cn;

        protected PruebaBD(ServidorMariaDB servidor) => cn = servidor.Nueva();

        private MySqlCommand Comando(object sql, object parametros)
        {
            var comando = new MySqlCommand(sql.ToString(), cn);
            var valores = parametros as IDictionary<string, object>
                ?? parametros?.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(parametros));
            foreach (var p in valores ?? new Dictionary<string, object>()) comando.Parameters.AddWithValue("@" + p.Key, p.Value);
            return comando;
        }

        protected int Ejecutar(object sql, object parametros = null) => Comando(sql, parametros).ExecuteNonQuery();

        protected List<Dictionary<string, object>> Filas(object sql, object parametros = null)
        {
            var filas = new List<Dictionary<string, object>>();
            using var lector = Comando(sql, parametros).ExecuteReader();
            while (lector.Read())
            {
                // Keys ignore case, so assertions need not match the column's exact casing.
                var fila = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < lector.FieldCount; i++) fila[lector.GetName(i)] = lector.GetValue(i);
                filas.Add(fila);
            }
            return filas;
        }

        /// <summary>Las columnas pedidas de cada fila, como "a:b,a:b".</summary>
        protected string Valores(object sql, object parametros, params string[] columnas) =>
            string.Join(",", Filas(sql, parametros).Select(f => string.Join(":", columnas.Select(c => f[c]))));

        /// <summary>
        /// Sorts the comma-separated items so a check does not depend on row order, for example
        /// "2:b,1:a" becomes "1:a,2:b".
        /// </summary>
        protected static string Ordenados(string valores) => string.Join(",", valores.Split(',').Order());

        public void Dispose() => cn.Dispose();
    }
}
