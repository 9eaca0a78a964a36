/*
 * Drives the scene editor (FormEdit) through its protected event handlers and named controls, then
 * checks both the grid on screen and the Usuario held by Perseo.Instance. Each test builds a user
 * with DosEscenas. Editor saves that user to Perseo.FILE_USER and reloads Perseo before opening
 * the form, so the form and the Escenas shortcut read the same scenes. The Ayuda helpers simulate
 * clicks, keys and dialogs: Answer pairs an action that opens a window with a handler that works
 * on that window. The last test also goes through the main window, where EditarEscenas opens the
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using Xunit;
using static Tests.Ayuda;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// The user is saved and Perseo reloaded before the form is built, so the form and the
        /// Escenas property start from this user and not from what an earlier test left. Show and
        /// DoEvents let the form finish loading before the test reaches its controls.
        /// </summary>
        private static FormEdit Editor(Usuario user)
        {
            user.Save(Perseo.FILE_USER);
            Perseo.Instance.Reload();
            var form = new FormEdit();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The getter runs on every use, so after a reload or an editor action it gives the current
        /// User list, not one captured at the start.
        /// </summary>
        private static List<Escena> Escenas => Perseo.Instance.User.Escenas;

        /// <summary>
        /// The cell buttons of the scene on the selected tab. The first control of the tab page
        /// must hold only PerseoButtonEdit controls, or Cast throws.
        /// </summary>
        private static List<PerseoButtonEdit> Celdas(FormEdit form)
        {
            return Find<PerseoTabControl>(form, "tabControl").SelectedTab.Controls[0].Controls.Cast<PerseoButtonEdit>().ToList();
        }

        /// <summary>
        /// With ctrl set, the Control key is held down around the click, which the tests use to add
        /// a cell to the selection or take it out instead of replacing the selection.
        /// </summary>
        private static void Click(FormEdit form, int cell, bool ctrl = false)
        {
            if (ctrl)
                Invoke(form, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            Invoke(Celdas(form)[cell], "OnClick", EventArgs.Empty);
            if (ctrl)
                Invoke(form, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
        }

        /// <summary>A mouse press on tab i: on its image (left end) or in its middle.</summary>
        private static void TabMouseDown(PerseoTabControl tabs, int i, bool image)
        {
            var rect = tabs.GetTabRect(i);
            // The press lands 4 pixels into the tab when image is set, and at the tab's centre
            // otherwise. The release always goes to the image spot, so only the press point
            // differs between the two kinds of press.
            Invoke(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, image ? rect.X + 4 : rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0));
            Invoke(tabs, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, rect.X + 4, rect.Y + rect.Height / 2, 0));
        }

        private static void AnswerYes(Form box)
        {
            // Answers a message box with Yes and drops the text that CloseMessageBox returns.
            CloseMessageBox(box, "Yes");
        }

        /// <summary>
        /// Two scenes built from Escena.Default, a 4 x 3 grid of 12 cells as the other tests show.
        /// Salón's first cell is Luz with one rf action; Cocina is left blank.
        /// </summary>
        private static Usuario DosEscenas()
        {
            var celdas = Escena.Default();
            celdas.Name = "Salón";
            celdas.Celdas[0].Name = "Luz";
            celdas.Celdas[0].Acciones = new List<Accion> { new Accion("rf", 5, 0, new IR()) };
            var otra = Escena.Default();
            otra.Name = "Cocina";
            return new Usuario(new List<Escena> { celdas, otra });
        }

        /// <summary>
        /// Takes one editor session through scene changes in order, each step starting from the
        /// state the step before left. It renames scene 0, shrinks it from 4 x 3 to 1 x 1, adds two
        /// scenes through the "+" tab, deletes one, drags a tab, and deletes until one scene is
        /// left.
        /// </summary>
        [Fact]
        public void ScenesAreRenamedResizedAddedRemovedAndReordered()
        {
            using (var form = Editor(DosEscenas()))
            {
                var tabs = Find<PerseoTabControl>(form, "tabControl");
                // Typing in the name box changes the model and the tab caption at once, with no
                // Apply.
                Find<TextBox>(form, "textBoxNombreEscena").Text = "Comedor";
                Assert.Equal(("Comedor", "Comedor"), (Escenas[0].Name, tabs.TabPages[0].Text));

                // A row or column change leaves no cell selected, as the new grid shows none.
                Click(form, 0);
                // A column is added to the 4 x 3 scene while cell 0 is selected, and the button
                // panel must go disabled.
                Press(form, "buttonAddColumn");
                Assert.False(Find<Panel>(form, "panelBoton").Enabled);
                Press(form, "buttonAddRow");
                // One more column and one more row turn 4 x 3 into 5 x 4, which is 20 cells in the
                // model and on screen alike.
                Assert.Equal((5, 4, 20, 20), (Escenas[0].Columnas, Escenas[0].Filas, Escenas[0].Celdas.Count, Celdas(form).Count));
                // Four column deletions take 5 columns down to 1.
                for (int i = 0; i < 4; i++)
                    Press(form, "buttonDelColumn");
                // The grid is now 1 x 4. Its last cell, 3, is selected before three row deletions
                // take the rows from 4 to 1, so the check below shows that a row change also
                // clears the selection.
                Click(form, 3);
                for (int i = 0; i < 3; i++)
                    Press(form, "buttonDelRow");
                Assert.False(Find<Panel>(form, "panelBoton").Enabled);
                Assert.Equal((1, 1, 1), (Escenas[0].Columnas, Escenas[0].Filas, Celdas(form).Count));
                // At 1 x 1 both delete buttons are disabled, so a scene cannot drop to zero
                // columns or rows. Apply stays enabled because the edits are not yet saved.
                Assert.False(Find<Button>(form, "buttonDelColumn").Enabled);
                Assert.False(Find<Button>(form, "buttonDelRow").Enabled);
                Assert.True(Find<Button>(form, "buttonAplicar").Enabled);

                // The "+" tab: a new blank scene, then a copy of the first one.
                Answer(() => TabMouseDown(tabs, tabs.TabCount - 1, false), dialog => Press(dialog, "buttonOK"));
                Assert.Equal((3, 12), (Escenas.Count, Escenas[2].Celdas.Count));
                // The copy option with combo index 1 picks Cocina, the second scene. The copy's
                // name joins the source name and the SceneCopy resource.
                Answer(() => TabMouseDown(tabs, tabs.TabCount - 1, false), dialog =>
                {
                    ((RadioButton)dialog.Controls["radioCopy"]).Checked = true;
                    ((ComboBox)dialog.Controls["comboBoxEscenas"]).SelectedIndex = 1;
                    Press(dialog, "buttonOK");
                });
                Assert.Equal("Cocina - " + NORDEREN.Perseo2.PerseoGui.Properties.Resources.SceneCopy, Escenas[3].Name);
                // Tab names are the scene indexes as strings, and "+" is kept last.
                Assert.Equal(new[] { "0", "1", "2", "3", "+" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Name));

                // Its close image removes a scene once the question is answered Yes.
                var asked = new List<string>();
                // A press on tab 1's image must raise exactly one box. After Yes, Cocina at index
                // 1 is removed and the scenes behind it move up.
                Answer(() => TabMouseDown(tabs, 1, true), box => asked.Add(CloseMessageBox(box, "Yes")));
                Assert.Contains(NORDEREN.Perseo2.PerseoGui.Properties.Resources.MsgBoxBorrarEscena, Assert.Single(asked));
                Assert.Equal(new[] { "Comedor", "", "Cocina - " + NORDEREN.Perseo2.PerseoGui.Properties.Resources.SceneCopy }, Escenas.Select(e => e.Name));

                // Dragging the first tab onto the last moves its scene there.
                var data = new DataObject(tabs.TabPages[0]);
                Invoke(tabs, "OnDragEnter", new DragEventArgs(data, 1, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                var target = tabs.PointToScreen(new Point(tabs.GetTabRect(2).X + 10, tabs.GetTabRect(2).Y + 5));
                Invoke(tabs, "OnDragOver", new DragEventArgs(data, 1, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
                Invoke(tabs, "OnDragDrop", new DragEventArgs(data, 1, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
                // Moving scene 0 to index 2 shifts the other two left. The tab names are
                // renumbered and the captions follow the new scene order.
                Assert.Equal(new[] { "", "Cocina - " + NORDEREN.Perseo2.PerseoGui.Properties.Resources.SceneCopy, "Comedor" }, Escenas.Select(e => e.Name));
                Assert.Equal(new[] { "0", "1", "2", "+" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Name));
                Assert.Equal(Escenas.Select(e => e.Name), tabs.TabPages.Cast<TabPage>().Take(3).Select(p => p.Text));

                // The last scene cannot go: no question is asked.
                Answer(() => { TabMouseDown(tabs, 0, true); TabMouseDown(tabs, 0, true); }, AnswerYes);
                // A third press on the close image must show no box, since the handler throws if
                // any window opens, and the one scene stays.
                Answer(() => TabMouseDown(tabs, 0, true), box => throw new Exception("asked"));
                Assert.Single(Escenas);
            }
        }

        /// <summary>
        /// Works on cells of scene 0. The selection decides which panel buttons are enabled, and
        /// panel edits write straight into the selected Celda objects, which the test holds through
        /// the celdas list.
        /// </summary>
        [Fact]
        public void CellsAreSelectedMergedSplitAndRestyled()
        {
            using (var form = Editor(DosEscenas()))
            {
                var celdas = Escenas[0].Celdas;
                Click(form, 0);
                Assert.True(Find<Panel>(form, "panelBoton").Enabled);
                // Selecting cell 0 fills the panel from that cell, whose name is Luz. Editing the
                // name box and the Flat box changes the cell at once.
                Assert.Equal("Luz", Find<TextBox>(form, "textBoxNombreBoton").Text);
                Find<TextBox>(form, "textBoxNombreBoton").Text = "Lámpara";
                Find<CheckBox>(form, "checkBoxFlat").Checked = true;
                Assert.Equal(("Lámpara", true), (celdas[0].Name, celdas[0].Flat));

                // Two cells side by side fill a rectangle: they merge, and split again.
                Click(form, 1, ctrl: true);
                Assert.True(Find<Button>(form, "buttonCombina").Enabled);
                Press(form, "buttonCombina");
                Assert.Equal((2, 1), (celdas[0].Anchura, celdas[0].Altura));
                Assert.False(Celdas(form)[1].Visible);
                Assert.True(Find<Button>(form, "buttonDivide").Enabled);
                Press(form, "buttonDivide");
                Assert.Equal((1, 1), (celdas[0].Anchura, celdas[0].Altura));
                Assert.True(Celdas(form)[1].Visible);

                // Cells 0 and 5 of a 4 x 3 grid make no rectangle; Ctrl+click takes one out again.
                Click(form, 0);
                Click(form, 5, ctrl: true);
                Assert.False(Find<Button>(form, "buttonCombina").Enabled);
                Click(form, 5, ctrl: true);
                Assert.Equal(new[] { true, false }, Celdas(form).Take(2).Select(c => c.Selected));

                // Hiding cell 0 alone sets its Visible to false. Adding cell 1, still visible, to
                // the selection turns the check box to the mixed state.
                Find<CheckBox>(form, "checkBoxOculto").Checked = true;
                Assert.False(celdas[0].Visible);
                Click(form, 1, ctrl: true);
                Assert.Equal(CheckState.Indeterminate, Find<CheckBox>(form, "checkBoxOculto").CheckState);

                // The look through FormImagen: Cancel changes nothing, OK takes the icon.
                Click(form, 2);
                Answer(() => Press(form, "buttonCambiarImgBoton"), dialog =>
                {
                    ((ListView)dialog.Controls["listViewIconos"]).Items[1].Selected = true;
                    Press(dialog, "buttonCancel");
                });
                Assert.Equal(0, celdas[2].IdIcono);
                Answer(() => Press(form, "buttonCambiarImgBoton"), dialog =>
                {
                    ((ListView)dialog.Controls["listViewIconos"]).Items[1].Selected = true;
                    Press(dialog, "buttonOK");
                });
                Assert.Equal(2, celdas[2].IdIcono);

                // The font dialog's OK is found by its text with the mnemonic '&' removed.
                // Accepting it gives the cell a new Formato object even with nothing changed.
                var font = celdas[2].Formato;
                Answer(() => Press(form, "buttonFormato"), dialog => All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick());
                Assert.NotSame(font, celdas[2].Formato);

                string comando = null;
                var link = Find<LinkLabel>(form, "linkLabelEjecucion");
                // The link must fit wholly inside its parent. The command it shows for scene 0,
                // cell 2 ends in the quoted PerseoCmd.exe path and "-p 1 3", which is each index
                // plus one.
                Assert.True(link.Parent.ClientRectangle.Contains(link.Bounds), "the link shows whole");
                Answer(() => Invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null)), dialog =>
                {
                    comando = dialog.Controls["textBoxComando"].Text;
                    dialog.Close();
                });
                Assert.EndsWith("PerseoCmd.exe\" -p 1 3", comando);
            }
        }

        /// <summary>
        /// Opens the actions of cell 0 twice, once from the Acciones button and once by clicking
        /// the list, and makes the same edit both times.
        /// </summary>
        [Fact]
        public void ActionsButtonAndListOpenTheActionsOfTheCell()
        {
            using (var form = Editor(DosEscenas()))
            {
                Click(form, 0);
                var lista = Find<ListView>(form, "listViewAcciones");
                Assert.Equal(new[] { "rf" }, lista.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Cancelar leaves the cell as it was; Aceptar hands the edited actions back.
                foreach (var (open, close) in new (Action, string)[] { (() => Press(form, "buttonCambiarAcciones"), "buttonCancel"), (() => Invoke(lista, "OnClick", EventArgs.Empty), "buttonOK") })
                {
                    // The handler runs for each window that opens. In the list window it removes
                    // the rf action, adds a WAIT and closes with the given button. For the
                    // FormEditAccion that comes up along the way it presses OK. The first pass
                    // closes with Cancel and the second with OK.
                    Answer(open, acciones =>
                    {
                        if (acciones is FormEditAccion)
                        {
                            Press(acciones, "buttonOK");
                            return;
                        }
                        ((ListView)acciones.Controls["listViewAcciones"]).Items[0].Selected = true;
                        Press(acciones, "buttonRemove");
                        Press(acciones, "buttonAddWAIT");
                        Press(acciones, close);
                    });
                }
                // The cancelled pass leaves rf in place for the second pass to remove, so exactly
                // one WAIT remains. The form's list is refreshed to the AccionWAIT caption.
                Assert.Equal(Accion.CODE_WAIT, Escenas[0].Celdas[0].Acciones.Single().Code);
                Assert.Equal(new[] { NORDEREN.Perseo2.PerseoGui.Properties.Resources.AccionWAIT }, lista.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        /// <summary>
        /// Checks the three ways out of the editor: Apply, Guardar and F11 each write the user
        /// file, and only Guardar and F11 close the form with OK. It then checks from the main
        /// window that Cancelar keeps the saved scenes.
        /// </summary>
        [Fact]
        public void ApplySavesGuardarSavesAndClosesCancelDoesNot()
        {
            // The same Usuario goes to each Editor call, and Editor writes it to the user file
            // again, so each form starts from Salón and Cocina.
            var user = DosEscenas();
            using (var form = Editor(user))
            {
                Find<TextBox>(form, "textBoxNombreEscena").Text = "Aplicada";
                // Apply writes the user file, which is checked by loading it back. It keeps the
                // form open and disables itself until the next change.
                Press(form, "buttonAplicar");
                Assert.Equal("Aplicada", Usuario.Load(Perseo.FILE_USER).Escenas[0].Name);
                Assert.True(form.Visible);
                Assert.False(Find<Button>(form, "buttonAplicar").Enabled);
            }
            // The Guardar button and the F11 key must both save and close with DialogResult.OK.
            foreach (var close in new Action<FormEdit>[] { f => Press(f, "buttonGuardar"), f => Invoke(f, "OnKeyDown", new KeyEventArgs(Keys.F11)) })
            {
                using (var form = Editor(user))
                {
                    Find<TextBox>(form, "textBoxNombreEscena").Text = "Guardada";
                    close(form);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal("Guardada", Usuario.Load(Perseo.FILE_USER).Escenas[0].Name);
                }
            }

            // From the main window: Cancelar leaves the saved scenes, Guardar shows the edited ones.
            using (var ppal = MainWindow(user))
            {
                // Tab 1, Cocina, is selected so the checks can show that the editor opens on it
                // and that the main window keeps it selected afterwards.
                var tabs = All(ppal).OfType<TabControl>().Single();
                tabs.SelectedIndex = 1;
                // A pressed button keeps the focus while the scenes are loaded again.
                var boton = All(tabs.TabPages[1]).OfType<Button>().First();
                boton.Focus();
                Pulsar(boton);
                // The editor must open on the scene the main window showed, index 1. Cancelar
                // drops the rename, so the captions stay as they were saved.
                EditarEscenas(ppal, dialog =>
                {
                    Assert.Equal(1, Find<PerseoTabControl>(dialog, "tabControl").SelectedIndex);
                    Find<TextBox>(dialog, "textBoxNombreEscena").Text = "Cancelada";
                    Press(dialog, "buttonCancelar");
                });
                Assert.Equal(new[] { "Salón", "Cocina" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                // Guardar renames scene 1 to Editada. The main window shows it and keeps tab 1
                // selected.
                EditarEscenas(ppal, dialog =>
                {
                    Find<TextBox>(dialog, "textBoxNombreEscena").Text = "Editada";
                    Press(dialog, "buttonGuardar");
                });
                Assert.Equal(new[] { "Salón", "Editada" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(1, tabs.SelectedIndex);
            }
        }
    }
}
