/*
 * A modal choice of how to add a scene. The radio buttons pick the kind, and the combo lists the
 * user's scenes in the order of Perseo.Instance.User.Escenas. Only the OK click copies the choice
 * into Value and NEscena, so after Cancel Value stays null.
 */
using NORDEREN.Perseo2.libperseo;
using System;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// How a new scene starts: Value is "NEW" (a blank scene), "COPY" (a copy of scene NEscena) or
  /// "DB" (a device from the catalogue).
  /// </summary>
  public class FormEditAddTab : Form {
    private readonly RadioButton radioNew = new RadioButton { Text = "Escena nueva", Checked = true, Left = 12, Top = 12, Width = 260, Name = "radioNew" };
    private readonly RadioButton radioCopy = new RadioButton { Text = "Copia de la escena", Left = 12, Top = 40, Width = 260, Name = "radioCopy" };
    private readonly ComboBox comboBoxEscenas = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 32, Top = 66, Width = 240, Enabled = false, Name = "comboBoxEscenas" };
    private readonly RadioButton radioDB = new RadioButton { Text = "Dispositivo de la base de datos", Left = 12, Top = 98, Width = 260, Name = "radioDB" };

    public string Value { get; private set; }
    public int NEscena { get; private set; }

    public FormEditAddTab() {
      Text = Properties.Resources.AppName;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = MinimizeBox = false;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(284, 170);
      // NEscena is the combo's SelectedIndex, so it counts from 0 in the same order as Escenas;
      // with no scenes nothing is selected and it reads -1.
      foreach (Escena escena in Perseo.Instance.User.Escenas) {
        comboBoxEscenas.Items.Add(escena.Name);
      }
      if (comboBoxEscenas.Items.Count > 0) {
        comboBoxEscenas.SelectedIndex = 0;
      }
      // The scene list matters only for a copy, so its Enabled follows radioCopy.
      radioCopy.CheckedChanged += (s, e) => comboBoxEscenas.Enabled = radioCopy.Checked;
      var buttonOK = new Button { Text = "Aceptar", Left = 104, Top = 134, Width = 80, DialogResult = DialogResult.OK, Name = "buttonOK" };
      var buttonCancel = new Button { Text = "Cancelar", Left = 192, Top = 134, Width = 80, DialogResult = DialogResult.Cancel, Name = "buttonCancel" };
      buttonOK.Click += (s, e) => {
        // Runs before the dialog closes on DialogResult.OK; e.g. with radioDB checked Value is
        // "DB", while NEscena still takes the combo's index.
        Value = radioCopy.Checked ? "COPY" : radioDB.Checked ? "DB" : "NEW";
        NEscena = comboBoxEscenas.SelectedIndex;
      };
      Controls.AddRange(new Control[] { radioNew, radioCopy, comboBoxEscenas, radioDB, buttonOK, buttonCancel });
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
    }
  }
}
