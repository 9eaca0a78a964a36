using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using NORDEREN.Perseo2.libbj254;
using NORDEREN.Perseo2.libperseo;
using perseoIR.src;
using Xunit;
using static Tests.Ayuda;

namespace Tests
{
    public class Bj254Tests : IDisposable
    {
        private readonly Bj254 bj254 = Bj254.Instance;
        private readonly string standin = PlugIn();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
        }

        /// <summary>
        /// Joins what was sent since the last read with "|", so a run of calls can be checked as
        /// one string.
        /// </summary>
        private string Sent()
        {
            return string.Join("|", Ayuda.Sent(standin));
        }

        [Fact]
        public void EachCallSendsItsCommand()
        {
            Assert.True(bj254.Connected);
            // Firmware 21 has both; the answers are kept for the process.
            Assert.True(bj254.Has56kHz && bj254.HasKnx);
            // Discards what the connect and feature queries sent, so the next check sees only Rf
            // and RfStop: 5 as 05, then FF.
            Sent();
            bj254.Rf(5);
            bj254.RfStop();
            Assert.Equal("05|FF", Sent());
            // Each of the two plays sends three commands, and both end with 05.
            bj254.IrPlay(new List<int> { 2, 0, 1 });
            bj254.IrPlay56kHz(new List<int> { 1, 2 });
            Assert.Equal("00 02|00 00 00|05|00 38|00 01 01|05", Sent());
            bj254.Ir455kHzOnce(300);
            bj254.Ir455kHzHold(7);
            bj254.Ir455kHzRelease();
            Assert.Equal("00 2D 2C|00 2E 07|FF", Sent());
            bj254.UserWrite(42);
            Assert.Equal(42, bj254.UserRead());
            Assert.Equal(21, bj254.Version());
            Assert.Equal("00 07 2A 2A|00 08|00 0B", Sent());
            File.WriteAllText(Path.Combine(standin, "version"), "18");
            Assert.Equal(18, bj254.Version());
            // The two reboots together send a version query, one command, and then 09 repeated 256
            // times.
            bj254.BootloaderReboot();
            bj254.NormalReboot();
            var sent = Ayuda.Sent(standin);
            Assert.Equal(new[] { "00 0B", "00 21 21" }, sent.Take(2));
            Assert.Equal(Enumerable.Repeat("09", 256), sent.Skip(2));

            // With the variable cleared, Connected turns false and Rf throws with the USB message.
            Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
            Assert.False(bj254.Connected);
            Assert.Contains("Unable to connect to USB device", Assert.Throws<Exception>(() => bj254.Rf(5)).Message);
        }

        /// <summary>
        /// Subscribes to IrRecCompleted, runs start, checks that a recording is under way, runs the
        /// optional then step, and waits up to 10 seconds for the event's list. The handler is
        /// removed in finally because Bj254 is shared, and a handler left on it would fire in later
        /// recordings.
        /// </summary>
        private List<int> Record(Action start, Action then = null)
        {
            List<int> matriz = null;
            var done = new ManualResetEvent(false);
            Bj254.IrRecCompletedEventHandler handler = m => { matriz = m; done.Set(); };
            bj254.IrRecCompleted += handler;
            try
            {
                start();
                Assert.True(bj254.IsRecording);
                then?.Invoke();
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                bj254.IrRecCompleted -= handler;
            }
            return matriz;
        }

