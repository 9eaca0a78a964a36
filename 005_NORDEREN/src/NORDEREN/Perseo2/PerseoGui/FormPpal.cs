/*
 * Builds the main window from Perseo.Instance.User. LoadUser rebuilds the tabs, one per scene,
 * each holding the grid that LoadEscena lays out from the scene's cells. After scene editing or an
 * import, the user is reloaded through Perseo and the tabs are rebuilt, so the window shows what
 * Perseo then holds. The language menu sets Lang.Current. Closing the window closes the Bj254
 * adapter, and WndProc brings the window forward on Program.WM_SHOWME.
 */
using NORDEREN.Perseo2.libbj254;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// Main window: a tab per scene of the user, each a grid of PerseoButton laid out as the scene
  /// editor lays out its cells, and a menu to edit the scenes, import or export the user and
  /// choose the language.
  /// </summary>
  public class FormPpal : Form {
    private readonly MenuStrip menuStrip = new MenuStrip { Name = "menuStrip" };
    private readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill, Name = "tabControl" };
    private readonly ToolStripMenuItem menuIdioma = new ToolStripMenuItem("Idioma") { Name = "menuIdioma" };

    public FormPpal() {
      Text = Resources.AppName;
      ClientSize = new System.Drawing.Size(800, 600);
      var menuArchivo = new ToolStripMenuItem("Archivo") { Name = "menuArchivo" };
      menuArchivo.DropDownItems.Add(new ToolStripMenuItem("Importar...", null, menuImportar_Click) { Name = "menuImportar" });
      menuArchivo.DropDownItems.Add(new ToolStripMenuItem("Exportar...", null, menuExportar_Click) { Name = "menuExportar" });
      menuArchivo.DropDownItems.Add(new ToolStripMenuItem("Salir", null, (s, e) => Close()) { Name = "menuSalir" });
      var menuEditar = new ToolStripMenuItem("Editar escenas", null, menuEditar_Click) { Name = "menuEditar", ShortcutKeys = Keys.F2 };
      foreach (KeyValuePair<string, string> lang in Lang.Availaible) {
        // Each language item is named by its key, which menuIdioma_Click passes to Lang.Current;
        // only the current language starts checked.
        menuIdioma.DropDownItems.Add(new ToolStripMenuItem(lang.Value, null, menuIdioma_Click) { Name = lang.Key, Checked = lang.Key == Lang.Current });
      }
      menuStrip.Items.AddRange(new ToolStripItem[] { menuArchivo, menuEditar, menuIdioma });
      Controls.Add(tabControl);
      Controls.Add(menuStrip);
      MainMenuStrip = menuStrip;
      LoadUser(0);
      FormClosing += (s, e) => Bj254.Instance.Close();
    }

    private void LoadUser(int nTab) {
      // Layout is held while every page is rebuilt, so the grids are not laid out page by page.
      SuspendLayout();
      // A button of a cleared page must not keep the focus: Mono would hand it to the emptied
      // TabControl, which throws.
      ActiveControl = tabControl;
      tabControl.TabPages.Clear();
      foreach (Escena escena in Perseo.Instance.User.Escenas) {
        var page = new TabPage(escena.Name) { UseVisualStyleBackColor = true };
        page.Controls.Add(LoadEscena(escena));
        tabControl.TabPages.Add(page);
      }
      // An index outside the new tabs, e.g. -1 or one past a removed scene, leaves the
      // TabControl's own selection.
      if (nTab >= 0 && nTab < tabControl.TabCount) {
        tabControl.SelectedIndex = nTab;
      }
      ResumeLayout();
    }

    /// <summary>
    /// Columnas x Filas equal shares; a merged cell spans Anchura x Altura and the cells it covers
    /// are hidden.
    /// </summary>
    private TableLayoutPanel LoadEscena(Escena escena) {
      var tableLayoutPanel = new TableLayoutPanel {
        Dock = DockStyle.Fill,
        Padding = new Padding(4),
        ColumnCount = escena.Columnas,
        RowCount = escena.Filas
      };
      // Each column gets an equal percentage, e.g. 3 columns get 33.33 each; rows are shared the
      // same way.
      for (int i = 0; i < escena.Columnas; i++) {
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / escena.Columnas));
      }
      for (int j = 0; j < escena.Filas; j++) {
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / escena.Filas));
      }
      // The loops read Filas x Columnas cells row by row, so Celdas must hold at least that many.
      // The cell at row k, column l is index k * Columnas + l, e.g. row 1, column 2 of a 4-column
      // scene is 6.
      var buttons = new PerseoButton[escena.Celdas.Count];
      for (int k = 0; k < escena.Filas; k++) {
        for (int l = 0; l < escena.Columnas; l++) {
          int index = k * escena.Columnas + l;
          buttons[index] = new PerseoButton { Celda = escena.Celdas[index] };
          tableLayoutPanel.Controls.Add(buttons[index], l, k);
        }
      }
      // A second pass is needed because a merged cell hides buttons to its right and below it,
      // which the first pass creates later.
      for (int k = 0; k < escena.Filas; k++) {
        for (int l = 0; l < escena.Columnas; l++) {
          Celda celda = escena.Celdas[k * escena.Columnas + l];
          if (celda.Anchura <= 1 && celda.Altura <= 1) {
            continue;
          }
          // E.g. Anchura 2 and Altura 2 at (0,0) hide (0,1), (1,0) and (1,1); the loops stop at
          // the last row and column, so a span past the edge hides only the buttons that exist.
          for (int row = k; row < k + celda.Altura && row < escena.Filas; row++) {
            for (int column = l; column < l + celda.Anchura && column < escena.Columnas; column++) {
              if (row != k || column != l) {
                buttons[row * escena.Columnas + column].Visible = false;
              }
            }
          }
          // The spans let the kept button cover the area of the hidden ones.
          tableLayoutPanel.SetColumnSpan(buttons[k * escena.Columnas + l], celda.Anchura);
          tableLayoutPanel.SetRowSpan(buttons[k * escena.Columnas + l], celda.Altura);
        }
      }
      return tableLayoutPanel;
    }

    private void menuEditar_Click(object sender, EventArgs e) {
      // The editor starts on the shown tab and may change nTab, which then picks the tab shown
      // after the rebuild.
      var formEdit = new FormEdit { nTab = tabControl.SelectedIndex };
      formEdit.ShowDialog(this);
      // Cancel leaves the edits in memory only: the user is read again from its file.
      Perseo.Instance.Reload();
      LoadUser(formEdit.nTab);
    }

    private void menuImportar_Click(object sender, EventArgs e) {
      using (var dialog = new OpenFileDialog { Filter = Resources.FiltroExportar }) {
        if (dialog.ShowDialog(this) != DialogResult.OK) {
          return;
        }
        try {
          // Import, reload and rebuild share one try, so a failure in any of them ends in the same
          // message.
          Perseo.Instance.User.Import(dialog.FileName);
          Perseo.Instance.Reload();
          LoadUser(0);
        } catch {
          MessageBox.Show(Resources.MsgBoxErrorImportar, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void menuExportar_Click(object sender, EventArgs e) {
      using (var dialog = new SaveFileDialog { Filter = Resources.FiltroExportar }) {
        if (dialog.ShowDialog(this) != DialogResult.OK) {
          return;
        }
        try {
          Perseo.Instance.User.Export(dialog.FileName);
        } catch {
          MessageBox.Show(Resources.MsgBoxErrorExportar, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void menuIdioma_Click(object sender, EventArgs e) {
      var item = (ToolStripMenuItem)sender;
      // The item's Name is the language key set when the menu was built; the loop then checks only
      // the clicked item.
      Lang.Current = item.Name;
      foreach (ToolStripMenuItem other in menuIdioma.DropDownItems) {
        other.Checked = other == item;
      }
    }

    protected override void WndProc(ref Message m) {
      // On Program.WM_SHOWME the window is restored if minimized and then activated; every
      // message, this one too, still reaches base.WndProc.
      if (m.Msg == Program.WM_SHOWME) {
        if (WindowState == FormWindowState.Minimized) {
          WindowState = FormWindowState.Normal;
        }
        Activate();
      }
      base.WndProc(ref m);
    }
  }
}
