/*
 * Tests the main window built from a saved Usuario, user export and import through the File menu,
 * the language menu, the FormAdvanced tester form, and a start of the built program in a separate
 * mono process. Tests that need the adapter call PlugIn and read the commands it recorded through
 * Sent. Dispose clears BJ254_STANDIN after each test, which the tests show leaves Bj254
 * unconnected for the tests that follow.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using Xunit;
using static Tests.Ayuda;

namespace Tests
{
    public class FormPpalTests : IDisposable
    {
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
        }

        /// <summary>
        /// Salón is 3 x 1. Luz spans two columns, so the "tapada" cell it covers still counts among
        /// the three buttons. Persiana's action has DURATION_HOLD. The second scene is a default 4
        /// x 3 one.
        /// </summary>
        private static Usuario DosEscenas()
        {
            var luz = CeldaCon(new Accion("rf", 5, 0, new IR()));
            luz.Name = "Luz";
            luz.Anchura = 2;
            var persiana = CeldaCon(new Accion("rf", 130, Accion.DURATION_HOLD, new IR()));
            persiana.Name = "Persiana";
            return new Usuario(new List<Escena>
            {
                new Escena("Salón", 3, 1, new List<Celda> { luz, new Celda { Name = "tapada" }, persiana }),
                Escena.Default()
            });
        }

        private static List<Button> Botones(TabPage page)
        {
            return All(page).OfType<Button>().ToList();
        }

        [Fact]
        public void MainWindowShowsTheScenesAsButtons()
        {
            using (var form = MainWindow(DosEscenas()))
            {
                Assert.Equal(NORDEREN.Perseo2.PerseoGui.Properties.Resources.AppName, form.Text);
                var tabs = All(form).OfType<TabControl>().Single();
                Assert.Equal(new[] { "Salón", "" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                var salon = Botones(tabs.TabPages[0]);
                Assert.Equal(new[] { "Luz", "tapada", "Persiana" }, salon.Select(b => b.Text));
                // The buttons sit in a TableLayoutPanel sized like the scene, and Luz's Anchura of
                // 2 becomes a column span of 2.
                var grid = (TableLayoutPanel)salon[0].Parent;
                Assert.Equal((3, 1, 2), (grid.ColumnCount, grid.RowCount, grid.GetColumnSpan(salon[0])));
                // The merged cell covers the one beside it.
                Assert.False(salon[1].Visible);
                Assert.Equal(12, Botones(tabs.TabPages[1]).Count);
            }
            // On a first run, without a user file, the default user: one blank 4 x 3 scene.
            using (var form = MainWindow(null))
            {
                var page = All(form).OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single();
                Assert.Equal(12, Botones(page).Count);
                // The 12 buttons fill 4 columns by 3 rows.
                Assert.Equal((4, 3), (((TableLayoutPanel)Botones(page)[0].Parent).ColumnCount, ((TableLayoutPanel)Botones(page)[0].Parent).RowCount));
            }
        }

        [Fact]
        public void PressedButtonsRunTheirActions()
        {
            // Sent(standin) is read after each step. The successive checks show it returns only
            // what was sent since the last read.
            var standin = PlugIn();
            using (var form = MainWindow(DosEscenas()))
            {
                var botones = Botones(All(form).OfType<TabControl>().Single().TabPages[0]);
                var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                // Persiana holds, so the press sends its code 130 as hex 82, and the release sends
                // FF, the byte that RfStop sends.
                Invoke(botones[2], "OnMouseDown", click);
                Assert.Equal(new[] { "82" }, Sent(standin));
                Invoke(botones[2], "OnMouseUp", click);
                Assert.Equal(new[] { "FF" }, Sent(standin));
                // Luz has no hold and sends 5 once on a full press.
                Pulsar(botones[0]);
                Assert.Equal(new[] { "05" }, Sent(standin));

                // With the variable cleared, a release on Luz shows the not-connected message box
                // exactly once.
                Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
                var shown = new List<string>();
                Answer(() => Invoke(botones[0], "OnMouseUp", click), box => shown.Add(CloseMessageBox(box)));
                Assert.Contains(NORDEREN.Perseo2.PerseoGui.Properties.Resources.MsgBoxMandoNoConectado, Assert.Single(shown));
            }
        }

        [Fact]
        public void ExportedUserImportsBackIntoTheMainWindow()
        {
            // Exports from the File menu, replaces the user file, imports the export, and checks
            // that the window was rebuilt. A plain-text file is then refused with an error box.
            var file = Path.Combine(NewFolder(), "salon.config");
            using (var form = MainWindow(DosEscenas()))
            {
                var archivo = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Name == "menuArchivo");
                Answer(() => archivo.DropDownItems["menuExportar"].PerformClick(), dialog => ChooseFile(dialog, file));
                Assert.True(File.Exists(file));

                // The user file now holds one default scene, so the Salón captions seen after the
                // import can only come from the exported file.
                new Usuario(new List<Escena> { Escena.Default() }).Save(Perseo.FILE_USER);
                Answer(() => archivo.DropDownItems["menuImportar"].PerformClick(), dialog => ChooseFile(dialog, file));
                var tabs = All(form).OfType<TabControl>().Single();
                Assert.Equal(new[] { "Salón", "" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new[] { "Luz", "tapada", "Persiana" }, Botones(tabs.TabPages[0]).Select(b => b.Text));

                var roto = Path.Combine(NewFolder(), "roto.config");
                File.WriteAllText(roto, "no zip");
                var shown = new List<string>();
                Answer(() => archivo.DropDownItems["menuImportar"].PerformClick(), dialog =>
                {
                    // The same handler receives first the file dialog and then the error box, and
                    // tells the box apart by its type name.
                    if (dialog.GetType().Name.Contains("MessageBox"))
                        shown.Add(CloseMessageBox(dialog));
                    else
                        ChooseFile(dialog, roto);
                });
                Assert.Contains(NORDEREN.Perseo2.PerseoGui.Properties.Resources.MsgBoxErrorImportar, Assert.Single(shown));
            }
        }

        [Fact]
        public void LanguageMenuStoresTheChoice()
        {
            using (var form = MainWindow(DosEscenas()))
            {
                var idioma = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Name == "menuIdioma");
                var en = idioma.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Name == "en");
                // Clicking the "en" item checks it, stores Lang in the application settings and
                // sets Lang.Current.
                en.PerformClick();
                Assert.True(en.Checked);
                // The Settings class is reached by reflection from the GUI assembly. Reload reads
                // the stored values again, so the check sees what was saved.
                var settings = (ApplicationSettingsBase)typeof(Lang).Assembly.GetType("NORDEREN.Perseo2.PerseoGui.Properties.Settings").GetProperty("Default").GetValue(null);
                settings.Reload();
                Assert.Equal("en", settings["Lang"]);
                Assert.Equal("en", Lang.Current);
            }
        }

        [Fact]
        public void TesterModeReachesTheAdapter()
        {
            // The argument given to PlugIn is the version the form reports below.
            var standin = PlugIn("20");
            using (var form = new FormAdvanced())
            {
                form.Show();
                // Clicks a button on FormAdvanced and returns the text of the result label.
                string Click(string button)
                {
                    ((Button)form.Controls[button]).PerformClick();
                    return form.Controls["labelResultado"].Text;
                }
                Assert.Equal("Connected: True", Click("buttonConnected"));
                Assert.Equal("Version: 20", Click("buttonVersion"));
                ((NumericUpDown)form.Controls["numericUsuario"]).Value = 77;
                Assert.Equal("UserWrite: 77", Click("buttonUserWrite"));
                Assert.Equal("UserRead: 77", Click("buttonUserRead"));
                // Connected sends nothing, and Version, UserWrite and UserRead send one command
                // each, in that order. Writing 77 sends 4D, which is 77 in hex, twice.
                Assert.Equal(new[] { "00 0B", "00 07 4D 4D", "00 08" }, Sent(standin));
            }
        }

        [Fact]
        public void StartWithoutANamedCultureIsLoggedAsAnError()
        {
            // Runs the built PerseoGui.exe under mono with LANG=C and no LC_ALL, so no named
            // culture is set. XDG_CONFIG_HOME and HOME point at a new folder, so the error log is
            // written there. The process must exit within 60 seconds.
            var config = NewFolder();
            var info = new System.Diagnostics.ProcessStartInfo("mono", "PerseoGui.exe") { WorkingDirectory = OUT, UseShellExecute = false };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
            info.EnvironmentVariables["HOME"] = config;
            info.EnvironmentVariables["LANG"] = "C";
            info.EnvironmentVariables.Remove("LC_ALL");
            using (var p = System.Diagnostics.Process.Start(info))
                Assert.True(p.WaitForExit(60000));
            var log = File.ReadAllText(Path.Combine(config, "NORDEREN Adaptaciones", "NORDEREN Control", "error.log"));
            Assert.Contains("ArgumentOutOfRangeException", log);
            // The start must fail with ArgumentOutOfRangeException, and the log must name
            // BJControl.
            Assert.Contains("BJControl", log);
            // The version carries the day PerseoGui was built.
            Assert.Contains(" 1.2." + File.GetLastWriteTime(Path.Combine(OUT, "PerseoGui.exe")).ToString("yyyyMMdd") + " ", log);
        }
    }
}
