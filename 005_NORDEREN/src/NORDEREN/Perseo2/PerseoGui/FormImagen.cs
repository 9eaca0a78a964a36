/*
 * Picks how a cell looks. The constructor loads each numbered icon embedded under the ICONOS
 * prefix into a list. Choosing an icon, a picture file or a colour writes straight into the
 * private clone of the cell that the celda setter makes. An icon and a picture exclude each other:
 * an icon clears PathImagen, and a picture sets IdIcono to 0. The caller reads the edited clone
 * back through celda.
 */
using NORDEREN.Perseo2.libperseo;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// The look of a cell: one of the embedded icons (IdIcono) with its colour, the background
  /// colour, or a picture file (PathImagen). It works on a copy of the cell, so Cancel changes
  /// nothing.
  /// </summary>
  public class FormImagen : Form {
    /// <summary>
    /// Resource names are this prefix, then the icon number, then ".png".
    /// </summary>
    private const string ICONOS = "NORDEREN.Perseo2.PerseoGui.res.botones.b";
    private Celda _celda;
    private readonly ListView listViewIconos = new ListView { Left = 12, Top = 12, Width = 360, Height = 200, MultiSelect = false, HideSelection = false, Name = "listViewIconos" };
    private readonly ImageList imageListIconos = new ImageList { ImageSize = new Size(48, 48), ColorDepth = ColorDepth.Depth32Bit };
    private readonly Button buttonColorIcono = new Button { Text = "Color del icono", Left = 12, Top = 222, Width = 116, Name = "buttonColorIcono" };
    private readonly Button buttonColorFondo = new Button { Text = "Color de fondo", Left = 134, Top = 222, Width = 116, Name = "buttonColorFondo" };
    private readonly Button buttonImagen = new Button { Text = "Imagen...", Left = 256, Top = 222, Width = 116, Name = "buttonImagen" };
    private readonly Label labelImagen = new Label { Left = 12, Top = 254, Width = 360, AutoEllipsis = true, Name = "labelImagen" };

    /// <summary>
    /// The handlers write through _celda, so celda must be set before the form is used; because of
    /// the clone, the caller's cell stays as it was whatever happens here.
    /// </summary>
    public Celda celda {
      get => _celda;
      set {
        _celda = value.Clone();
        foreach (ListViewItem item in listViewIconos.Items) {
          item.Selected = (int)item.Tag == _celda.IdIcono;
        }
        // IdIcono 0 marks a picture file, and only then does the label show its path.
        labelImagen.Text = _celda.IdIcono == 0 ? _celda.PathImagen : "";
      }
    }

    public FormImagen() {
      Text = Properties.Resources.AppName;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = MinimizeBox = false;
      ShowInTaskbar = false;
      ClientSize = new Size(384, 316);
      listViewIconos.LargeImageList = imageListIconos;
      var assembly = GetType().Assembly;
      // The number is cut out between the prefix and the four characters of ".png" and then
      // parsed, e.g. prefix + "12.png" gives 12. Sorting the ints puts 2 before 10, which name
      // order would not. A non-numeric middle makes int.Parse throw.
      var ids = assembly.GetManifestResourceNames()
        .Where(n => n.StartsWith(ICONOS) && n.EndsWith(".png"))
        .Select(n => int.Parse(n.Substring(ICONOS.Length, n.Length - ICONOS.Length - 4)))
        .OrderBy(n => n);
      foreach (int id in ids) {
        imageListIconos.Images.Add(new Bitmap(assembly.GetManifestResourceStream($"{ICONOS}{id}.png")));
        // The item's image is the one just added, and its Tag holds the icon number that the
        // setter and the selection handler compare and copy.
        listViewIconos.Items.Add(new ListViewItem(id.ToString(), imageListIconos.Images.Count - 1) { Tag = id });
      }
      listViewIconos.SelectedIndexChanged += (s, e) => {
        // The event also fires when the selection becomes empty, and that case must leave the cell
        // alone.
        if (listViewIconos.SelectedItems.Count > 0) {
          _celda.IdIcono = (int)listViewIconos.SelectedItems[0].Tag;
          _celda.PathImagen = null;
          labelImagen.Text = "";
        }
      };
      buttonColorIcono.Click += (s, e) => _celda.ColorIcono = PickColor(_celda.ColorIcono);
      buttonColorFondo.Click += (s, e) => _celda.ColorFondo = PickColor(_celda.ColorFondo);
      buttonImagen.Click += buttonImagen_Click;
      var buttonOK = new Button { Text = "Aceptar", Left = 204, Top = 280, Width = 80, DialogResult = DialogResult.OK, Name = "buttonOK" };
      var buttonCancel = new Button { Text = "Cancelar", Left = 292, Top = 280, Width = 80, DialogResult = DialogResult.Cancel, Name = "buttonCancel" };
      Controls.AddRange(new Control[] { listViewIconos, buttonColorIcono, buttonColorFondo, buttonImagen, labelImagen, buttonOK, buttonCancel });
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
    }

    private Color PickColor(Color color) {
      using (var dialog = new ColorDialog { Color = color, AnyColor = true, FullOpen = true }) {
        // Cancel returns the colour passed in, so the handlers' assignment then leaves the colour
        // unchanged.
        return dialog.ShowDialog(this) == DialogResult.OK ? dialog.Color : color;
      }
    }

    private void buttonImagen_Click(object sender, EventArgs e) {
      using (var dialog = new OpenFileDialog { Filter = Properties.Resources.FiltroImagenes }) {
        if (dialog.ShowDialog(this) == DialogResult.OK) {
          _celda.IdIcono = 0;
          _celda.PathImagen = dialog.FileName;
          // Clearing the selection raises SelectedIndexChanged with nothing selected, so the
          // handler does not undo the picture just set.
          listViewIconos.SelectedItems.Clear();
          labelImagen.Text = dialog.FileName;
        }
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        // The image list is a component outside Controls, so it is disposed here.
        imageListIconos.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
