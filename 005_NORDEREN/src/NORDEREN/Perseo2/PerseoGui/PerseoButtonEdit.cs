/*
 * Shows a Celda inside a padded Panel for editing, drawing it as PerseoButton does but never
 * playing it. The inner DCButton skips the base mouse enter, leave, down and up handling, so it
 * never looks pressed and takes no focus, and its clicks and double-clicks are passed to the
 * panel's own OnClick and OnDoubleClick, so the panel acts as one item. The panel paints markers
 * in its 6-pixel padding: a dashed box with a cross for a hidden cell, a dotted box for a flat
 * one, and a thick blue frame while Selected. Index is only stored.
 */
using NORDEREN.Perseo2.libperseo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  public class PerseoButtonEdit : Panel {
    bool selected = false;
    private PerseoButtonEdit.DCButton button;

    public bool Selected {
      get => selected;
      set {
        selected = value;
        // Refresh repaints at once, so the selection frame appears without waiting for another
        // invalidation.
        this.Refresh();
      }
    }

    private Celda celda;
    /// <summary>
    /// Unlike PerseoButton, LoadIcon and LoadImage call OnResize right away, so the picture is
    /// scaled as soon as the cell is assigned.
    /// </summary>
    public Celda Celda {
      set {
        celda = value;
        button.Text = celda.Name;
        if (celda.Flat) {
          button.FlatStyle = FlatStyle.Flat;
        } else {
          button.FlatStyle = FlatStyle.Standard;
        }
        button.TextAlign = ContentAlignment.BottomCenter;
        if (celda.IdIcono != 0) {
          LoadIcon();
          if (celda.ColorFondo.Alpha != 0) {
            button.UseVisualStyleBackColor = false;
            button.BackColor = celda.ColorFondo;
          } else {
            button.UseVisualStyleBackColor = true;
          }
        } else if (!string.IsNullOrEmpty(celda.GetFullPathImage())) {
          LoadImage();
        } else {
          button.Image = null;
          button.BackColor = celda.ColorFondo;
          button.TextAlign = ContentAlignment.MiddleCenter;
        }
        button.Visible = celda.Visible;
        button.Font = celda.Formato;
      }
    }

    int index;
    public int Index {
    get => index;
    set {
      index = value;
    }
  }

    public PerseoButtonEdit() {
      // The inner button is created here, so this call must come before any property is set on it.
      InitializeComponent();

      button.UseVisualStyleBackColor = true;
      button.TextAlign = ContentAlignment.BottomCenter;
      this.BackgroundImageLayout = ImageLayout.Center;
      this.Margin = new Padding(10);
      this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    }

    protected override void OnClick(EventArgs e) {
      base.OnClick(e);
      this.Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e) {
      // The Graphics belongs to the paint event: a transparent inner button paints through it too.
      Graphics g = e.Graphics;
      {
        // Reads celda, so Celda must be set before the panel is first painted.
        if (!celda.Visible) {
          Pen pen = new Pen(Color.Black, 1) {
            DashStyle = System.Drawing.Drawing2D.DashStyle.Dash
          };

          // The 6-pixel inset matches the panel's Padding, so the marker sits in the ring around
          // the docked button.
          g.DrawRectangle(pen, new Rectangle(6, 6, this.ClientSize.Width - 12, this.ClientSize.Height - 12));
          g.DrawLine(pen, 6, 6, this.ClientSize.Width - 6, this.ClientSize.Height - 6);
          g.DrawLine(pen, 6, this.ClientSize.Height - 6, this.ClientSize.Width - 6, 6);
          pen.Dispose();
        } else if(celda.Flat) {
          Pen pen = new Pen(Color.Black, 1) {
            DashStyle = System.Drawing.Drawing2D.DashStyle.Dot
          };

          g.DrawRectangle(pen, new Rectangle(6, 6, this.ClientSize.Width - 12, this.ClientSize.Height - 12));
          pen.Dispose();
        }

        if (Selected) {
          // The 16-pixel pen is centred on the client edge, so only its inner half, about 8
          // pixels, is visible.
          Pen pen = new Pen(Color.FromArgb(1, 149, 195), 16);
          g.DrawRectangle(pen, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
          pen.Dispose();
        }
      }
    }

    protected override void OnResize(EventArgs e) {
      int height = 16;
      base.OnResize(e);
      // Same fitting as PerseoButton.OnResize, except the sizes come from the inner button rather
      // than the panel.
      if (button.Image == null) return;
      button.ImageAlign = ContentAlignment.MiddleCenter;
      if (!string.IsNullOrEmpty(celda.Name)) {
        try {
          button.ImageAlign = ContentAlignment.TopCenter;
          SizeF size = new SizeF(0, 0);
          using (Bitmap tmpBitmap = new Bitmap(1, 1)) {
            using (var graphic = Graphics.FromImage(tmpBitmap)) {
              size = graphic.MeasureString(celda.Name, celda.Formato, button.ClientSize.Width - height);
            }
          }
          height += (int)size.Height;
        } catch {
        }
      }
      this.SuspendLayout();
      Image previous = button.Image;

      // When the caption leaves no room, a 1x1 bitmap replaces the picture.
      if (height >= button.ClientSize.Height) {
        button.Image = new Bitmap(1, 1);
      } else {
        try {
          Image image = null;
          if(celda.IdIcono != 0) {
            image = DrawIcon(celda.IdIcono, celda.ColorIcono);
          } else {
            // Copying into a new Bitmap lets the file-backed one be disposed at once, so the file
            // is not held open.
            using (Bitmap tmpBitmap = new Bitmap(celda.GetFullPathImage())) {
              image = new Bitmap(tmpBitmap);
            }
          }
          float prop = Math.Min((float)button.ClientSize.Width / (float)image.Size.Width,
              (float)(button.ClientSize.Height - height) / (float)image.Size.Height);
          button.Image = new Bitmap((int)(image.Size.Width * prop), (int)(image.Size.Height * prop));
          using (var graphic = Graphics.FromImage(button.Image)) {
            graphic.DrawImage(image, 0, 0, image.Size.Width * prop, image.Size.Height * prop);
          }
          image.Dispose();
        } catch {
        }
      }
      // The bitmap that was replaced is no longer shown.
      if (button.Image != previous) previous.Dispose();

      this.ResumeLayout();
    }

    private void LoadImage() {
      try {
        using (Bitmap tmpBitmap = new Bitmap(celda.GetFullPathImage())) {
          button.Image = new Bitmap(tmpBitmap);
        }
      } catch {
        button.Image = null;
      }
      // Scales the picture that was just loaded to the button's current size.
      OnResize(null);
    }

    private void button_Click(object sender, EventArgs e) {
      // Passes the inner button's click on as the panel's Click, then repaints the markers.
      OnClick(e);
      this.Invalidate();
    }

    private void button_DoubleClick(object sender, EventArgs e) {
      OnDoubleClick(e);
      this.Invalidate();
    }

    /// <summary>
    /// The button fills the panel inside a Padding of 6, leaving the ring that OnPaint draws into.
    /// </summary>
    private void InitializeComponent() {
      this.button = new PerseoButtonEdit.DCButton();
      this.SuspendLayout();
      // 
      // button
      // 
      this.button.Dock = System.Windows.Forms.DockStyle.Fill;
      this.button.FlatAppearance.BorderSize = 0;
      this.button.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
      this.button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.button.Location = new System.Drawing.Point(6, 6);
      this.button.Name = "button";
      this.button.Size = new System.Drawing.Size(188, 88);
      this.button.TabIndex = 0;
      this.button.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.button.MouseClick += new System.Windows.Forms.MouseEventHandler(this.button_Click);
      this.button.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.button_DoubleClick);
      // 
      // PerseoButtonEdit
      // 
      this.Controls.Add(this.button);
      this.Padding = new System.Windows.Forms.Padding(6);
      this.ResumeLayout(false);

    }
    /// <summary>
    /// Loads the full-size embedded icon, or no image if the resource cannot be read, then scales
    /// it through OnResize.
    /// </summary>
    private void LoadIcon() {
      try {
        button.Image = new Bitmap(this.GetType().Assembly.GetManifestResourceStream($@"NORDEREN.Perseo2.PerseoGui.res.botones.b{this.celda.IdIcono}.png"));
      } catch {
        button.Image = null;
      }
      OnResize(null);
    }

    /// <summary>
    /// Loads the embedded icon for the current cell and, unless the colour is black, sets the red,
    /// green and blue of every pixel to that colour, keeping alpha.
    /// </summary>
    private unsafe Bitmap DrawIcon(int idIcon, Color colorIcon) {
      if (idIcon == 0) return null;
      Bitmap image = new Bitmap(this.GetType().Assembly.GetManifestResourceStream($@"NORDEREN.Perseo2.PerseoGui.res.botones.b{this.celda.IdIcono}.png"));
      if (colorIcon == Color.Black)
        return image;

      System.Drawing.Imaging.BitmapData srcData = image.LockBits(
        new Rectangle(0, 0, image.Width, image.Height),
        System.Drawing.Imaging.ImageLockMode.ReadWrite,
        System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      byte* src = (byte*)srcData.Scan0.ToPointer();
      int bpp = 4;
      // Padding bytes at the end of each row, skipped so the pointer starts the next row
      // correctly.
      int gap = srcData.Stride - image.Width * bpp;
      for (int y = 0; y < image.Height; y++) {
        for (int x = 0; x < image.Width; x++) {
          src[2] = colorIcon.R;
          src[0] = colorIcon.B;
          src[1] = colorIcon.G;
          src += bpp;
        }
        src += gap;
      }
      image.UnlockBits(srcData);
      return image;
    }

    /// <summary>
    /// Not selectable, so it never takes focus; StandardClick and StandardDoubleClick keep click
    /// and double-click events firing.
    /// </summary>
    public class DCButton : Button {
      public DCButton() {
        this.SetStyle(ControlStyles.Selectable, false);
        this.SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
      }

      /// <summary>
      /// These overrides do not call base, so Button's hover and press handling and the matching
      /// mouse events are skipped.
      /// </summary>
      protected override void OnMouseEnter(EventArgs e) {
      }

      protected override void OnMouseLeave(EventArgs e) {
      }

      protected override void OnMouseDown(MouseEventArgs mevent) {
      }

      protected override void OnMouseUp(MouseEventArgs mevent) {
      }
    }
  }
}
