/*
 * Runs the Acciones_PC program through its real entry point with user-style arguments, captures
 * what it prints and checks either those lines or the devices file that CoreAudioDevice rewrites
 * on each volume or mute change. Dispositivos writes a temporary devices file and points
 * AUDIO_DEVICES at it. GetDevices rereads that file on every call, so each test sees exactly the
 * devices it wrote. The shutdown tests also swap PATH and SHUTDOWN_LOG. All of this is
 * process-wide state, which is why parallel runs are turned off.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

// The tests share the console, AUDIO_DEVICES, SHUTDOWN_LOG and PATH, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Acciones_PC.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Runs the program's own entry point with the arguments a user would type; returns the
        /// printed lines.
        /// </summary>
        private static string[] Ejecutar(params string[] args)
        {
            // The original writer is put back in the finally block, so an exception from the
            // program cannot leave later tests writing into this test's buffer.
            TextWriter original = Console.Out;
            StringWriter salida = new StringWriter();
            Console.SetOut(salida);
            try
            {
                // The args array is wrapped as the single element of the object array because Main
                // takes one string[] parameter; an exception thrown by the program reaches the
                // test wrapped in a TargetInvocationException.
                Assembly.Load("Acciones_PC").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(original);
            }
            // Dropping empty entries keeps the trailing newline from adding an empty string, so a
            // command that prints nothing yields an empty array for Assert.Empty.
            return salida.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Writes a devices file for the audio stand-in and points AUDIO_DEVICES at it.
        /// </summary>
        private static string Dispositivos(params string[] lineas)
        {
            // Each call creates a new empty temp file, which is then filled; the file is not
            // deleted afterwards.
            string archivo = Path.GetTempFileName();
            File.WriteAllLines(archivo, lineas);
            // The variable is not reset after the test; the next call to Dispositivos simply
            // overwrites it.
            Environment.SetEnvironmentVariable("AUDIO_DEVICES", archivo);
            return archivo;
        }

        [Fact]
        public void LS_ListaLosDispositivosEnSuOrden()
        {
            Dispositivos("Speakers;50;False", "Auriculares;30;True");
            Assert.Equal(new[] { "Lista de dispositivos:", "Speakers", "Auriculares" }, Ejecutar("LS"));
        }

        [Fact]
        public void GV_GM_LeenVolumenYMuteo()
        {
            Dispositivos("Speakers;50;False", "Auriculares;30;True");
            Assert.Equal(new[] { "30" }, Ejecutar("GV", "Auriculares"));
            Assert.Equal(new[] { "Si" }, Ejecutar("GM", "Auriculares"));
            Assert.Equal(new[] { "No" }, Ejecutar("GM", "Speakers"));
        }

        [Fact]
        public void SV_BV_CambianElVolumenDelDispositivo()
        {
            string archivo = Dispositivos("Speakers;50;False", "Auriculares;30;True");
            // Speakers goes 50+20=70 and Auriculares 30-10=20, with the mute flags unchanged; "sv"
            // and " BV " show that the action is trimmed and matched without regard to case.
            Assert.Empty(Ejecutar("sv", "Speakers", "20"));
            Assert.Empty(Ejecutar(" BV ", "Auriculares", "10"));
            Assert.Equal(new[] { "Speakers;70;False", "Auriculares;20;True" }, File.ReadAllLines(archivo));
        }

        [Fact]
        public void SV_TopaEn100_BV_NoBajaDe0()
        {
            // 80+35=115 is capped at 100, and 30-50=-20 is raised to 0.
            string archivo = Dispositivos("Speakers;80;False", "Auriculares;30;True");
            Ejecutar("SV", "Speakers", "35");
            Ejecutar("BV", "Auriculares", "50");
            Assert.Equal(new[] { "Speakers;100;False", "Auriculares;0;True" }, File.ReadAllLines(archivo));
        }

        [Fact]
        public void M_NM_CambianElMuteo()
        {
            string archivo = Dispositivos("Speakers;50;False", "Auriculares;30;True");
            Assert.Empty(Ejecutar("M", "Speakers"));
            Assert.Empty(Ejecutar("NM", "Auriculares"));
            Assert.Equal(new[] { "Speakers;50;True", "Auriculares;30;False" }, File.ReadAllLines(archivo));
        }

        [Fact]
        public void DispositivoDesconocido_NoCambiaNada()
        {
            string archivo = Dispositivos("Speakers;50;True");
            // Device names are matched case-sensitively, so "speakers" finds no device and GV
            // prints -1, while GM on an unknown device prints No.
            Assert.Equal(new[] { "-1" }, Ejecutar("GV", "speakers"));
            Assert.Equal(new[] { "No" }, Ejecutar("GM", "Otro"));
            Assert.Empty(Ejecutar("SV", "Otro", "10"));
            Assert.Empty(Ejecutar("BV", "Otro", "10"));
            Assert.Empty(Ejecutar("M", "Otro"));
            Assert.Empty(Ejecutar("NM", "Otro"));
            Assert.Equal(new[] { "Speakers;50;True" }, File.ReadAllLines(archivo));
        }

        /// <summary>
        /// The " xy " case shows that the action is echoed back trimmed and upper-cased.
        /// </summary>
        [Theory]
        [InlineData(new string[0], "Debe especificar una acción")]
        [InlineData(new[] { " xy " }, "La acción especificada no existe: XY")]
        [InlineData(new[] { "S" }, "Solicitud de suspender el equipo: Función no implementada")]
        [InlineData(new[] { "BV", "Speakers" }, "Faltan parámetros")]
        [InlineData(new[] { "SV", "Speakers" }, "Faltan parámetros")]
        [InlineData(new[] { "GV" }, "Faltan parámetros")]
        [InlineData(new[] { "GM" }, "Faltan parámetros")]
        [InlineData(new[] { "M" }, "Faltan parámetros")]
        [InlineData(new[] { "NM" }, "Faltan parámetros")]
        public void Mensajes(string[] args, string mensaje)
        {
            Assert.Equal(new[] { mensaje }, Ejecutar(args));
        }

        [Fact]
        public void A_H_R_PasanSuParametroAShutdown()
        {
            // Walks up from the build output directory to the first ancestor that contains a stubs
            // folder.
            string stubs = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
                stubs = Path.GetDirectoryName(stubs);
            string path = Environment.GetEnvironmentVariable("PATH");
            string log = Path.GetTempFileName();
            // Putting the stubs folder first in PATH makes its shutdown.exe win over any other on
            // the path.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs") + Path.PathSeparator + path);
            Environment.SetEnvironmentVariable("SHUTDOWN_LOG", log);
            try
            {
                // The program does not wait for shutdown.exe, so each line is awaited here.
                string[] acciones = { "A", "h", " R " };
                for (int i = 0; i < acciones.Length; i++)
                {
                    Assert.Empty(Ejecutar(acciones[i]));
                    // Polls up to 100 times at 50 ms each (about 5 s) until the log holds i+1
                    // lines, so the lines cannot arrive out of order.
                    for (int espera = 0; espera < 100 && File.ReadAllLines(log).Length <= i; espera++)
                        Thread.Sleep(50);
                }
                // The lowercase h and the padded " R " still map to /h and /r.
                Assert.Equal(new[] { "shutdown.exe /s", "shutdown.exe /h", "shutdown.exe /r" }, File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("SHUTDOWN_LOG", null);
            }
        }

        [Fact]
        public void A_SinShutdown_ImprimeError()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // With PATH reduced to the temp directory, the test expects the launch failure to come
            // out as one printed line starting with "Error: " rather than as an exception.
            Environment.SetEnvironmentVariable("PATH", Path.GetTempPath());
            try
            {
                string[] salida = Ejecutar("A");
                Assert.Single(salida);
                Assert.StartsWith("Error: ", salida[0]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
