/*
 * A tester window: AddButton stacks one button per Bj254 call, and each click writes the call's
 * name and its result, or "error", into labelResultado.
 */
using NORDEREN.Perseo2.libbj254;
using System;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui.src.gui {
  /// <summary>
  /// Tester mode (PerseoGui.exe --init): the adapter calls that the rest of the program does not
  /// make, a button each, with the result shown in the window.
  /// </summary>
  public class FormAdvanced : Form {
    private readonly Label labelResultado = new Label { Left = 12, Top = 200, Width = 300, Height = 40, Name = "labelResultado" };
    /// <summary>
    /// Its range of 0 to 255 keeps the cast to byte in UserWrite within bounds.
    /// </summary>
    private readonly NumericUpDown numericUsuario = new NumericUpDown { Minimum = 0, Maximum = 255, Left = 166, Top = 102, Width = 146, Name = "numericUsuario" };
    /// <summary>
    /// Top of the next button: each AddButton moves it 30 down, so the six buttons sit at 12 to
    /// 162, above the label at 200.
    /// </summary>
    private int top = 12;

    public FormAdvanced() {
      Text = Properties.Resources.AppName + " - Tester";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      ClientSize = new System.Drawing.Size(324, 250);
      AddButton("Connected", "buttonConnected", () => Bj254.Instance.Connected.ToString());
      AddButton("Version", "buttonVersion", () => Bj254.Instance.Version().ToString());
      AddButton("UserRead", "buttonUserRead", () => Bj254.Instance.UserRead().ToString());
      AddButton("UserWrite", "buttonUserWrite", () => {
        Bj254.Instance.UserWrite((byte)numericUsuario.Value);
        return numericUsuario.Value.ToString();
      });
      // Calls that return nothing report "OK" once they return without throwing.
      AddButton("BootloaderReboot", "buttonBootloaderReboot", () => { Bj254.Instance.BootloaderReboot(); return "OK"; });
      AddButton("NormalReboot", "buttonNormalReboot", () => { Bj254.Instance.NormalReboot(); return "OK"; });
      Controls.Add(numericUsuario);
      Controls.Add(labelResultado);
      // Closing the tester closes the adapter connection.
      FormClosing += (s, e) => Bj254.Instance.Close();
    }

    private void AddButton(string text, string name, Func<string> call) {
      var button = new Button { Text = text, Name = name, Left = 12, Top = top, Width = 146 };
      top += 30;
      button.Click += (s, e) => {
        // Any exception from the call is caught: the label then reads e.g. "Version: error", and
        // the text from Program.MsjError is shown in a message box.
        try {
          labelResultado.Text = text + ": " + call();
        } catch (Exception ex) {
          labelResultado.Text = text + ": error";
          MessageBox.Show(Program.MsjError(ex), "NORDEREN Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      };
      Controls.Add(button);
    }
  }
}
