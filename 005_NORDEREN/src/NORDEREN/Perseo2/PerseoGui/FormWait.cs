using NORDEREN.Perseo2.libbj254;
using System;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// Shown while the adapter records IR: it closes itself once Bj254 stops recording, and its
  /// Cancel stops the recording.
  /// </summary>
  public class FormWait : Form {
    private readonly Timer timer = new Timer { Interval = 100 };

    public FormWait() {
      Text = Properties.Resources.AppName;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      ControlBox = false;
      ClientSize = new System.Drawing.Size(300, 110);
      var label = new Label { Text = "Grabando... apunta el mando al adaptador y pulsa la tecla.", Left = 12, Top = 12, Width = 276, Height = 40 };
      var buttonCancel = new Button { Text = "Cancelar", Left = 108, Top = 66, Width = 84, Name = "buttonCancel" };
      buttonCancel.Click += (s, e) => Bj254.Instance.IrRecCancelAsync();
      Controls.Add(label);
      Controls.Add(buttonCancel);
      CancelButton = buttonCancel;
      // Asked again on every tick: a message box about the recording may be up over this window,
      // and it closes only once that box is gone.
      timer.Tick += (s, e) => {
        if (!Bj254.Instance.IsRecording) {
          Close();
        }
      };
      Shown += (s, e) => timer.Start();
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        timer.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
