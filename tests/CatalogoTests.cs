/*
 * Drives the catalogue paths of the GUI: a device type in FormSelectTipoElem, a device in
 * FormElementosDBIR and, when editing one cell, a button in the button picker. The modal dialogs
 * are worked through Answer, and expected cell names and IR codes come from dev/perseo.ir,
 * imported directly through ControllerElementos. Editor and MainWindow write Perseo.FILE_USER and
 * reload Perseo.Instance, which is why these tests cannot run side by side. The last test follows
 * a catalogue scene from the editor to the main window and checks the bytes that a button press
 * writes to sent.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using QuariTo;
using perseoIR.src;
using Xunit;
using static Tests.Ayuda;
using R = NORDEREN.Perseo2.PerseoGui.Properties.Resources;

namespace Tests
{
    public class CatalogoTests
    {
        private static List<string> Listed(Form dbir)
        {
            // Item texts in their current list order, which reflects the active maker filter.
            return Find<ListView>(dbir, "listViewElementos").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        }

        /// <summary>Picks an entry of FormElementosDBIR (or a button of FormSelectElemBoton) and accepts.</summary>
        private static void Pick(Form dialog, string text)
        {
            // The two dialogs name their list and accept button differently ("btnOk" vs "btnOK");
            // Single fails if the text is missing or repeated.
            var list = dialog is FormElementosDBIR ? Find<ListView>(dialog, "listViewElementos") : Find<ListView>(dialog, "listViewBotones");
            list.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;
            Press(dialog, dialog is FormElementosDBIR ? "btnOk" : "btnOK");
        }

        /// <summary>
        /// The type form is shown non-modally, so pressing a type button opens the device list
        /// through Answer; filter runs on that list before the pick. The method shares its name
        /// with the type Escena, which is why the type is written fully qualified elsewhere in this
        /// class.
        /// </summary>
        private static Escena Escena(string tipo, string text, Action<Form> filter = null)
        {
            using (var form = new FormSelectTipoElem { mode = STATE.SELECT_ESCENA })
            {
                form.Show();
                Answer(() => Press(form, tipo), dbir => { filter?.Invoke(dbir); Pick(dbir, text); });
                Assert.Equal(DialogResult.OK, form.DialogResult);
                return form.selectedEscena;
            }
        }

        private static List<int> Codigo(Celda celda)
        {
            // Single fails unless the cell has exactly one action.
            return celda.Acciones.Single().Ir.Par;
        }

        [Fact]
        public void EachOfferedTypeMakesASceneOfTheChosenDevice()
        {
            var catalogo = perseoIR.src.ControllerElementos.Import(Path.Combine(OUT, "dev", "perseo.ir"));
            // Expected codes come straight from the catalogue, by maker and button name.
            List<int> Boton(string fabricante, string boton) => Codigo(catalogo.filtrar("Television", fabricante).Single().getBoton(boton));

            // The rows and columns that no button of the device fills are dropped.
            var tv = Escena("btnTelevisor", "Lumina LX-40");
            // Six named buttons fit in 6 columns and 1 row.
            Assert.Equal(("Lumina LX-40", 6, 1), (tv.Name, tv.Columnas, tv.Filas));
            Assert.Equal(new[] { "Power", "Source", "Menu", "Up", "Info", "Number1" }, tv.Celdas.Select(c => c.Name));
            Assert.Equal(Boton("Lumina", "Power"), Codigo(tv.Celdas[0]));

            // Three snapshots: unfiltered, filtered to Vistar, then back to index 0.
            var filtrado = new List<List<string>>();
            var vistar = Escena("btnTelevisor", "Vistar V2", dbir =>
            {
                var fabricantes = Find<ComboBox>(dbir, "comboBoxFabricante");
                filtrado.Add(Listed(dbir));
                fabricantes.SelectedItem = "Vistar";
                filtrado.Add(Listed(dbir));
                // Index 0 restores the full list, as the check that the third snapshot equals the
                // first shows.
                fabricantes.SelectedIndex = 0;
                filtrado.Add(Listed(dbir));
                // Vistar is selected again so that Pick finds "Vistar V2" in the filtered list.
                fabricantes.SelectedItem = "Vistar";
            });
            // Sorted, since only the entries are checked and not their order; the empty entry's
            // text is R.StringEmpty followed by a space.
            Assert.Equal(new[] { R.StringEmpty + " ", "Lumina LX-40", "Vistar V2" }, filtrado[0].OrderBy(t => t));
            Assert.Equal(new[] { "Vistar V2" }, filtrado[1]);
            Assert.Equal(filtrado[0], filtrado[2]);
            Assert.Equal(("Vistar V2", 4), (vistar.Name, vistar.Celdas.Count));

            // The empty entry: the bare template, named after its type.
            var vacia = Escena("btnTelevisor", R.StringEmpty + " ");
            // Without a device the whole template comes back: 54 cells, named R.typeTV.
            Assert.Equal((R.typeTV, 54), (vacia.Name, vacia.Celdas.Count));
            // Only cells with a name are checked; unnamed cells may be hidden.
            Assert.All(vacia.Celdas.Where(c => c.Name != ""), c => Assert.True(c.Visible));

            // Each tuple holds a type button, a device and the cell count expected for it.
            foreach (var (boton, elemento, celdas) in new[] {
                ("btnTVSencilla", "Lumina LX-20", 9), ("btnDecodificador", "Orbita Box-1", 4), ("btnCama", "Descanso Cama-3", 4),
                ("btnTelefono", "Voxa T-10", 5), ("btnReceptor", "Enchufa S-2", 2), ("btnAlarma", "Guardia A-4", 4) })
            {
                var escena = Escena(boton, elemento);
                Assert.Equal(elemento, escena.Name);
                Assert.Equal(celdas, escena.Celdas.Count);
                // The grid is filled exactly, so for 9 cells Columnas * Filas must be 9.
                Assert.Equal(escena.Columnas * escena.Filas, escena.Celdas.Count);
                Assert.All(escena.Celdas.Where(c => c.Visible), c => Assert.NotEmpty(c.Acciones));
            }
            // A button of the device without actions stays hidden.
            Assert.False(Escena("btnAlarma", "Guardia A-4").Celdas.Single(c => c.Name == "Partial").Visible);
            // The basic TV's Down and Exit each have their own cell.
            var basica = Escena("btnTVSencilla", "Lumina LX-20");
            foreach (var boton in new[] { "Down", "Exit" })
                Assert.Equal(Codigo(catalogo.filtrar("SimpleTeleviion", "Lumina").Single().getBoton(boton)), Codigo(basica.Celdas.Single(c => c.Name == boton)));
        }

        private static FormEdit Editor()
        {
            // Cell 5 is given width 2 so the test can check that picking a button keeps the cell's
            // width.
            var escena = NORDEREN.Perseo2.libperseo.Escena.Default();
            escena.Name = "Salón";
            escena.Celdas[5].Anchura = 2;
            new Usuario(new List<Escena> { escena }).Save(Perseo.FILE_USER);
            Perseo.Instance.Reload();
            var form = new FormEdit();
            form.Show();
            // Clicks the sixth control of the first control on the selected tab, making cell 5 the
            // one being edited.
            Invoke(Find<PerseoTabControl>(form, "tabControl").SelectedTab.Controls[0].Controls[5], "OnClick", EventArgs.Empty);
            return form;
        }

        [Fact]
        public void OneButtonFromTheCatalogue()
        {
            using (var form = Editor())
            {
                Answer(() => Press(form, "buttonDB"), d =>
                {
                    if (d is FormSelectTipoElem)
                        Press(d, "btnTelevisor");
                    else if (d is FormElementosDBIR)
                        Pick(d, R.StringEmpty + " ");
                    else
                        Pick(d, "Play");
                });
                var celda = Perseo.Instance.User.Escenas[0].Celdas[5];
                // The name is replaced from the catalogue while the width of 2 stays.
                Assert.Equal(("Play", 2), (celda.Name, celda.Anchura));
                Assert.Equal("Play", Find<TextBox>(form, "textBoxNombreBoton").Text);
                Assert.True(Find<Button>(form, "buttonAplicar").Enabled);
                form.Close();
            }

            // The picked position is a cell of the template: each template entry lists its cells.
            var catalogo = perseoIR.src.ControllerElementos.Import(Path.Combine(OUT, "dev", "perseo.ir"));
            // Each type is paired with the name of its .bjc template in the dev folder.
            foreach (var (tipo, bjc) in new[] { (TipoElemento.Television, "tv_full"), (TipoElemento.SetTopBox, "setTopBox"), (TipoElemento.SimpleTeleviion, "tv_simple"),
                (TipoElemento.Bed, "bed"), (TipoElemento.Telephone, "telephone"), (TipoElemento.Alarm, "alarm"), (TipoElemento.Socket, "socket") })
            {
                // TempExtract unpacks the template and its perseo.usuario is loaded, so its cells
                // can be compared by name and order with the catalogue's buttons of that type.
                var plantilla = Usuario.Load(Path.Combine(Usuario.TempExtract(Path.Combine(OUT, "dev", bjc + ".bjc")), "perseo.usuario"));
                Assert.Equal(plantilla.Escenas[0].Celdas.Select(c => c.Name), catalogo.getBotonesByTipo(tipo).Select(c => c.Name));
            }
        }

        [Fact]
        public void CancelAtEachStepLeavesTheSceneAsItWas()
        {
            using (var form = Editor())
            {
                string Guardado()
                {
                    // The whole user is written to a fresh file so the text before and after can
                    // be compared.
                    var file = Path.Combine(NewFolder(), "u.xml");
                    Perseo.Instance.User.Save(file);
                    return File.ReadAllText(file);
                }
                var antes = Guardado();
                // Cancelling the list or the button picker goes back to the types; cancelling
                // those ends it.
                foreach (var step in new[] { "tipos", "lista", "botones" })
                {
                    var vistos = new List<string>();
                    Answer(() => Press(form, "buttonDB"), d =>
                    {
                        vistos.Add(d.GetType().Name);
                        if (d is FormSelectTipoElem)
                        {
                            if (step != "tipos")
                                Press(d, "btnTelevisor");
                            // Still None when the types form is shown again after an inner cancel,
                            // so it is still open rather than closed.
                            Assert.Equal(DialogResult.None, d.DialogResult);
                            Press(d, "btnCancel");
                        }
                        else if (d is FormElementosDBIR)
                        {
                            if (step == "lista")
                                Press(d, "btnCancel");
                            else
                                Pick(d, "Vistar V2");
                        }
                        else
                            Press(d, "btnCancel");
                    });
                    // The types form always comes first, whichever step is cancelled.
                    Assert.Equal("FormSelectTipoElem", vistos[0]);
                }
                Answer(() => Press(form, "buttonAddDevice"), d => Press(d, "btnCancel"));
                // After all cancels there is still one scene, Apply is not enabled and the saved
                // text is unchanged.
                Assert.Single(Perseo.Instance.User.Escenas);
                Assert.False(Find<Button>(form, "buttonAplicar").Enabled);
                Assert.Equal(antes, Guardado());
                form.Close();
            }
        }

        [Fact]
        public void CatalogueSceneSavedSendsTheDeviceCodes()
        {
            // The try/finally clears the variable so later tests do not inherit it.
            var standin = PlugIn();
            try
            {
                using (var ppal = MainWindow(new Usuario(new List<Escena> { NORDEREN.Perseo2.libperseo.Escena.Default() })))
                {
                    EditarEscenas(ppal, d =>
                    {
                        switch (d)
                        {
                            case FormEdit edit:
                                var tabs = Find<PerseoTabControl>(edit, "tabControl");
                                // The mouse-down is sent at the middle of the last tab's header, 5
                                // pixels below its top; the other cases answer, through the
                                // running timer, the dialogs that follow before the editor is
                                // saved.
                                var rect = tabs.GetTabRect(tabs.TabCount - 1);
                                Invoke(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + 5, 0));
                                Press(edit, "buttonGuardar");
                                break;
                            case FormEditAddTab add:
                                ((RadioButton)add.Controls["radioDB"]).Checked = true;
                                Press(add, "buttonOK");
                                break;
                            case FormSelectTipoElem tipos:
                                Press(tipos, "btnTelefono");
                                break;
                            default:
                                Pick(d, "Voxa T-10");
                                break;
                        }
                    });
                    var tabsPpal = All(ppal).OfType<TabControl>().Single();
                    // The default scene keeps its empty tab text and the new scene adds one tab
                    // named after the device.
                    Assert.Equal(new[] { "", "Voxa T-10" }, tabsPpal.TabPages.Cast<TabPage>().Select(p => p.Text));
                    tabsPpal.SelectedIndex = 1;
                    var boton = All(tabsPpal.TabPages[1]).OfType<Button>().First(b => b.Text == "Number2");
                    Pulsar(boton);
                    var catalogo = perseoIR.src.ControllerElementos.Import(Path.Combine(OUT, "dev", "perseo.ir"));
                    var esperado = new List<byte>();
                    // Each entry of the code becomes that many bytes of one level, alternating
                    // from 0: a code [3, 2] gives 00 00 00 01 01.
                    byte nivel = 0;
                    foreach (var n in Codigo(catalogo.filtrar("*", "Voxa").Single().getBoton("Number2")))
                    {
                        esperado.AddRange(Enumerable.Repeat(nivel, n));
                        nivel = (byte)(1 - nivel);
                    }
                    // Three lines are expected, with the expanded code between the two fixed
                    // lines; Sent also clears the file.
                    Assert.Equal(new[] { "00 02", string.Join(" ", esperado.Select(b => b.ToString("X2"))), "05" }, Sent(standin));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
            }
        }
    }
}
