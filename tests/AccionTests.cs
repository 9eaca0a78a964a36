/*
 * UI tests of the action editors and the main window, run against the adapter reached through the
 * BJ254_STANDIN folder. Each test gets that folder from PlugIn, with an ir.bin to record. The
 * tests drive the forms by control name and check both the edited actions and the byte lines the
 * adapter received. Dispose clears the variable, so no later test finds the adapter plugged in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using Xunit;
using static Tests.Ayuda;
using R = NORDEREN.Perseo2.PerseoGui.Properties.Resources;

namespace Tests
{
    public class AccionTests : IDisposable
    {
        /// <summary>
        /// The code expected from recording the ir.bin samples written in the constructor; every
        /// recording check compares against it.
        /// </summary>
        private static readonly List<int> GRABADO = new List<int> { 2, 7, 0, 1254 };
        private readonly string standin = PlugIn();

        public AccionTests()
        {
            // Each recording reads this file again when it starts, so every test records the same
            // samples.
            File.WriteAllBytes(Path.Combine(standin, "ir.bin"), new byte[] { 1, 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 1 });
        }

        /// <summary>As in the program, the adapter's recording reports back on the window's thread.</summary>
        private static void WindowThread()
        {
            // With this context, the recording's completion is posted back to the test's thread,
            // where the DoEvents loops then pump it.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            // Every adapter call checks that the variable still names its folder, so clearing it
            // unplugs any handle still open.
            Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
        }

        /// <summary>The callers close it when done, as the program closes its dialogs.</summary>
        private static FormEditAccion Editar(Accion accion, bool mantener = true)
        {
            // mantener sets MantenerEnabled, which the RF check expects to disable the hold option
            // when false.
            var form = new FormEditAccion { accion = accion, MantenerEnabled = mantener };
            form.Show();
            return form;
        }

        private static bool Delante(Control panel)
        {
            // Index 0 in the parent's Controls is the front of the z-order, so this tells which
            // type's panel is the visible one.
            return panel.Parent.Controls.GetChildIndex(panel) == 0;
        }

        [Fact]
        public void ActionListIsAddedToEditedOrderedAndEmptied()
        {
            var celda = CeldaCon(new Accion("uno", 5, 0, new IR()), new Accion("dos", Accion.CODE_WAIT, 1000, new IR()));
            using (var form = new FormAcciones())
            {
                form.celda = celda;
                form.Show();
                var list = Find<ListView>(form, "listViewAcciones");
                // Items shows the list as Text:ImageKey and Modelo shows the cell as Name:Tipo(),
                // so comparing the two checks that the list and the cell's actions stay in step.
                string Items() => string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.ImageKey));
                string Modelo() => string.Join("|", celda.Acciones.Select(a => a.Name + ":" + a.Tipo()));
                Assert.Equal("uno:RF|dos:WAIT", Items());

                var tipos = new List<int>();
                // Every add button opens the action editor, and its starting type index is noted:
                // 0,0,1,2,3 means buttonAdd and buttonAddRF start on RF, and the others on IR,
                // WAIT and KNX.
                Answer(() => Press(form, "buttonAdd"), d => { tipos.Add(Find<ComboBox>(d, "comboBoxTipo").SelectedIndex); Press(d, "buttonCancel"); });
                foreach (var add in new[] { "buttonAddRF", "buttonAddIR", "buttonAddWAIT", "buttonAddKnx" })
                    Answer(() => Press(form, add), d => { tipos.Add(Find<ComboBox>(d, "comboBoxTipo").SelectedIndex); Press(d, add == "buttonAddRF" ? "buttonCancel" : "buttonOK"); });
                Assert.Equal(new[] { 0, 0, 1, 2, 3 }, tipos);
                // Only the cancelled RF add leaves nothing, so three new actions follow, each
                // under its type's default name.
                Assert.Equal("uno:RF|dos:WAIT|" + R.AccionIR + ":IR|" + R.AccionWAIT + ":WAIT|" + R.AccionKNX + ":KNX", Items());
                Assert.Equal(Items(), Modelo());

                list.Items[0].Selected = true;
                Answer(() => Press(form, "buttonEdit"), d => { Find<TextBox>(d, "textBoxName").Text = "uno bis"; Press(d, "buttonOK"); });
                list.Items[1].Selected = true;
                // A double click on the list edits the selected item, as buttonEdit does.
                Answer(() => Invoke(list, "OnDoubleClick", EventArgs.Empty), d => { Find<TextBox>(d, "textBoxName").Text = "dos bis"; Press(d, "buttonOK"); });
                Assert.StartsWith("uno bis:RF|dos bis:WAIT|", Modelo());

                // With dos bis alone selected at index 1, Up swaps it with uno bis; a second Up at
                // index 0 keeps it there.
                list.Items[0].Selected = false;
                list.Items[1].Selected = true;
                Press(form, "buttonUp");
                Assert.StartsWith("dos bis:WAIT|uno bis:RF|", Items());
                Press(form, "buttonUp");
                Assert.Equal(0, list.SelectedIndices[0]);
                // Two Downs take the selected dos bis from 0 to 2, past uno bis and the IR action,
                // and Remove then drops it from both the list and the cell.
                Press(form, "buttonDown");
                Press(form, "buttonDown");
                Assert.StartsWith("uno bis:RF|" + R.AccionIR + ":IR|dos bis:WAIT|", Items());
                Press(form, "buttonRemove");
                Assert.Equal("uno bis:RF|" + R.AccionIR + ":IR|" + R.AccionWAIT + ":WAIT|" + R.AccionKNX + ":KNX", Items());
                Assert.Equal(Items(), Modelo());
            }

            // A lone held action admits no other.
            using (var form = new FormAcciones())
            {
                // The message names the held action, and the cell still holds only that action.
                form.celda = CeldaCon(new Accion("sola", 200, Accion.DURATION_HOLD, new IR()));
                form.Show();
                var shown = new List<string>();
                Answer(() => Press(form, "buttonAddIR"), box => shown.Add(CloseMessageBox(box)));
                Assert.Contains(string.Format(R.MsgBoxNoMasAcciones, "sola"), Assert.Single(shown));
                Assert.Single(form.celda.Acciones);
            }
        }

        [Fact]
        public void EachKindOfActionIsBuiltAsSetUp()
        {
            // RF with hold but mantener false: the hold option is disabled.
            using (var form = Editar(new Accion("rf", 200, Accion.DURATION_HOLD, new IR()), mantener: false))
            {
                Assert.True(Delante(Find<Panel>(form, "panelRF")));
                Assert.False(Find<RadioButton>(form, "radioButtonMantenerRF").Enabled);
                Assert.True(Find<GroupBox>(form, "groupBoxEjecucionRF").Enabled);
                // Code 5 disables the execution options and 140 enables them again; the duration
                // of 2 is stored in milliseconds, as 2000.
                Find<NumericUpDown>(form, "numericUpDownCodigo").Value = 5;
                Assert.False(Find<GroupBox>(form, "groupBoxEjecucionRF").Enabled);
                Find<NumericUpDown>(form, "numericUpDownCodigo").Value = 140;
                Find<RadioButton>(form, "radioButtonDuracionRF").Checked = true;
                Find<NumericUpDown>(form, "numericUpDownTRF").Value = 2;
                Press(form, "buttonOK");
                Assert.Equal((140, 2000), (form.accion.Code, form.accion.Duration));
                form.Close();
            }
            using (var form = Editar(new Accion("w", Accion.CODE_WAIT, 1000, null)))
            {
                Assert.True(Delante(Find<Panel>(form, "panelEsperar")));
                // The WAIT time is typed and then the type switches to KNX (index 3), so only the
                // KNX values reach the action: Knx 7, and 1.5 s as 1500.
                Find<NumericUpDown>(form, "numericUpDownTWAIT").Value = 2.5m;
                Find<ComboBox>(form, "comboBoxTipo").SelectedIndex = 3;
                Assert.True(Delante(Find<Panel>(form, "panelKNX")));
                Find<ComboBox>(form, "comboBoxKnx").SelectedIndex = 7;
                Find<RadioButton>(form, "radioButtonDuracionKnx").Checked = true;
                Find<NumericUpDown>(form, "numericUpDownTKnx").Value = 1.5m;
                Find<TextBox>(form, "textBoxName").Text = "knx";
                Press(form, "buttonOK");
                Assert.Equal(("knx", Accion.CODE_KNX, 7, 1500), (form.accion.Name, form.accion.Code, form.accion.Knx, form.accion.Duration));
                form.Close();
            }
            using (var form = Editar(new Accion("w", Accion.CODE_KNX, 0, null)))
            {
                // From KNX to WAIT (index 2): the 2.5 s typed is stored as Duration 2500, with
                // CODE_WAIT.
                Find<ComboBox>(form, "comboBoxTipo").SelectedIndex = 2;
                Assert.True(Delante(Find<Panel>(form, "panelEsperar")));
                Find<NumericUpDown>(form, "numericUpDownTWAIT").Value = 2.5m;
                Press(form, "buttonOK");
                Assert.Equal((Accion.CODE_WAIT, 2500), (form.accion.Code, form.accion.Duration));
                form.Close();
            }
        }

        /// <summary>Grabar, with FormWait up until the stand-in's recording ends.</summary>
        private static List<string> Grabar(FormEditAccion form, string button, Action<Form> wait = null)
        {
            // Notes the type name of each dialog the press opens. FormWait goes to wait, and any
            // other dialog is a message box whose text is noted after its type name.
            var shown = new List<string>();
            Answer(() => Press(form, button), d =>
            {
                shown.Add(d.GetType().Name);
                if (d is FormWait)
                    wait?.Invoke(d);
                else
                    shown.Add(CloseMessageBox(d));
            });
            // Under Mono the worker is no longer busy a moment before its completion is handed on.
            for (int i = 0; i < 5; i++)
            {
                System.Threading.Thread.Sleep(20);
                Application.DoEvents();
            }
            return shown;
        }

        [Fact]
        public void IrIsRecordedTriedAndCancelled()
        {
            WindowThread();
            using (var form = Editar(new Accion(R.AccionIR, 0, 0, null)))
            {
                Assert.True(Delante(Find<Panel>(form, "panelIR")));
                // With no code yet, there is nothing to try.
                Assert.False(Find<Button>(form, "buttonProbar").Enabled);
                Assert.Equal(new[] { "FormWait" }, Grabar(form, "buttonGrabar"));
                // Leaving out the version queries (00 0B), the adapter got the recording start 00
                // 01 and then the lone 05 that stops its samples.
                Assert.Equal("00 01|05", string.Join("|", Sent(standin).Where(l => l != "00 0B")));
                Assert.True(Find<Button>(form, "buttonProbar").Enabled);
                // Probar plays the code back: the 00 02 header, then a write of samples whose
                // first bytes are checked, then 05.
                Press(form, "buttonProbar");
                var sent = Sent(standin);
                Assert.Equal(new[] { "00 02", "05" }, new[] { sent[0], sent[2] });
                Assert.StartsWith("00 00 01 01 01 01 01 01 01 01 01 01 01 01", sent[1]);

                // FormWait's Cancel stops the recording and leaves no code.
                Assert.Equal(new[] { "FormWait" }, Grabar(form, "buttonGrabar", w => Find<Button>(w, "buttonCancel").PerformClick()));
                Assert.False(Find<Button>(form, "buttonProbar").Enabled);

                // With radioButtonParImparIR checked, buttonGrabarPar and buttonGrabarImpar each
                // record a code; both read the same ir.bin, so Par and Impar both equal GRABADO.
                Find<RadioButton>(form, "radioButtonParImparIR").Checked = true;
                Grabar(form, "buttonGrabarPar");
                Grabar(form, "buttonGrabarImpar");
                Assert.True(Find<Button>(form, "buttonProbarImpar").Enabled);
                Press(form, "buttonOK");
                // Saving in that mode gives CODE_IR_PAR_IMPAR, with Is56kHz false.
                Assert.Equal((Accion.CODE_IR_PAR_IMPAR, false), (form.accion.Code, form.accion.Ir.Is56kHz));
                Assert.Equal(GRABADO, form.accion.Ir.Par);
                Assert.Equal(GRABADO, form.accion.Ir.Impar);
                form.Close();
            }

            // 56 kHz drops the recordings once confirmed, and records at 56 kHz.
            using (var form = Editar(new Accion("ir", 0, 0, new IR(new List<int>(GRABADO), null))))
            {
                Assert.True(Find<Button>(form, "buttonProbar").Enabled);
                var asked = new List<string>();
                // Switching comboBoxFreq to index 1 asks once, and answering Yes is what drops the
                // held code, as Probar going off shows.
                Answer(() => Find<ComboBox>(form, "comboBoxFreq").SelectedIndex = 1, box => asked.Add(CloseMessageBox(box, "Yes")));
                Assert.Contains(R.MsgBoxFreqIR, Assert.Single(asked));
                Assert.False(Find<Button>(form, "buttonProbar").Enabled);
                Sent(standin);
                Grabar(form, "buttonGrabar");
                // 00 39 is the 56 kHz start of recording, in place of 00 01.
                Assert.Contains("00 39", Sent(standin));
                Press(form, "buttonOK");
                Assert.True(form.accion.Ir.Is56kHz);
                // The new recording reads the same ir.bin, so Par is GRABADO again.
                Assert.Equal(GRABADO, form.accion.Ir.Par);
                form.Close();
            }

            // With a recording already under way, Grabar shows the error and the dialog stays usable.
            using (var form = Editar(new Accion("ir", 0, 0, null)))
            {
                Sent(standin);
                // A recording is started straight on Bj254, outside the dialog; the spin waits up
                // to 5 s for its 00 01, so that Grabar meets it under way.
                NORDEREN.Perseo2.libbj254.Bj254.Instance.IrRecAsync();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Sent(standin, false).Contains("00 01"), 5000));
                // A lone 05 stops the stand-in's samples, so that recording goes on until cancelled.
                NORDEREN.Perseo2.libbj254.Bj254.Instance.Rf(5);
                // The one message shown carries MsgBoxErrorDesconocido, and the control box, OK
                // and Grabar all stay enabled.
                Assert.Single(Grabar(form, "buttonGrabar"), s => s.Contains(R.MsgBoxErrorDesconocido));
                Assert.True(form.ControlBox && Find<Button>(form, "buttonOK").Enabled && Find<Button>(form, "buttonGrabar").Enabled);
                form.Close();
                // The outside recording is cancelled and messages are pumped until it ends, so the
                // next case starts with the adapter idle.
                NORDEREN.Perseo2.libbj254.Bj254.Instance.IrRecCancelAsync();
                while (NORDEREN.Perseo2.libbj254.Bj254.Instance.IsRecording)
                    Application.DoEvents();
            }

            // A recording that fails shows the error and closes the dialog.
            using (var form = Editar(new Accion("ir", 0, 0, null)))
            {
                // Clearing the variable unplugs the adapter, so the recording fails.
                Environment.SetEnvironmentVariable("BJ254_STANDIN", null);
                var shown = Grabar(form, "buttonGrabar");
                // One message, from this editor only: the ones closed before take no recordings.
                Assert.Single(shown, s => s.Contains(R.MsgBoxErrorGrabarIR));
                // That failure closes the editor with DialogResult.Cancel.
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                form.Close();
            }
        }

        [Fact]
        public void RecordedActionRunsFromTheMainWindowAndPerseoCmd()
        {
            WindowThread();
            // The switch handles each dialog that editing the scenes opens: the scene editor, the
            // cell's action list and the action editor.
            using (var ppal = MainWindow(new Usuario(new List<Escena> { Escena.Default() })))
            {
                EditarEscenas(ppal, d =>
                {
                    switch (d)
                    {
                        case FormEdit edit:
                            // Double-clicks the second cell of the shown tab and then saves with
                            // buttonGuardar; the check on the saved file reads that cell as
                            // Celdas[1].
                            var cell = (PerseoButtonEdit)Find<PerseoTabControl>(edit, "tabControl").SelectedTab.Controls[0].Controls[1];
                            Invoke(cell, "OnDoubleClick", EventArgs.Empty);
                            Press(edit, "buttonGuardar");
                            break;
                        case FormAcciones acciones:
                            Press(acciones, "buttonAddIR");
                            Press(acciones, "buttonOK");
                            break;
                        case FormEditAccion accion:
                            Press(accion, "buttonGrabar");
                            Press(accion, "buttonOK");
                            break;
                    }
                });
                // The code is read from Perseo.FILE_USER, so the recording reached the file and
                // not only memory.
                Assert.Equal(GRABADO, Usuario.Load(Perseo.FILE_USER).Escenas[0].Celdas[1].Acciones.Single().Ir.Par);
                Sent(standin);

                // The test takes the second Button of the main window as the edited cell.
                var boton = All(ppal).OfType<Button>().ElementAt(1);
                Pulsar(boton);
                var sent = Sent(standin);
                // Pressing it plays the code as Probar did: 00 02, the samples, then 05.
                Assert.Equal(new[] { "00 02", "05" }, new[] { sent[0], sent[2] });

                var config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // PerseoCmd counts scenes and cells from 1, so -p 1 2 is scene 0, cell 1. It
                // prints nothing, and the adapter gets the same lines as from the button.
                Assert.Equal("", PerseoCmd(config, standin, "-p", "1", "2"));
                Assert.Equal(sent, Sent(standin));
            }
        }
    }
}