        [Fact]
        public void RecordingGivesTheRunLengthsOfTheSamples()
        {
            // The samples are five 1s, four 0s and three 1s. As traced: 5 - 3 = 2, 4 + 3 = 7, 3 -
            // 3 = 0, then 1254 for the silence.
            File.WriteAllBytes(Path.Combine(standin, "ir.bin"), new byte[] { 1, 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 1 });
            // Runs 5, 4, 3 and the silence after them: first-level runs lose 3, the others gain 3,
            // and a long last silence is cut to 1254.
            Assert.Equal(new List<int> { 2, 7, 0, 1254 }, Record(bj254.IrRecAsync));
            // Each recording sends a start command and then 05, and the 56 kHz start command
            // differs.
            Assert.Equal("00 01|05", Sent());
            Assert.Equal(new List<int> { 2, 7, 0, 1254 }, Record(bj254.IrRec56kHzAsync));
            Assert.Equal("00 39|05", Sent());

            // Cancelled while the samples still stream in (a whole recording takes a quarter of a second).
            Assert.Empty(Record(bj254.IrRecAsync, () => { Thread.Sleep(50); bj254.IrRecCancelAsync(); }));
            // A cancelled recording still raises the event with an empty list and sends the same
            // two commands as a full one. IsRecording is false afterwards.
            Assert.Equal("00 01|05", Sent());
            Assert.False(bj254.IsRecording);
        }
    }

    public class PerseoTests
    {
        /// <summary>
        /// A round trip through Save and Load of every Celda property set here, including the alpha
        /// of the background colour, the font, and both action kinds with their IR lists and KNX
        /// value.
        /// </summary>
        [Fact]
        public void UserSavedAndLoadedKeepsScenesCellsAndActions()
        {
            var celda = CeldaCon(IrAccion(Accion.CODE_IR_PAR_IMPAR, 250, new List<int> { 9, 4 }, new List<int> { 3 }, true),
                new Accion("knx", Accion.CODE_KNX, Accion.DURATION_HOLD, new IR()) { Knx = 12 });
            celda.ColorFondo = Color.FromArgb(128, 10, 20, 30);
            celda.ColorIcono = Color.Red;
            celda.Formato = new Font(FontFamily.GenericSerif, 20f, FontStyle.Bold);
            celda.Anchura = 2;
            celda.Flat = true;
            celda.Visible = false;
            var user = new Usuario(new List<Escena> { new Escena("Salón", 2, 1, new List<Celda> { celda, new Celda() }) }) { Impar = true };
            var file = Path.Combine(NewFolder(), "u.xml");
            user.Save(file);

            var loaded = Usuario.Load(file);
            Assert.True(loaded.Impar);
            var escena = Assert.Single(loaded.Escenas);
            Assert.Equal(("Salón", 2, 1, 2), (escena.Name, escena.Columnas, escena.Filas, escena.Celdas.Count));
            var c = escena.Celdas[0];
            // The colours are read back through .Color and compared as ARGB ints, so the alpha of
            // 128 counts in the comparison.
            Assert.Equal(Color.FromArgb(128, 10, 20, 30).ToArgb(), c.ColorFondo.Color.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), c.ColorIcono.Color.ToArgb());
            Assert.Equal(20f, c.Formato.FontValue.Size);
            Assert.True(c.Formato.FontValue.Bold);
            Assert.Equal((2, true, false), (c.Anchura, c.Flat, c.Visible));
            Assert.Equal(new List<int> { 9, 4 }, c.Acciones[0].Ir.Par);
            Assert.Equal(new List<int> { 3 }, c.Acciones[0].Ir.Impar);
            Assert.True(c.Acciones[0].Ir.Is56kHz);
            Assert.Equal((Accion.CODE_IR_PAR_IMPAR, 250), (c.Acciones[0].Code, c.Acciones[0].Duration));
            Assert.Equal((Accion.CODE_KNX, Accion.DURATION_HOLD, 12), (c.Acciones[1].Code, c.Acciones[1].Duration, c.Acciones[1].Knx));
            Assert.Empty(escena.Celdas[1].Acciones);
        }

        [Fact]
        public void ExportedUserImportsAndExtracts()
        {
            // The user is saved to FILE_USER before Export. TempExtract unpacks the export into a
            // folder holding perseo.usuario, and Import writes FILE_USER again after it was
            // deleted.
            var user = new Usuario(new List<Escena> { new Escena("exportada", 1, 1, new List<Celda> { new Celda { Name = "b" } }) });
            user.Save(Perseo.FILE_USER);
            var zip = Path.Combine(NewFolder(), "user.config");
            user.Export(zip);

            var temp = Usuario.TempExtract(zip);
            Assert.Equal("exportada", Usuario.Load(Path.Combine(temp, "perseo.usuario")).Escenas[0].Name);

            File.Delete(Perseo.FILE_USER);
            new Usuario().Import(zip);
            Assert.Equal("b", Usuario.Load(Perseo.FILE_USER).Escenas[0].Celdas[0].Name);
        }

        [Fact]
        public void DefaultsAndClones()
        {
            // Usuario.Default holds one 4 x 3 scene whose cells have null Acciones, not empty
            // lists.
            var escena = Assert.Single(Usuario.Default().Escenas);
            Assert.Equal((4, 3, 12), (escena.Columnas, escena.Filas, escena.Celdas.Count));
            Assert.All(escena.Celdas, c => Assert.Null(c.Acciones));

            // Renaming the copied cell and adding to its action list leave the source cell's name
            // null and its list at one action, so Clone copies the cells and their lists.
            escena.Celdas[0].Acciones = new List<Accion> { new Accion() };
            var copia = escena.Clone();
            copia.Celdas[0].Name = "copia";
            copia.Celdas[0].Acciones.Add(new Accion());
            Assert.Null(escena.Celdas[0].Name);
            Assert.Single(escena.Celdas[0].Acciones);

            var user = new Usuario();
            // Three calls on a new Usuario give false, true, false.
            Assert.Equal(new[] { false, true, false }, new[] { user.IsImpar(), user.IsImpar(), user.IsImpar() });
        }

        [Fact]
        public void CellPlaysOnPressOnlyWhenItHasOneAction()
        {
            var standin = PlugIn();
            try
            {
                // A single held action plays on the press, sending C8 (200 in hex), and stops with
                // FF on release.
                var held = CeldaCon(new Accion("rf", 200, Accion.DURATION_HOLD, new IR()));
                held.Play();
                Assert.Equal(new[] { "C8" }, Sent(standin));
                held.Stop();
                Assert.Equal(new[] { "FF" }, Sent(standin));

                // With two actions nothing goes out on the press. On release the whole list runs:
                // C8 and FF for the held rf, then 03.
                var several = CeldaCon(new Accion("rf", 200, Accion.DURATION_HOLD, new IR()), new Accion("rf", 3, 0, new IR()));
                several.Play();
                Assert.Empty(Sent(standin));
                several.Stop();
                Assert.Equal(new[] { "C8", "FF", "03" }, Sent(standin));
            }
            finally
            {
                Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
            }
        }

        [Fact]
        public void ImagePathsInTheUserFolderAreBareNames()
        {
            // GetFullPathImage gives null with no image, joins a bare name to PATH_USER, and keeps
            // an absolute path as it is.
            Assert.Null(new Celda().GetFullPathImage());
            Assert.Equal(Path.Combine(Perseo.PATH_USER, "a.png"), new Celda { PathImagen = "a.png" }.GetFullPathImage());
            Assert.Equal("/tmp/b.png", new Celda { PathImagen = "/tmp/b.png" }.GetFullPathImage());

            // Saving a user whose cell points at a picture outside the user folder turns
            // PathImagen into a bare name. The full path then names an existing file, so the
            // picture now sits in the user folder.
            var picture = Path.Combine(NewFolder(), "p.png");
            File.WriteAllText(picture, "png");
            var celda = new Celda { PathImagen = picture };
            new Usuario(new List<Escena> { new Escena("", 1, 1, new List<Celda> { celda }) }).Save(Perseo.FILE_USER);
            Assert.DoesNotContain(Path.DirectorySeparatorChar.ToString(), celda.PathImagen);
            Assert.True(File.Exists(celda.GetFullPathImage()));
        }
    }

    public class CatalogueTests
    {
        [Fact]
        public void CatalogueLoadsAndFilters()
        {
            // Without the dev/ data, and on a first run, the embedded catalogue is written to the
            // user's IR folder.
            ControllerElementos.DATA = null;
            // With DATA null and the IR folder deleted, Load must write FILE_DBIR byte for byte
            // equal to dev/perseo.ir in the output folder.
            if (Directory.Exists(ControllerElementos.PATH_DBIR))
                Directory.Delete(ControllerElementos.PATH_DBIR, true);
            var controller = new ControllerElementos();
            controller.Load();
            Assert.Equal(File.ReadAllBytes(Path.Combine(OUT, "dev", "perseo.ir")), File.ReadAllBytes(ControllerElementos.FILE_DBIR));
            // So is a lost perseo.ir; an unreadable one is reported, and a save leaves it as it is.
            File.Delete(ControllerElementos.FILE_DBIR);
            new ControllerElementos().Load();
            Assert.Equal(File.ReadAllBytes(Path.Combine(OUT, "dev", "perseo.ir")), File.ReadAllBytes(ControllerElementos.FILE_DBIR));
            // With "roto" in FILE_DBIR, Save on a controller that never loaded throws
            // InvalidOperationException or a subclass, and the file keeps its text.
            File.WriteAllText(ControllerElementos.FILE_DBIR, "roto");
            Assert.ThrowsAny<InvalidOperationException>(() => new ControllerElementos().Save());
            Assert.Equal("roto", File.ReadAllText(ControllerElementos.FILE_DBIR));
            File.Delete(ControllerElementos.FILE_DBIR);
            // ReadIrData refills DATA with the dev catalogue bytes, and the first controller then
            // loads again.
            ControllerElementos.ReadIrData();
            Assert.Equal(File.ReadAllBytes(Path.Combine(OUT, "dev", "perseo.ir")), ControllerElementos.DATA);
            controller.Load();

            // Entries whose maker or model is "*" are templates, as getEmptyByType shows, and are
            // kept out of the shown list.
            var shown = controller.getElementosToShow();
            Assert.DoesNotContain(shown, e => e.fabricante == "*" || e.modelo == "*");
            // Type "Television" with maker "*" gives every television. The checks below need at
            // least two makers among them, and maker "*" passes the list through whole.
            var teles = controller.filtrar(TipoElemento.Television.ToString(), "*");
            Assert.True(controller.getFabricantes(teles).Count >= 2);
            var fabricante = teles[0].fabricante;
            Assert.All(controller.filtrarFabricante(fabricante, teles), e => Assert.Equal(fabricante, e.fabricante));
            Assert.Equal(teles, controller.filtrarFabricante("*", teles));
            var modelo = teles[0].modelo;
            // Type, maker and model together pick out teles[0] alone.
            Assert.Equal(new[] { teles[0] }, controller.filtrar("Television", fabricante, modelo));
            Assert.Equal(new[] { teles[0] }, controller.filtrarModelo(modelo, controller.filtrarFabricante(fabricante, teles)));
            Assert.Contains(modelo, controller.getModelos(teles));
            Assert.Equal(teles[0].botones, controller.getBotonesByTipoFrabricanteModelo(TipoElemento.Television, fabricante, modelo));

            Assert.NotEmpty(controller.getBotonesByTipo(TipoElemento.Television));
            // getEmptyByType returns the "*" template with an empty model, and each call returns a
            // new object.
            var plantilla = controller.getEmptyByType("Television");
            Assert.Equal(("*", ""), (plantilla.fabricante, plantilla.modelo));
            // The stored template stays one: it is found again.
            Assert.NotSame(plantilla, controller.getEmptyByType("Television"));
        }

        /// <summary>
        /// Adds a socket entry with one IR button and an image outside the catalogue, replaces it
        /// and puts it back, and deletes another entry. It then saves, reimports and exports the
        /// catalogue.
        /// </summary>
        [Fact]
        public void EditedCatalogueIsSavedExportedAndImported()
        {
            ControllerElementos.DATA = null;
            var controller = new ControllerElementos();
            controller.Load();
            var nuevo = new ElementoIR { tipo = TipoElemento.Socket, fabricante = "Prueba", modelo = "P1" };
            nuevo.botones.Add(CeldaCon(IrAccion(Accion.CODE_IR, 0, new List<int> { 4, 4, 3 })));
            nuevo.botones[0].Name = "ON";
            nuevo.botones[0].PathImagen = Path.Combine(NewFolder(), "on.png");
            File.WriteAllText(nuevo.botones[0].PathImagen, "png");
            // cambiado shares nuevo's type, maker and model. After updateElem the filter returns
            // that very object, and the next call puts nuevo back.
            controller.addElem(nuevo);
            var cambiado = new ElementoIR { tipo = TipoElemento.Socket, fabricante = "Prueba", modelo = "P1" };
            controller.updateElem(cambiado);
            Assert.Same(cambiado, Assert.Single(controller.filtrar("Socket", "Prueba")));
            controller.updateElem(nuevo);
            // Any shown entry from another maker is deleted, and the deletion is checked after the
            // reimport through ToString.
            var borrar = controller.getElementosToShow().First(e => e.fabricante != "Prueba");
            controller.deleteElem(borrar);

            controller.Save();
            // Import reads the saved FILE_DBIR into a new controller.
            var saved = ControllerElementos.Import(ControllerElementos.FILE_DBIR);
            Assert.Single(saved.filtrar("Socket", "Prueba"));
            Assert.DoesNotContain(borrar.ToString(), saved.getElementosToShow().Select(e => e.ToString()));
            // A catalogue saved before it is read keeps the images that the stored one uses.
            new ControllerElementos().Save();
            Assert.True(File.Exists(saved.filtrar("Socket", "Prueba").Single().botones[0].GetFullPathImage()));

            var file = Path.Combine(NewFolder(), "export.ir");
            // The export holds an ElementoIRControlPlus element for Prueba whose accionesAndroid
            // Par list is the single value 15 for Par {4, 4, 3}, and the file imports back with
            // the entry.
            controller.Export(file);
            var text = File.ReadAllText(file);
            // 4 on, 4 off fill one byte, first bit lowest: 00001111; the 3 left over make no byte.
            Assert.Contains("<accionesAndroid>", text);
            var plus = XDocument.Parse(text).Descendants("ElementoIRControlPlus")
                .Single(e => (string)e.Element("fabricante") == "Prueba");
            Assert.Equal(new[] { "15" }, plus.Descendants("accionesAndroid").Descendants("Par").Elements("int").Select(i => i.Value));
            Assert.Single(ControllerElementos.Import(file).filtrar("Socket", "Prueba"));
        }
    }
}
