/*
 * Lets the user edit the ordered list of actions of one Celda, showing each action as a
 * single-column list row with an icon for its kind. The celda setter must run before the form is
 * shown: it fills the list view from the cell's actions, or gives the cell an empty list. From
 * then on, the cell's Acciones list and the list view's Items are kept index-aligned, and every
 * add, remove, move and edit changes both at the same position. The changes go straight into the
 * caller's Celda, so OK and Cancel only set the dialog result.
 */
using NORDEREN.Perseo2.libperseo;
using QuariTo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;



namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormAcciones : Form
    {
        /// <summary>
        /// Read and changed through the celda property by every handler below.
        /// </summary>
        Celda _celda; //Celda asociada a las acciones que editamos

        public Celda celda
        {
            get { return _celda; }
            // The value must not be null, since its Acciones is read at once. Each call appends
            // rows to the list view without clearing the ones already there.
            set {
                    _celda = value;

                    if (_celda.Acciones != null) //Creamos la lista de ListViewItems en el editor
                    {
                        foreach (Accion accion in _celda.Acciones)
                        {
                            // Code picks the image key: -1 and 0 give IR, 255 gives WAIT, -455
                            // gives KNX, and any other code, for example 25, gives RF.
                            switch (accion.Code)
                            {
                                case -1:
                                case 0:
                                    listViewAcciones.Items.Add(new ListViewItem(accion.Name, "IR"));
                                    break;
                                case 255:
                                    listViewAcciones.Items.Add(new ListViewItem(accion.Name, "WAIT"));
                                    break;
                                case -455:
                                    listViewAcciones.Items.Add(new ListViewItem(accion.Name, "KNX"));
                                    break;
                                default:
                                    listViewAcciones.Items.Add(new ListViewItem(accion.Name, "RF"));
                                    break;
                            }
                        }
                    }
                    else //Si no hay acciones que editar creamos una nueva lista de Acciones que llenaremos n el editor
                    {
                        // An empty list is needed because AddAccion and the other handlers call
                        // Count, Add and indexers on it without a null check.
                        _celda.Acciones = new List<Accion>();
                    }

                }
        }

        public FormAcciones()
        {
            InitializeComponent();

            //to do a list single-column to show texts
            listViewAcciones.View = View.Details;
            listViewAcciones.HeaderStyle = ColumnHeaderStyle.None;
            // Details view with no header shows item text only in a column. One column spanning
            // the client width minus a scroll bar gives full-width rows without horizontal
            // scrolling.
            ColumnHeader header = new ColumnHeader();
            header.Width = listViewAcciones.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            listViewAcciones.Columns.Add(header);
        }

        private void listViewAcciones_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All four buttons are reset first and then enabled by position. With a single item,
            // Up and Down both stay disabled.
            buttonEdit.Enabled = buttonRemove.Enabled = buttonUp.Enabled = buttonDown.Enabled = false;
            if (listViewAcciones.SelectedIndices.Count == 0)
            {
                return;
            }

            int selected = listViewAcciones.SelectedIndices[0];

            buttonEdit.Enabled = buttonRemove.Enabled = true;
            if (selected != 0)
            {
                buttonUp.Enabled = true;
            }
            if (selected != listViewAcciones.Items.Count - 1)
            {
                buttonDown.Enabled = true;
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listViewAcciones.SelectedIndices.Count == 0)
            {
                return;
            }

            // The action is removed before the row because removing the selected row clears
            // SelectedIndices, after which index 0 would no longer exist.
            celda.Acciones.RemoveAt(listViewAcciones.SelectedIndices[0]);
            listViewAcciones.Items.RemoveAt(listViewAcciones.SelectedIndices[0]);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (listViewAcciones.SelectedIndices.Count == 0)
            {
                return;
            }

            int selected = listViewAcciones.SelectedIndices[0];

            if (selected == 0)
            {
                return;
            }

            // This swaps the selected entry with the one above it. With selected = 2, the entry at
            // 1 is removed, so the selected one shifts to 1. Reinserting at 2 completes the swap,
            // and the selection follows to 1.
            ListViewItem item = listViewAcciones.Items[selected - 1];
            Accion accion = celda.Acciones[selected - 1];
            listViewAcciones.Items.RemoveAt(selected - 1);
            celda.Acciones.RemoveAt(selected - 1);
            listViewAcciones.Items.Insert(selected, item);
            celda.Acciones.Insert(selected, accion);
            listViewAcciones.SelectedIndices.Clear();
            listViewAcciones.SelectedIndices.Add(selected - 1);
            listViewAcciones.Select();      //Obliga a que se dibuje el Item seleccionado
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (listViewAcciones.SelectedIndices.Count == 0)
            {
                return;
            }

            int selected = listViewAcciones.SelectedIndices[0];

            if (selected == listViewAcciones.Items.Count - 1)
            {
                return;
            }

            // With selected = 2, the entry at 3 is removed and reinserted at 2, which pushes the
            // selected one to 3, where the selection is then moved.
            ListViewItem item = listViewAcciones.Items[selected + 1];
            Accion accion = celda.Acciones[selected + 1];
            listViewAcciones.Items.RemoveAt(selected + 1);
            celda.Acciones.RemoveAt(selected + 1);
            listViewAcciones.Items.Insert(selected, item);
            celda.Acciones.Insert(selected, accion);
            listViewAcciones.SelectedIndices.Clear();
            listViewAcciones.SelectedIndices.Add(selected + 1);
            listViewAcciones.Select();      //Obliga a que se dibuje el Item seleccionado
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Behaves the same as the RF button.
            AddAccion("RF");
        }

        private void buttonAddRF_Click(object sender, EventArgs e)
        {
            AddAccion("RF");
        }

        private void buttonAddIR_Click(object sender, EventArgs e)
        {
            AddAccion("IR");
        }

        private void buttonAddWAIT_Click(object sender, EventArgs e)
        {
            AddAccion("WAIT");
        }

        private void buttonAddKnx_Click(object sender, EventArgs e)
        {
            AddAccion("KNX");
        }

        private void AddAccion(string tipo)
        {
            // If the only action has a Duration of -1, no further action can be added, and a
            // warning naming that action is shown instead.
            if (celda.Acciones.Count == 1 && celda.Acciones[0].Duration == -1)
            {
                MessageBox.Show(String.Format(Properties.Resources.MsgBoxNoMasAcciones, celda.Acciones[0].Name), "NORDEREN Control",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //To create a default Accion depending on the tipo passed as parameter
            Accion accion;
            // Builds a default action whose code matches the icon mapping in the celda setter. An
            // unrecognised tipo falls back to RF.
            switch (tipo)
            {
                case "IR":
                    accion = new Accion(Properties.Resources.AccionIR, 0, 0, null);
                    break;
                case "WAIT":
                    accion = new Accion(Properties.Resources.AccionWAIT, 255, 1000, null);
                    break;
                case "KNX":
                    accion = new Accion(Properties.Resources.AccionKNX, -455, 0, null);
                    break;
                default:
                    accion = new Accion(Properties.Resources.AccionRF, 25, 0, null);
                    break;
            }

            FormEditAccion frmAccion = new FormEditAccion();
            frmAccion.accion = accion;

            // True only when the new action would be the only one in the list.
            frmAccion.MantenerEnabled = celda.Acciones.Count == 0;
            
            if (frmAccion.ShowDialog() == DialogResult.OK)
            {
                celda.Acciones.Add(frmAccion.accion);
                // The icon comes from Tipo() of the action returned by the dialog, not from the
                // tipo argument.
                listViewAcciones.Items.Add(new ListViewItem(frmAccion.accion.Name, frmAccion.accion.Tipo()));
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (listViewAcciones.SelectedIndices.Count == 0)
            {
                return;
            }

            int selected = listViewAcciones.SelectedIndices[0];

            FormEditAccion formAccion = new FormEditAccion();
            formAccion.accion = celda.Acciones[selected];
            
            // True only when the action being edited is the sole one, matching the rule used in
            // AddAccion.
            formAccion.MantenerEnabled = celda.Acciones.Count == 1;

            if (formAccion.ShowDialog() == DialogResult.OK)
            {
                // The result replaces the entry at the same index in both the list and the view,
                // so their order stays aligned.
                celda.Acciones.RemoveAt(selected);
                celda.Acciones.Insert(selected, formAccion.accion);
                listViewAcciones.Items.RemoveAt(selected);
                listViewAcciones.Items.Insert(selected, new ListViewItem(formAccion.accion.Name, formAccion.accion.Tipo()));
            }
        }

        private void listViewAcciones_DoubleClick(object sender, EventArgs e)
        {
            if (listViewAcciones.SelectedIndices.Count == 0)
            {
                return;
            }
            buttonEdit_Click(sender, e);
        }

        private void FormAcciones_Load(object sender, EventArgs e)
        {
            if (listViewAcciones.Items.Count > 0)
            {
                // Selecting the first row raises SelectedIndexChanged, which enables the Edit and
                // Remove buttons without a click.
                listViewAcciones.Items[0].Selected = true;
            }
        }
    }
}
