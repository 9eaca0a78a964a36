/*
 * Edits the scenes of the current user held by the Perseo singleton. Each scene is a tab that
 * holds a TableLayoutPanel with one PerseoButtonEdit per cell, and a trailing "+" tab adds new
 * scenes. Cells are stored row by row in Escena.Celdas (index = row * Columnas + column), and the
 * grid's Controls list is built in the same order, so one index names the model cell, its control
 * and its entry in selectedButtons. Every edit writes straight into perseo.User and enables
 * buttonAplicar; Aplicar, Guardar and F11 save the whole user to Perseo.FILE_USER. Structural
 * edits change the model first and then rebuild the tab's grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.Properties;
using QuariTo;

namespace NORDEREN.Perseo2.PerseoGui
{
	public class FormEdit : Form
	{
		/// <summary>
		/// Raised while code fills controls or rearranges tabs. The TextChanged and CheckedChanged
		/// handlers and PreRemoveTabPage check it, so values the code sets itself are not written
		/// back into the model.
		/// </summary>
		private bool heSidoYo;
		/// <summary>
		/// The live model being edited. Changes land here at once, and cancelling only sets
		/// DialogResult.
		/// </summary>
		private Perseo perseo = Perseo.Instance;
		/// <summary>
		/// Cell indices into the selected scene's Celdas, which are also positions in its grid's
		/// Controls. Any rebuild or reshape of the grid can invalidate these indices.
		/// </summary>
		private List<int> selectedButtons = new List<int>();
		/// <summary>
		/// Set by KeyDown when Ctrl is held and cleared on any KeyUp. KeyPreview lets the form see
		/// these keys; cell_Click uses the flag for multi-select.
		/// </summary>
		private bool isCtrlPressed;
		private IContainer components;
		private SplitContainer splitContainer;
		private Panel panel;
		private PerseoTabControl tabControl;
		private Button buttonCancelar;
		private Button buttonGuardar;
		private Panel panelEscena;
		private Label labelPanelEscena;
		private Label labelNombreEscena;
		private Label labelFilas;
		private Label labelColumnas;
		private TextBox textBoxNombreEscena;
		private Panel panelBoton;
		private Label labelPanelBoton;
		private Button buttonCambiarAcciones;
		private Label labelAcciones;
		private ListView listViewAcciones;
		private CheckBox checkBoxFlat;
		private Button buttonExportarBoton;
		private Button buttonImportarBoton;
		private Label labelNombreBoton;
		private TextBox textBoxNombreBoton;
		private Button buttonAplicar;
		private Panel panelSep0;
		private CheckBox checkBoxOculto;
		private ImageList imageListAcciones;
		private Button buttonCambiarImgBoton;
		private Button buttonAddColumn;
		private Button buttonDelRow;
		private Button buttonAddRow;
		private Button buttonDelColumn;
		private ImageList imageListAddTab;
		private Button buttonCombina;
		private Panel panelSep1;
		private Button buttonDivide;
		private LinkLabel linkLabelEjecucion;
		private Label labelInfo;
		private Button buttonFormato;
		private Panel panelScroll;
		private Button buttonDB;
		private Button buttonAddDevice;
		/// <summary>
		/// Tab to select on load (0 by default); set to the current tab on apply or accept so a
		/// caller can reopen at the same scene.
		/// </summary>
		public int nTab { get; set; }

		public FormEdit()
		{
			InitializeComponent();
			panelBoton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewAcciones.View = View.Details;
			listViewAcciones.HeaderStyle = ColumnHeaderStyle.None;
			// A single headerless column as wide as the client area minus a scrollbar, so action
			// names fill each row without a horizontal scrollbar.
			ColumnHeader value = new ColumnHeader
			{
				Width = listViewAcciones.ClientSize.Width - SystemInformation.VerticalScrollBarWidth
			};
			listViewAcciones.Columns.Add(value);
			// The control calls PreRemoveTabPage to approve a removal, PosRemoveTabPage after it,
			// and AddTabPage when "+" is used.
			tabControl.Click += container_Click;
			tabControl.PreRemoveTabPage = tabControl_PreRemoveTabPage;
			tabControl.PosRemoveTabPage = tabControl_PosRemoveTabPage;
			tabControl.AddTabPage = tabControl_AddTab;
			Cursor.Current = Cursors.WaitCursor;
			SuspendLayout();
			tabControl.TabPages.Clear();
			LoadUser(perseo.User);
			// The handler is subscribed after this, so the initial disable does not run
			// panelBotonEmptyAll.
			panelBoton.Enabled = false;
			panelBoton.EnabledChanged += panelBoton_EnabledChanged;
			ResumeLayout();
			Cursor.Current = Cursors.Default;
		}

		private void panelBoton_EnabledChanged(object sender, EventArgs e)
		{
			// Disabling the panel (no selection) also blanks the fields, so they never show a cell
			// that is no longer selected.
			if (!panelBoton.Enabled)
			{
				panelBotonEmptyAll();
			}
		}

		private void panelBotonEmptyAll()
		{
			// Guarded so clearing the name box and Flat box does not write empty values into the
			// still-selected cell.
			heSidoYo = true;
			textBoxNombreBoton.Text = string.Empty;
			checkBoxFlat.Checked = false;
			listViewAcciones.Items.Clear();
			heSidoYo = false;
		}

		private void FormEdit_Load(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;
			UpdatePanelEscena();
			// Ignores an nTab that is out of range, for example after scenes were removed.
			if (nTab >= 0 && nTab < tabControl.TabCount)
			{
				tabControl.SelectedIndex = nTab;
			}
		}

		/// <summary>
		/// Rebuilds every tab from user.Escenas. Each page's Name is its scene index as text ("0",
		/// "1", ...), and PreRemoveTabPage and FinDragDrop read these names back to map tabs to
		/// scenes. The "+" page is always added last, so the scene tabs are 0..Count-2 and tab
		/// index equals scene index.
		/// </summary>
		private void LoadUser(Usuario user)
		{
			heSidoYo = true;
			SuspendLayout();
			tabControl.SuspendLayout();
			tabControl.TabPages.Clear();
			int i;
			for (i = 0; i < user.Escenas.Count; i++)
			{
				Escena escena = user.Escenas[i];
				PerseoTabPage perseoTabPage = new PerseoTabPage
				{
					Name = i.ToString(),
					ImageIndex = 1,
					Text = escena.Name,
					UseVisualStyleBackColor = true
				};
				tabControl.TabPages.Insert(i, perseoTabPage);
				perseoTabPage.Click += container_Click;
				LoadEscena(i, user.Escenas[i]);
			}
			PerseoTabPage perseoTabPage2 = new PerseoTabPage
			{
				Name = "+",
				Text = string.Empty,
				ImageIndex = 0
			};
			tabControl.TabPages.Add(perseoTabPage2);
			ResumeLayout();
			tabControl.ResumeLayout();
			heSidoYo = false;
		}

		private void textBoxNombreEscena_TextChanged(object sender, EventArgs e)
		{
			if (!heSidoYo)
			{
				// Tab index is used directly as scene index; this holds because "+" is the last
				// page.
				perseo.User.Escenas[tabControl.SelectedIndex].Name = textBoxNombreEscena.Text;
				tabControl.SelectedTab.Text = textBoxNombreEscena.Text;
				buttonAplicar.Enabled = true;
			}
		}

		private void buttonAddColumn_Click(object sender, EventArgs e)
		{
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			// Inserts a new cell at the end of each row, walking from the last row up so positions
			// not yet used stay valid. Example 2x2 (cells 0..3): insert at 4, then at 2, giving
			// 0,1,N,2,3,N, a 2x3 grid.
			for (int num = escena.Filas; num > 0; num--)
			{
				escena.Celdas.Insert(num * escena.Columnas, new Celda());
			}

			escena.Columnas++;
			// The spans are clipped before the rebuild, because LoadEscena would otherwise apply
			// spans that run past the grid.
			CorregirMedidaBotones();
			UpdateEscena();
			// The indices of the selected cells no longer name the same cells.
			container_Click(this, null);
			UpdatePanelEscena();
			buttonAplicar.Enabled = true;
		}

		private void buttonDelColumn_Click(object sender, EventArgs e)
		{
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			if (escena.Columnas >= 2)
			{
				// Removes the last cell of each row, from the bottom up so earlier indices don't
				// shift. Example 2x3: removes 5, then 2. The guard above keeps at least one
				// column.
				for (int num = escena.Filas; num > 0; num--)
				{
					escena.Celdas.RemoveAt(num * escena.Columnas - 1);
				}

				escena.Columnas--;
				CorregirMedidaBotones();
				UpdateEscena();
				container_Click(this, null);
				UpdatePanelEscena();
				buttonAplicar.Enabled = true;
			}
		}

		private void buttonAddRow_Click(object sender, EventArgs e)
		{
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			// Appends one full row at the end. Existing indices keep their cells, so unlike the
			// other resize handlers the selection is not cleared.
			for (int i = 0; i < escena.Columnas; i++)
			{
				escena.Celdas.Add(new Celda());
			}

			escena.Filas++;
			CorregirMedidaBotones();
			UpdateEscena();
			UpdatePanelEscena();
			buttonAplicar.Enabled = true;
		}

		private void buttonDelRow_Click(object sender, EventArgs e)
		{
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			if (escena.Filas >= 2)
			{
				// Start index is Count - Columnas, so exactly the last row is removed. Example 3x2
				// (6 cells): removes 4 and 5.
				escena.Celdas.RemoveRange(escena.Celdas.Count - 1 - escena.Columnas + 1, escena.Columnas);
				escena.Filas--;
				CorregirMedidaBotones();
				UpdateEscena();
				container_Click(this, null);
				UpdatePanelEscena();
				buttonAplicar.Enabled = true;
			}
		}

		private void tabControl_PosRemoveTabPage(int i)
		{
			// After a removal, selects the tab before the removed one, or the first tab when tab 0
			// was removed.
			if (i > 0)
			{
				i--;
			}

			tabControl.SelectedIndex = i;
		}

		/// <summary>
		/// Returns whether the tab control may remove page i. Removal is refused while code is
		/// changing tabs, when only one scene is left, or when the user does not confirm. The
		/// quoted scene name, if any, is put into the confirmation text.
		/// </summary>
		private bool tabControl_PreRemoveTabPage(int i)
		{
			if (heSidoYo)
			{
				return false;
			}

			if (perseo.User.Escenas.Count < 2)
			{
				return false;
			}

			string text = "";
			if (!string.IsNullOrEmpty(perseo.User.Escenas[i].Name))
			{
				text = text + "\"" + perseo.User.Escenas[i].Name + "\"";
			}

			if (MessageBox.Show(string.Format(Resources.MsgBoxBorrarEscena, text), Resources.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				return false;
			}

			perseo.User.Escenas.RemoveAt(i);
			// Renumbers the page names to match the shortened scene list. The page at i is marked
			// "KO" so it is skipped, and "+" keeps its name. Example: "0","1","2","+" with i=1
			// becomes "0","KO","1","+".
			int num = 0;
			for (int j = 0; j < tabControl.TabCount; j++)
			{
				if (tabControl.TabPages[j].Name == i.ToString())
				{
					tabControl.TabPages[j].Name = "KO";
				}
				else if (tabControl.TabPages[j].Name != "+")
				{
					tabControl.TabPages[j].Name = num.ToString();
					num++;
				}
			}

			buttonAplicar.Enabled = true;
			return true;
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing to reset when the "+" page is selected, because it holds no grid.
			if (!(tabControl.SelectedTab.Name != "+"))
			{
				return;
			}

			// Controls[0] of a scene page is its TableLayoutPanel. Old selection marks on the
			// newly shown grid are cleared so they match the empty selectedButtons.
			foreach (PerseoButtonEdit control in tabControl.SelectedTab.Controls[0].Controls)
			{
				control.Selected = false;
			}

			selectedButtons.Clear();
			panelBoton.Enabled = false;
			UpdatePanelEscena();
		}

		private void UpdatePanelEscena()
		{
			if (tabControl.SelectedIndex >= 0 && !(tabControl.SelectedTab.Name == "+"))
			{
				Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
				// A scene cannot shrink below one row or one column, so the delete buttons turn
				// off at 1.
				buttonDelRow.Enabled = escena.Filas > 1;
				buttonDelColumn.Enabled = escena.Columnas > 1;
				heSidoYo = true;
				textBoxNombreEscena.Text = escena.Name;
				heSidoYo = false;
			}
		}

		/// <summary>
		/// Throws away the selected tab's grid and builds a new one from the model. New controls
		/// start unselected, so callers reselect cells afterwards when needed.
		/// </summary>
		private void UpdateEscena()
		{
			Cursor.Current = Cursors.WaitCursor;
			int selectedIndex = tabControl.SelectedIndex;
			tabControl.TabPages[selectedIndex].Controls[0].Dispose();
			tabControl.TabPages[selectedIndex].Controls.Clear();
			LoadEscena(selectedIndex, perseo.User.Escenas[selectedIndex]);
			tabControl.SelectTab(selectedIndex);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Builds the grid for one scene with rows and columns of equal percentage size. Controls
		/// are added row by row, so Controls[i] is the button for Celdas[i].
		/// </summary>
		private void LoadEscena(int index, Escena escena)
		{
			SuspendLayout();
			tabControl.SuspendLayout();
			tabControl.TabPages[index].SuspendLayout();
			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Padding = new Padding(4);
			tableLayoutPanel.ColumnCount = escena.Columnas;
			tableLayoutPanel.RowCount = escena.Filas;
			for (int i = 0; i < escena.Columnas; i++)
			{
				tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / (float)escena.Columnas));
			}

			for (int j = 0; j < escena.Filas; j++)
			{
				tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / (float)escena.Filas));
			}

			int num = 0;
			for (int k = 0; k < escena.Filas; k++)
			{
				for (int l = 0; l < escena.Columnas; l++)
				{
					PerseoButtonEdit perseoButtonEdit = new PerseoButtonEdit();
					perseoButtonEdit.Celda = escena.Celdas[k * escena.Columnas + l];
					perseoButtonEdit.Index = num++;
					perseoButtonEdit.Click += cell_Click;
					perseoButtonEdit.DoubleClick += cell_DoubleClick;
					tableLayoutPanel.Controls.Add(perseoButtonEdit, l, k);
				}
			}

			// For each cell spanning more than 1x1, hides every control it covers except its own
			// top-left, then sets the span. Example 3x3, cell 0 with Anchura 2 and Altura 2: the
			// controls at cells 1, 3 and 4 are hidden. Hidden controls stay in Controls, so index
			// positions do not shift.
			foreach (Celda c in escena.Celdas)
			{
				if (c.Anchura > 1 || c.Altura > 1)
				{
					int row = tableLayoutPanel.GetPositionFromControl(tableLayoutPanel.Controls[escena.Celdas.IndexOf(c)]).Row;
					int column = tableLayoutPanel.GetPositionFromControl(tableLayoutPanel.Controls[escena.Celdas.IndexOf(c)]).Column;
					for (int l2 = row; l2 < row + c.Altura; l2++)
					{
						for (int m = column; m < c.Anchura + column; m++)
						{
							if (l2 == row && m == column)
							{
								continue;
							}

							// GetControlFromPosition takes (column, row), which is why m comes
							// before l2.
							Control controlFromPosition = tableLayoutPanel.GetControlFromPosition(m, l2);
							if (controlFromPosition != null)
							{
								controlFromPosition.Visible = false;
							}
						}
					}

					tableLayoutPanel.SetColumnSpan(tableLayoutPanel.Controls[escena.Celdas.IndexOf(c)], c.Anchura);
					tableLayoutPanel.SetRowSpan(tableLayoutPanel.Controls[escena.Celdas.IndexOf(c)], c.Altura);
				}
			}

			// Clicking the grid background, a tab page or the tab control clears the selection
			// through container_Click.
			tableLayoutPanel.Click += container_Click;
			tabControl.TabPages[index].Controls.Add(tableLayoutPanel);
			ResumeLayout();
			tabControl.ResumeLayout();
			tabControl.TabPages[index].ResumeLayout();
		}

		private void container_Click(object sender, EventArgs e)
		{
			foreach (PerseoButtonEdit control in tabControl.SelectedTab.Controls[0].Controls)
			{
				control.Selected = false;
			}

			selectedButtons.Clear();
			panelBoton.Enabled = false;
		}

		private void cell_Click(object sender, EventArgs e)
		{
			PerseoButtonEdit perseoButtonEdit = (PerseoButtonEdit)sender;
			// With Ctrl held, a click toggles this cell in or out of the selection. A plain click
			// selects only this cell.
			if (isCtrlPressed)
			{
				if (selectedButtons.Contains(perseoButtonEdit.Index))
				{
					selectedButtons.Remove(perseoButtonEdit.Index);
					perseoButtonEdit.Selected = false;
				}
				else
				{
					selectedButtons.Add(perseoButtonEdit.Index);
					perseoButtonEdit.Selected = true;
				}
			}
			else
			{
				foreach (PerseoButtonEdit control in tabControl.SelectedTab.Controls[0].Controls)
				{
					control.Selected = false;
				}

				selectedButtons.Clear();
				selectedButtons.Add(perseoButtonEdit.Index);
				perseoButtonEdit.Selected = true;
			}

			// Deselecting the last cell with Ctrl leaves nothing selected; disabling the panel
			// then blanks it through panelBoton_EnabledChanged.
			if (selectedButtons.Count == 0)
			{
				panelBoton.Enabled = false;
				return;
			}

			panelBoton.Enabled = true;
			updatePanelBoton();
		}

		private void updatePanelBoton()
		{
			if (selectedButtons.Count != 0)
			{
				if (selectedButtons.Count == 1)
				{
					panelBotonSeleccionSimple(selectedButtons[0]);
				}
				else
				{
					panelBotonSeleccionMultiple();
				}
			}
		}

		/// <summary>
		/// Enables or disables the controls that edit one cell's name, image, style and actions.
		/// The visibility box is not among them, so it stays usable. When value is false the action
		/// list is emptied as well.
		/// </summary>
		private void panelBotonControlsEnabled(bool value)
		{
			buttonCambiarImgBoton.Enabled = value;
			labelNombreBoton.Enabled = value;
			textBoxNombreBoton.Enabled = value;
			checkBoxFlat.Enabled = value;
			labelAcciones.Enabled = value;
			listViewAcciones.Enabled = false;
			if (!value)
			{
				listViewAcciones.Items.Clear();
			}

			buttonCambiarAcciones.Enabled = value;
		}

		private void panelBotonSeleccionSimple(int index)
		{
			// A single selection can't be combined. It can be split only if the cell spans more
			// than one slot. A hidden cell's other properties stay locked until it is made
			// visible.
			_ = perseo.User.Escenas[tabControl.SelectedIndex];
			Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[index];
			heSidoYo = true;
			textBoxNombreBoton.Text = celda.Name;
			checkBoxFlat.Checked = celda.Flat;
			checkBoxOculto.Checked = !celda.Visible;
			llenarAcciones(celda);
			buttonCombina.Enabled = false;
			buttonDivide.Enabled = celda.Altura > 1 || celda.Anchura > 1;
			panelBotonControlsEnabled(celda.Visible);
			heSidoYo = false;
		}

		private void llenarAcciones(Celda celda)
		{
			listViewAcciones.Enabled = true;
			listViewAcciones.SmallImageList = (listViewAcciones.LargeImageList = imageListAcciones);
			listViewAcciones.Items.Clear();
			// A cell with no action list shows an empty list.
			if (celda.Acciones == null)
			{
				return;
			}

			foreach (Accion acciona in celda.Acciones)
			{
				// Null action names are replaced in the model itself with an empty string before
				// display.
				if (acciona.Name == null)
				{
					acciona.Name = string.Empty;
				}

				// The action Code picks the list icon by its position in imageListAcciones: -1 and
				// 0 use 0, 255 uses 2, -455 uses 3, and every other code uses 1.
				switch (acciona.Code)
				{
					default:
						listViewAcciones.Items.Add(new ListViewItem(acciona.Name, 1));
						break;
					case -1:
					case 0:
						listViewAcciones.Items.Add(new ListViewItem(acciona.Name, 0));
						break;
					case 255:
						listViewAcciones.Items.Add(new ListViewItem(acciona.Name, 2));
						break;
					case -455:
						listViewAcciones.Items.Add(new ListViewItem(acciona.Name, 3));
						break;
				}
			}
		}

		private void panelBotonSeleccionMultiple()
		{
			heSidoYo = true;
			// The Oculto box shows Indeterminate when the selected cells differ in visibility,
			// otherwise the shared value. With two or more selected the loop always runs at least
			// once.
			bool visible = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]].Visible;
			for (int i = 1; i < selectedButtons.Count; i++)
			{
				if (perseo.User.Escenas[tabControl.SelectedIndex].Celdas[selectedButtons[i]].Visible != visible)
				{
					checkBoxOculto.CheckState = CheckState.Indeterminate;
					break;
				}

				checkBoxOculto.Checked = !visible;
			}

			buttonDivide.Enabled = false;
			// Split is offered if any selected cell spans more than 1x1.
			foreach (int selectedButton in selectedButtons)
			{
				Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[selectedButton];
				if (celda.Altura != 1 || celda.Anchura != 1)
				{
					buttonDivide.Enabled = true;
					break;
				}
			}

			buttonCombina.Enabled = false;
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			List<int> list = new List<int>();
			// Combine is offered only when the selected cells, expanded to every slot they cover,
			// exactly fill the rectangle between the lowest and highest slot. Example with 3
			// columns: 0,1,3,4 fill rows 0-1 and columns 0-1, so they match. 0 and 4 give [0,4]
			// against [0,1,3,4], so they don't.
			foreach (int selectedButton2 in selectedButtons)
			{
				Celda celda2 = escena.Celdas[selectedButton2];
				for (int j = 0; j < celda2.Altura; j++)
				{
					for (int k = 0; k < celda2.Anchura; k++)
					{
						list.Add(selectedButton2 + k + j * escena.Columnas);
					}
				}
			}

			list.Sort();
			int num = list[0];
			int num2 = list[list.Count - 1];
			// If the last slot's column is left of the first slot's column, the two corners can't
			// form a rectangle, and Combine stays off.
			if (num2 % escena.Columnas >= num % escena.Columnas)
			{
				int num3 = 1 + num2 / escena.Columnas - num / escena.Columnas;
				int num4 = 1 + num2 % escena.Columnas - num % escena.Columnas;
				List<int> list2 = new List<int>();
				for (int l = 0; l < num3; l++)
				{
					for (int m = 0; m < num4; m++)
					{
						list2.Add(num + m + l * escena.Columnas);
					}
				}

				// Both lists are in ascending order (list was sorted, list2 is built row by row),
				// so an element-by-element compare is enough.
				buttonCombina.Enabled = compareSelections(list, list2);
			}

			panelBotonControlsEnabled(false);
			heSidoYo = false;
		}

		private void textBoxNombreBoton_TextChanged(object sender, EventArgs e)
		{
			if (!heSidoYo)
			{
				// Name, Flat, image and format edits apply only to the first selected cell; these
				// controls are enabled only for a single selection. The edited cell is handed back
				// to its button at the same index in the grid instead of rebuilding the scene.
				int index = selectedButtons[0];
				Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[index];
				celda.Name = textBoxNombreBoton.Text;
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[index]).Celda = celda;
				buttonAplicar.Enabled = true;
			}
		}

		private void checkBoxFlat_CheckedChanged(object sender, EventArgs e)
		{
			if (!heSidoYo)
			{
				int index = selectedButtons[0];
				Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[index];
				celda.Flat = checkBoxFlat.Checked;
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[index]).Celda = celda;
				buttonAplicar.Enabled = true;
			}
		}

		private void cambiarImgBoton_Click(object sender, EventArgs e)
		{
			int index = selectedButtons[0];
			Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[index];
			// The dialog gets the live cell, not a copy. On OK the four image and color fields are
			// copied back to it.
			FormImagen formImagen = new FormImagen();
			formImagen.celda = celda;
			if (formImagen.ShowDialog() == DialogResult.OK)
			{
				celda.IdIcono = formImagen.celda.IdIcono;
				celda.ColorIcono = formImagen.celda.ColorIcono;
				celda.ColorFondo = formImagen.celda.ColorFondo;
				celda.PathImagen = formImagen.celda.PathImagen;
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[index]).Celda = celda;
				updatePanelBoton();
				buttonAplicar.Enabled = true;
			}
			formImagen.Dispose();
		}

		private void buttonFormato_Click(object sender, EventArgs e)
		{
			int index = selectedButtons[0];
			Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[index];
			FontDialog fontDialog = new FontDialog();
			// Converts between the cell's FontEx and Font in both directions with explicit casts.
			fontDialog.Font = (Font)celda.Formato;
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				celda.Formato = (FontEx)fontDialog.Font;
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[index]).Celda = celda;
				updatePanelBoton();
				buttonAplicar.Enabled = true;
			}
		}

		private void checkBoxVisible_CheckedChanged(object sender, EventArgs e)
		{
			if (!heSidoYo)
			{
				// Applies the box to every selected cell: checked means hidden.
				foreach (int selectedButton in selectedButtons)
				{
					Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[selectedButton];
					celda.Visible = !checkBoxOculto.Checked;
					((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[selectedButton]).Celda = celda;
				}

				updatePanelBoton();
				buttonAplicar.Enabled = true;
			}
		}

		private void checkBoxOculto_CheckStateChanged(object sender, EventArgs e)
		{
			// In a multi-selection the box can be Indeterminate, and Checked is true for both
			// Checked and Indeterminate. A change between those two raises only CheckStateChanged,
			// so forwarding it here makes such changes apply too.
			checkBoxVisible_CheckedChanged(sender, e);
		}

		private void toolStripLabelOculto_Click(object sender, EventArgs e)
		{
			checkBoxOculto.Checked = !checkBoxOculto.Checked;
		}

		/// <summary>
		/// Resets each selected cell to 1x1 and replaces selectedButtons with every slot those
		/// cells covered. Example with 3 columns: cell 1 with span 2x2 becomes cells 1, 2, 4 and 5,
		/// all selected. The grid is not rebuilt here.
		/// </summary>
		private void DividirCeldas()
		{
			List<int> list = new List<int>();
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			foreach (int selectedButton in selectedButtons)
			{
				Celda celda = escena.Celdas[selectedButton];
				for (int i = 0; i < celda.Altura; i++)
				{
					for (int j = 0; j < celda.Anchura; j++)
					{
						list.Add(selectedButton + j + i * escena.Columnas);
					}
				}

				celda.Altura = 1;
				celda.Anchura = 1;
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[selectedButton]).Celda = celda;
			}

			selectedButtons = list;
		}

		private void buttonDivide_Click(object sender, EventArgs e)
		{
			DividirCeldas();
			UpdateEscena();
			// The rebuild made new buttons, so the expanded selection is marked again on them.
			foreach (int selectedButton in selectedButtons)
			{
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[selectedButton]).Selected = true;
			}

			updatePanelBoton();
			buttonAplicar.Enabled = true;
		}

		private void buttonCombina_Click(object sender, EventArgs e)
		{
			// Splitting first makes every selected cell 1x1 and puts every covered slot in
			// selectedButtons. The smallest and largest index are then the top-left and
			// bottom-right corners. Combine is enabled only for full rectangles, which makes this
			// valid.
			DividirCeldas();
			int num = int.MaxValue;
			int num2 = int.MinValue;
			foreach (int selectedButton in selectedButtons)
			{
				if (selectedButton < num)
				{
					num = selectedButton;
				}

				if (selectedButton > num2)
				{
					num2 = selectedButton;
				}
			}

			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			// Example with 3 columns, corners 1 and 5: Altura = 1 + 1 - 0 = 2, Anchura = 1 + 2 - 1
			// = 2.
			escena.Celdas[num].Altura = 1 + num2 / escena.Columnas - num / escena.Columnas;
			escena.Celdas[num].Anchura = 1 + num2 % escena.Columnas - num % escena.Columnas;
			UpdateEscena();
			selectedButtons.Clear();
			selectedButtons.Add(num);
			((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[num]).Selected = true;
			updatePanelBoton();
			buttonAplicar.Enabled = true;
		}

		/// <summary>
		/// Clips each cell's span so it ends at the last row and last column. A cell at row r can
		/// span at most Filas - r rows. Example: 3 rows, a cell at row 2 with Altura 2 gets Altura
		/// 1.
		/// </summary>
		private void CorregirMedidaBotones()
		{
			Escena escena = perseo.User.Escenas[tabControl.SelectedIndex];
			for (int i = 0; i < escena.Celdas.Count; i++)
			{
				Celda celda = escena.Celdas[i];
				int num = i / escena.Columnas;
				int num2 = i % escena.Columnas;
				if (celda.Altura > escena.Filas - num)
				{
					celda.Altura = escena.Filas - num;
				}

				if (celda.Anchura > escena.Columnas - num2)
				{
					celda.Anchura = escena.Columnas - num2;
				}
			}

			if (escena.Celdas.Count > escena.Filas * escena.Columnas)
			{
				escena.Celdas.RemoveRange(escena.Celdas.Count - 1, escena.Celdas.Count - escena.Filas * escena.Columnas);
			}
		}

		private void buttonAplicar_Click(object sender, EventArgs e)
		{
			// Saves without closing and keeps the current tab for the next opening.
			nTab = tabControl.SelectedIndex;
			Cursor.Current = Cursors.WaitCursor;
			perseo.User.Save(Perseo.FILE_USER);
			buttonAplicar.Enabled = false;
			Cursor.Current = Cursors.Default;
		}

		private void buttonCancelar_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void buttonAceptar_Click(object sender, EventArgs e)
		{
			// Reached from buttonGuardar and from F11. Saves, then closes with OK.
			nTab = tabControl.SelectedIndex;
			Cursor.Current = Cursors.WaitCursor;
			perseo.User.Save(Perseo.FILE_USER);
			base.DialogResult = DialogResult.OK;
		}

		private bool compareSelections(List<int> a, List<int> b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}

			for (int i = 0; i < a.Count; i++)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// F11 works from anywhere in the form because KeyPreview is on.
		/// </summary>
		private void FormEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control)
			{
				isCtrlPressed = true;
			}

			if (e.KeyCode == Keys.F11)
			{
				buttonAceptar_Click(this, null);
			}
		}

		private void FormEdit_KeyUp(object sender, KeyEventArgs e)
		{
			// Any key release clears the flag, not only releasing Ctrl.
			isCtrlPressed = false;
		}

		private void buttonCambiarAcciones_Click(object sender, EventArgs e)
		{
			CambiarAcciones();
		}

		private void tabControl_DragDrop(object sender, DragEventArgs e)
		{
			FinDragDrop();
		}

		private void tabControl_DragLeave(object sender, EventArgs e)
		{
			FinDragDrop();
		}

		/// <summary>
		/// Runs after a tab drag. Tab order is now the new scene order, and each page's Name still
		/// holds that scene's old index. The scene list is rebuilt in tab order and the pages are
		/// renamed to their new positions. Apply is enabled if anything moved. Example: pages
		/// "1","0" give [old 1, old 0] and are renamed "0","1".
		/// </summary>
		private void FinDragDrop()
		{
			heSidoYo = true;
			List<Escena> list = new List<Escena>();
			for (int i = 0; i < tabControl.TabPages.Count; i++)
			{
				int num = int.Parse(tabControl.TabPages[i].Name);
				list.Add(perseo.User.Escenas[num]);
				if (i != num)
				{
					buttonAplicar.Enabled = true;
				}

				tabControl.TabPages[i].Name = i.ToString();
			}

			perseo.User.Escenas.Clear();
			perseo.User.Escenas = list;
			PerseoTabPage perseoTabPage = new PerseoTabPage
			{
				Name = "+",
				Text = string.Empty,
				ImageIndex = 0
			};
			// The "+" page was removed in DragEnter so int.Parse above never sees "+". It is added
			// back last here.
			tabControl.TabPages.Add(perseoTabPage);
			UpdatePanelEscena();
			heSidoYo = false;
		}

		private void tabControl_DragEnter(object sender, DragEventArgs e)
		{
			// Takes "+" out for the duration of a drag, so it can't be moved and isn't parsed as a
			// scene index.
			tabControl.TabPages.RemoveByKey("+");
		}

		/// <summary>
		/// Called by the tab control when "+" is used. It first moves the selection off "+" to the
		/// last scene tab, then adds a blank scene, a copy of an existing scene (name plus a
		/// suffix), or a scene chosen from FormSelectTipoElem.
		/// </summary>
		private void tabControl_AddTab()
		{
			heSidoYo = true;
			tabControl.SelectedIndex = tabControl.TabPages.Count - 2;
			FormEditAddTab formEditAddTab = new FormEditAddTab();
			if (formEditAddTab.ShowDialog() == DialogResult.OK)
			{
				switch (formEditAddTab.Value)
				{
					case "NEW":
						AddNewEscena(Escena.Default());
						break;
					case "COPY":
					{
						Escena nuevaEscena = perseo.User.Escenas[formEditAddTab.NEscena].Clone();
						nuevaEscena.Name = nuevaEscena.Name + " - " + Resources.SceneCopy;
						AddNewEscena(nuevaEscena);
						break;
					}
					case "DB":
					{
						FormSelectTipoElem obj = new FormSelectTipoElem
						{
							mode = STATE.SELECT_ESCENA
						};
						if (obj.ShowDialog() == DialogResult.OK)
						{
							AddNewEscena(obj.selectedEscena);
						}
						break;
					}
				}
			}

			heSidoYo = false;
		}

		private void linkLabelEjecucion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// FormEjecucion takes 1-based scene and cell numbers. The link sits in panelBoton,
			// which is enabled only when a cell is selected.
			new FormEjecucion
			{
				NEscena = tabControl.SelectedIndex + 1,
				NCelda = selectedButtons[0] + 1
			}.ShowDialog();
		}

		private void PanelBoton_MouseClick(object sender, MouseEventArgs e)
		{
			// GetChildAtPoint checks whether the click was over the action list; only a single
			// selection opens the action editor.
			Control childAtPoint = panelBoton.GetChildAtPoint(e.Location);
			if (childAtPoint != null && childAtPoint.Name == "listViewAcciones" && selectedButtons.Count == 1)
			{
				CambiarAcciones();
			}
		}

		/// <summary>
		/// The dialog edits a clone, so cancelling leaves the cell untouched. On OK the clone
		/// replaces the cell object in the scene's list.
		/// </summary>
		private void CambiarAcciones()
		{
			Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]];
			FormAcciones formAcciones = new FormAcciones();
			formAcciones.celda = celda.Clone();
			if (formAcciones.ShowDialog() == DialogResult.OK)
			{
				perseo.User.Escenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]] = formAcciones.celda;
				updatePanelBoton();
				buttonAplicar.Enabled = true;
			}
			formAcciones.Dispose();
		}

		private void cell_DoubleClick(object sender, EventArgs e)
		{
			// Double-click always edits exactly one cell. isCtrlPressed is cleared before the
			// modal dialog opens, since the form gets no KeyUp while the dialog has focus.
			PerseoButtonEdit perseoButtonEdit = (PerseoButtonEdit)sender;
			foreach (PerseoButtonEdit control in tabControl.SelectedTab.Controls[0].Controls)
			{
				control.Selected = false;
			}

			selectedButtons.Clear();
			selectedButtons.Add(perseoButtonEdit.Index);
			perseoButtonEdit.Selected = true;
			isCtrlPressed = false;
			CambiarAcciones();
		}

		private void ListViewAcciones_Click(object sender, EventArgs e)
		{
			CambiarAcciones();
		}

		/// <summary>
		/// Appends a scene and a matching tab just before "+". The new page's Name is the index "+"
		/// had, which is also the new scene's index. Example: with 3 scenes, the pages
		/// "0","1","2","+" get "3" inserted at position 3.
		/// </summary>
		private void AddNewEscena(Escena nuevaEscena)
		{
			heSidoYo = true;
			tabControl.SelectedIndex = tabControl.TabPages.Count - 2;
			perseo.User.Escenas.Add(nuevaEscena);
			PerseoTabPage perseoTabPage = new PerseoTabPage
			{
				Name = (tabControl.TabPages.Count - 1).ToString(),
				Text = perseo.User.Escenas[perseo.User.Escenas.Count - 1].Name,
				ImageIndex = 1,
				UseVisualStyleBackColor = true
			};
			tabControl.TabPages.Insert(tabControl.TabPages.Count - 1, perseoTabPage);
			perseoTabPage.Click += container_Click;
			LoadEscena(perseo.User.Escenas.Count - 1, perseo.User.Escenas[perseo.User.Escenas.Count - 1]);
			tabControl.SelectTab(perseo.User.Escenas.Count - 1);
			buttonAplicar.Enabled = true;
			heSidoYo = false;
		}

		private void buttonDB_Click(object sender, EventArgs e)
		{
			FormSelectTipoElem formSelectTipoElem = new FormSelectTipoElem();
			// Copies a catalogue entry into the first selected cell.
			if (formSelectTipoElem.ShowDialog() == DialogResult.OK)
			{
				// The cell takes the catalogue button's name, look and actions, and keeps its own
				// span.
				int index = selectedButtons[0];
				Celda celda = perseo.User.Escenas[tabControl.SelectedIndex].Celdas[index];
				Celda boton = formSelectTipoElem.selectedBoton;
				celda.Name = boton.Name;
				celda.IdIcono = boton.IdIcono;
				celda.ColorIcono = boton.ColorIcono;
				celda.ColorFondo = boton.ColorFondo;
				celda.PathImagen = boton.PathImagen;
				celda.Flat = boton.Flat;
				celda.Formato = boton.Formato;
				celda.Acciones = boton.Acciones;
				((PerseoButtonEdit)((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[index]).Celda = celda;
				updatePanelBoton();
				buttonAplicar.Enabled = true;
			}
		}

		private void buttonAddDevice_Click(object sender, EventArgs e)
		{
			// Same as the "DB" choice of tabControl_AddTab: adds a scene picked in
			// FormSelectTipoElem.
			FormSelectTipoElem formSelectTipoElem = new FormSelectTipoElem();
			formSelectTipoElem.mode = STATE.SELECT_ESCENA;
			if (formSelectTipoElem.ShowDialog() == DialogResult.OK)
			{
				AddNewEscena(formSelectTipoElem.selectedEscena);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: creates the controls, loads resources and wires every event handler,
		/// including both CheckedChanged and CheckStateChanged of checkBoxOculto and buttonGuardar
		/// to buttonAceptar_Click.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormEdit));
			splitContainer = new SplitContainer();
			buttonAddDevice = new Button();
			panelEscena = new Panel();
			buttonDelRow = new Button();
			buttonAddRow = new Button();
			buttonDelColumn = new Button();
			buttonAddColumn = new Button();
			labelNombreEscena = new Label();
			labelFilas = new Label();
			labelColumnas = new Label();
			textBoxNombreEscena = new TextBox();
			labelPanelEscena = new Label();
			panelBoton = new Panel();
			panelSep0 = new Panel();
			buttonDB = new Button();
			buttonFormato = new Button();
			linkLabelEjecucion = new LinkLabel();
			panelSep1 = new Panel();
			buttonDivide = new Button();
			buttonCombina = new Button();
			buttonCambiarImgBoton = new Button();
			checkBoxOculto = new CheckBox();
			buttonCambiarAcciones = new Button();
			labelAcciones = new Label();
			listViewAcciones = new ListView();
			checkBoxFlat = new CheckBox();
			buttonExportarBoton = new Button();
			buttonImportarBoton = new Button();
			labelNombreBoton = new Label();
			textBoxNombreBoton = new TextBox();
			labelPanelBoton = new Label();
			panelScroll = new Panel();
			panel = new Panel();
			tabControl = new PerseoTabControl();
			imageListAddTab = new ImageList(components);
			buttonCancelar = new Button();
			buttonGuardar = new Button();
			buttonAplicar = new Button();
			imageListAcciones = new ImageList(components);
			labelInfo = new Label();
			((ISupportInitialize)splitContainer).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			panelEscena.SuspendLayout();
			panelBoton.SuspendLayout();
			panel.SuspendLayout();
			SuspendLayout();
			componentResourceManager.ApplyResources(splitContainer, "splitContainer");
			splitContainer.FixedPanel = FixedPanel.Panel1;
			splitContainer.Name = "splitContainer";
			componentResourceManager.ApplyResources(splitContainer.Panel1, "splitContainer.Panel1");
			splitContainer.Panel1.Controls.Add(buttonAddDevice);
			splitContainer.Panel1.Controls.Add(panelEscena);
			splitContainer.Panel1.Controls.Add(panelBoton);
			splitContainer.Panel1.Controls.Add(panelScroll);
			splitContainer.Panel2.Controls.Add(panel);
			componentResourceManager.ApplyResources(buttonAddDevice, "buttonAddDevice");
			buttonAddDevice.Name = "buttonAddDevice";
			buttonAddDevice.UseVisualStyleBackColor = true;
			buttonAddDevice.Click += buttonAddDevice_Click;
			componentResourceManager.ApplyResources(panelEscena, "panelEscena");
			panelEscena.BackColor = SystemColors.Control;
			panelEscena.BorderStyle = BorderStyle.FixedSingle;
			panelEscena.Controls.Add(buttonDelRow);
			panelEscena.Controls.Add(buttonAddRow);
			panelEscena.Controls.Add(buttonDelColumn);
			panelEscena.Controls.Add(buttonAddColumn);
			panelEscena.Controls.Add(labelNombreEscena);
			panelEscena.Controls.Add(labelFilas);
			panelEscena.Controls.Add(labelColumnas);
			panelEscena.Controls.Add(textBoxNombreEscena);
			panelEscena.Controls.Add(labelPanelEscena);
			panelEscena.Name = "panelEscena";
			componentResourceManager.ApplyResources(buttonDelRow, "buttonDelRow");
			buttonDelRow.Name = "buttonDelRow";
			buttonDelRow.UseVisualStyleBackColor = true;
			buttonDelRow.Click += buttonDelRow_Click;
			componentResourceManager.ApplyResources(buttonAddRow, "buttonAddRow");
			buttonAddRow.Name = "buttonAddRow";
			buttonAddRow.UseVisualStyleBackColor = true;
			buttonAddRow.Click += buttonAddRow_Click;
			componentResourceManager.ApplyResources(buttonDelColumn, "buttonDelColumn");
			buttonDelColumn.Name = "buttonDelColumn";
			buttonDelColumn.UseVisualStyleBackColor = true;
			buttonDelColumn.Click += buttonDelColumn_Click;
			componentResourceManager.ApplyResources(buttonAddColumn, "buttonAddColumn");
			buttonAddColumn.Name = "buttonAddColumn";
			buttonAddColumn.UseVisualStyleBackColor = true;
			buttonAddColumn.Click += buttonAddColumn_Click;
			componentResourceManager.ApplyResources(labelNombreEscena, "labelNombreEscena");
			labelNombreEscena.Name = "labelNombreEscena";
			componentResourceManager.ApplyResources(labelFilas, "labelFilas");
			labelFilas.Name = "labelFilas";
			componentResourceManager.ApplyResources(labelColumnas, "labelColumnas");
			labelColumnas.Name = "labelColumnas";
			componentResourceManager.ApplyResources(textBoxNombreEscena, "textBoxNombreEscena");
			textBoxNombreEscena.Name = "textBoxNombreEscena";
			textBoxNombreEscena.TextChanged += textBoxNombreEscena_TextChanged;
			labelPanelEscena.BackColor = SystemColors.ControlLight;
			componentResourceManager.ApplyResources(labelPanelEscena, "labelPanelEscena");
			labelPanelEscena.Name = "labelPanelEscena";
			componentResourceManager.ApplyResources(panelBoton, "panelBoton");
			panelBoton.BackColor = SystemColors.Control;
			panelBoton.BorderStyle = BorderStyle.FixedSingle;
			panelBoton.Controls.Add(panelSep0);
			panelBoton.Controls.Add(buttonDB);
			panelBoton.Controls.Add(buttonFormato);
			panelBoton.Controls.Add(linkLabelEjecucion);
			panelBoton.Controls.Add(panelSep1);
			panelBoton.Controls.Add(buttonDivide);
			panelBoton.Controls.Add(buttonCombina);
			panelBoton.Controls.Add(buttonCambiarImgBoton);
			panelBoton.Controls.Add(checkBoxOculto);
			panelBoton.Controls.Add(buttonCambiarAcciones);
			panelBoton.Controls.Add(labelAcciones);
			panelBoton.Controls.Add(listViewAcciones);
			panelBoton.Controls.Add(checkBoxFlat);
			panelBoton.Controls.Add(buttonExportarBoton);
			panelBoton.Controls.Add(buttonImportarBoton);
			panelBoton.Controls.Add(labelNombreBoton);
			panelBoton.Controls.Add(textBoxNombreBoton);
			panelBoton.Controls.Add(labelPanelBoton);
			panelBoton.Name = "panelBoton";
			panelBoton.MouseClick += PanelBoton_MouseClick;
			panelSep0.BackColor = Color.Gray;
			componentResourceManager.ApplyResources(panelSep0, "panelSep0");
			panelSep0.Name = "panelSep0";
			componentResourceManager.ApplyResources(buttonDB, "buttonDB");
			buttonDB.Name = "buttonDB";
			buttonDB.UseVisualStyleBackColor = true;
			buttonDB.Click += buttonDB_Click;
			componentResourceManager.ApplyResources(buttonFormato, "buttonFormato");
			buttonFormato.Name = "buttonFormato";
			buttonFormato.UseVisualStyleBackColor = true;
			buttonFormato.Click += buttonFormato_Click;
			componentResourceManager.ApplyResources(linkLabelEjecucion, "linkLabelEjecucion");
			linkLabelEjecucion.Name = "linkLabelEjecucion";
			linkLabelEjecucion.TabStop = true;
			linkLabelEjecucion.LinkClicked += linkLabelEjecucion_LinkClicked;
			panelSep1.BackColor = Color.Gray;
			componentResourceManager.ApplyResources(panelSep1, "panelSep1");
			panelSep1.Name = "panelSep1";
			componentResourceManager.ApplyResources(buttonDivide, "buttonDivide");
			buttonDivide.Name = "buttonDivide";
			buttonDivide.UseVisualStyleBackColor = true;
			buttonDivide.Click += buttonDivide_Click;
			componentResourceManager.ApplyResources(buttonCombina, "buttonCombina");
			buttonCombina.Name = "buttonCombina";
			buttonCombina.UseVisualStyleBackColor = true;
			buttonCombina.Click += buttonCombina_Click;
			componentResourceManager.ApplyResources(buttonCambiarImgBoton, "buttonCambiarImgBoton");
			buttonCambiarImgBoton.Name = "buttonCambiarImgBoton";
			buttonCambiarImgBoton.UseVisualStyleBackColor = true;
			buttonCambiarImgBoton.Click += cambiarImgBoton_Click;
			componentResourceManager.ApplyResources(checkBoxOculto, "checkBoxOculto");
			checkBoxOculto.BackColor = Color.Transparent;
			checkBoxOculto.FlatAppearance.CheckedBackColor = Color.Black;
			checkBoxOculto.Name = "checkBoxOculto";
			checkBoxOculto.UseVisualStyleBackColor = false;
			checkBoxOculto.CheckedChanged += checkBoxVisible_CheckedChanged;
			checkBoxOculto.CheckStateChanged += checkBoxOculto_CheckStateChanged;
			componentResourceManager.ApplyResources(buttonCambiarAcciones, "buttonCambiarAcciones");
			buttonCambiarAcciones.Name = "buttonCambiarAcciones";
			buttonCambiarAcciones.UseVisualStyleBackColor = true;
			buttonCambiarAcciones.Click += buttonCambiarAcciones_Click;
			componentResourceManager.ApplyResources(labelAcciones, "labelAcciones");
			labelAcciones.Name = "labelAcciones";
			componentResourceManager.ApplyResources(listViewAcciones, "listViewAcciones");
			listViewAcciones.HideSelection = false;
			listViewAcciones.Name = "listViewAcciones";
			listViewAcciones.UseCompatibleStateImageBehavior = false;
			listViewAcciones.Click += ListViewAcciones_Click;
			componentResourceManager.ApplyResources(checkBoxFlat, "checkBoxFlat");
			checkBoxFlat.FlatAppearance.CheckedBackColor = Color.Black;
			checkBoxFlat.Name = "checkBoxFlat";
			checkBoxFlat.UseVisualStyleBackColor = true;
			checkBoxFlat.CheckedChanged += checkBoxFlat_CheckedChanged;
			componentResourceManager.ApplyResources(buttonExportarBoton, "buttonExportarBoton");
			buttonExportarBoton.Name = "buttonExportarBoton";
			buttonExportarBoton.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(buttonImportarBoton, "buttonImportarBoton");
			buttonImportarBoton.Name = "buttonImportarBoton";
			buttonImportarBoton.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(labelNombreBoton, "labelNombreBoton");
			labelNombreBoton.Name = "labelNombreBoton";
			componentResourceManager.ApplyResources(textBoxNombreBoton, "textBoxNombreBoton");
			textBoxNombreBoton.Name = "textBoxNombreBoton";
			textBoxNombreBoton.TextChanged += textBoxNombreBoton_TextChanged;
			labelPanelBoton.BackColor = SystemColors.ControlLight;
			componentResourceManager.ApplyResources(labelPanelBoton, "labelPanelBoton");
			labelPanelBoton.Name = "labelPanelBoton";
			componentResourceManager.ApplyResources(panelScroll, "panelScroll");
			panelScroll.Name = "panelScroll";
			panel.Controls.Add(tabControl);
			componentResourceManager.ApplyResources(panel, "panel");
			panel.Name = "panel";
			tabControl.AllowDrop = true;
			componentResourceManager.ApplyResources(tabControl, "tabControl");
			tabControl.ImageList = imageListAddTab;
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.SizeMode = TabSizeMode.FillToRight;
			tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
			tabControl.DragDrop += tabControl_DragDrop;
			tabControl.DragEnter += tabControl_DragEnter;
			tabControl.DragLeave += tabControl_DragLeave;
			imageListAddTab.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListAddTab.ImageStream");
			imageListAddTab.TransparentColor = Color.Transparent;
			imageListAddTab.Images.SetKeyName(0, "new");
			imageListAddTab.Images.SetKeyName(1, "close");
			imageListAddTab.Images.SetKeyName(2, "null");
			componentResourceManager.ApplyResources(buttonCancelar, "buttonCancelar");
			buttonCancelar.Name = "buttonCancelar";
			buttonCancelar.UseVisualStyleBackColor = true;
			buttonCancelar.Click += buttonCancelar_Click;
			componentResourceManager.ApplyResources(buttonGuardar, "buttonGuardar");
			buttonGuardar.Name = "buttonGuardar";
			buttonGuardar.UseVisualStyleBackColor = true;
			buttonGuardar.Click += buttonAceptar_Click;
			componentResourceManager.ApplyResources(buttonAplicar, "buttonAplicar");
			buttonAplicar.Name = "buttonAplicar";
			buttonAplicar.UseVisualStyleBackColor = true;
			buttonAplicar.Click += buttonAplicar_Click;
			imageListAcciones.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListAcciones.ImageStream");
			imageListAcciones.TransparentColor = Color.Transparent;
			imageListAcciones.Images.SetKeyName(0, "ir.png");
			imageListAcciones.Images.SetKeyName(1, "rf.png");
			imageListAcciones.Images.SetKeyName(2, "wait.png");
			imageListAcciones.Images.SetKeyName(3, "SiemensKNX.png");
			imageListAcciones.Images.SetKeyName(4, "ir-negro.png");
			imageListAcciones.Images.SetKeyName(5, "rf-negro.png");
			imageListAcciones.Images.SetKeyName(6, "wait-negro.png");
			imageListAcciones.Images.SetKeyName(7, "ir-rojo.png");
			imageListAcciones.Images.SetKeyName(8, "rf-azul.png");
			imageListAcciones.Images.SetKeyName(9, "wait-negro.png");
			componentResourceManager.ApplyResources(labelInfo, "labelInfo");
			labelInfo.Name = "labelInfo";
			AutoScaleMode = AutoScaleMode.None;
			componentResourceManager.ApplyResources(this, "$this");
			Controls.Add(buttonAplicar);
			Controls.Add(buttonGuardar);
			Controls.Add(buttonCancelar);
			Controls.Add(splitContainer);
			Controls.Add(labelInfo);
			DoubleBuffered = true;
			KeyPreview = true;
			Name = "FormEdit";
			ShowInTaskbar = false;
			Load += FormEdit_Load;
			KeyDown += FormEdit_KeyDown;
			KeyUp += FormEdit_KeyUp;
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer).EndInit();
			splitContainer.ResumeLayout(false);
			panelEscena.ResumeLayout(false);
			panelEscena.PerformLayout();
			panelBoton.ResumeLayout(false);
			panelBoton.PerformLayout();
			panel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
