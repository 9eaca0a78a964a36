using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  /// <summary>
  /// Tabs of the scene editor: a click on a page's close image (ImageIndex 1) removes the page when
  /// PreRemoveTabPage agrees, a click on the page named "+" calls AddTabPage, and a page dragged
  /// along the tabs moves with the mouse.
  /// </summary>
  public class PerseoTabControl : TabControl {
    public Func<int, bool> PreRemoveTabPage;
    public Action<int> PosRemoveTabPage;
    public Action AddTabPage;

    private TabPage dragged;
    private Point dragStart;

    protected override void OnMouseDown(MouseEventArgs e) {
      dragged = null;
      int i = TabAt(e.Location);
      if (i < 0) {
        base.OnMouseDown(e);
        return;
      }
      TabPage page = TabPages[i];
      if (page.Name == "+") {
        AddTabPage?.Invoke();
        return;
      }
      // The image is drawn at the left of the tab's text.
      Rectangle rect = GetTabRect(i);
      if (page.ImageIndex == 1 && ImageList != null && e.X < rect.X + ImageList.ImageSize.Width + 6) {
        if (PreRemoveTabPage == null || PreRemoveTabPage(i)) {
          TabPages.RemoveAt(i);
          PosRemoveTabPage?.Invoke(i);
        }
        return;
      }
      base.OnMouseDown(e);
      dragged = page;
      dragStart = e.Location;
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      if (dragged != null && e.Button == MouseButtons.Left &&
          (Math.Abs(e.X - dragStart.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - dragStart.Y) > SystemInformation.DragSize.Height)) {
        TabPage page = dragged;
        dragged = null;
        DoDragDrop(page, DragDropEffects.Move);
      }
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      dragged = null;
      base.OnMouseUp(e);
    }

    protected override void OnDragOver(DragEventArgs e) {
      base.OnDragOver(e);
      TabPage page = e.Data.GetData(typeof(PerseoTabPage)) as TabPage;
      if (page == null) {
        e.Effect = DragDropEffects.None;
        return;
      }
      e.Effect = DragDropEffects.Move;
      int target = TabAt(PointToClient(new Point(e.X, e.Y)));
      if (target >= 0 && TabPages[target] != page && TabPages[target].Name != "+") {
        SuspendLayout();
        TabPages.Remove(page);
        TabPages.Insert(target, page);
        SelectedTab = page;
        ResumeLayout();
      }
    }

    private int TabAt(Point point) {
      for (int i = 0; i < TabCount; i++) {
        if (GetTabRect(i).Contains(point)) {
          return i;
        }
      }
      return -1;
    }
  }
}
