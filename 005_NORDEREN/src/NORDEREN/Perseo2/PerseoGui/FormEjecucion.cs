/*
 * A read-only dialog showing the command line that runs PerseoCmd.exe, from the program's folder,
 * with -p and the two numbers.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// Shows the PerseoCmd command line that presses cell NCelda of scene NEscena (both from 1).
  /// </summary>
  public class FormEjecucion : Form {
    /// <summary>
    /// Read-only but selectable, so the line can be copied.
    /// </summary>
    private readonly TextBox textBoxComando = new TextBox { ReadOnly = true, Left = 12, Top = 36, Width = 460, Name = "textBoxComando" };

    public int NEscena { get; set; }
    public int NCelda { get; set; }

    public FormEjecucion() {
      Text = Properties.Resources.AppName;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = MinimizeBox = false;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(484, 104);
      var label = new Label { Text = "Para pulsar esta tecla desde otro programa, ejecuta:", Left = 12, Top = 12, Width = 460 };
      var buttonOK = new Button { Text = "Aceptar", Left = 392, Top = 68, Width = 80, DialogResult = DialogResult.OK };
      Controls.AddRange(new Control[] { label, textBoxComando, buttonOK });
      AcceptButton = buttonOK;
      // Built on Load, so the NEscena and NCelda set after construction are the ones used; e.g. 1
      // and 2 give "<folder>\PerseoCmd.exe" -p 1 2, with the path quoted so that spaces in it
      // survive.
      Load += (s, e) => textBoxComando.Text = string.Format("\"{0}\" -p {1} {2}",
        Path.Combine(Application.StartupPath, "PerseoCmd.exe"), NEscena, NCelda);
    }
  }
}
