using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// A scene's page in PerseoTabControl: ImageIndex 1 shows its close image, and the page named
  /// "+" adds a scene.
  /// </summary>
  public class PerseoTabPage : TabPage {
  }
}
