/*
 * A button that shows one Celda (its name, font, visibility, flat style, background colour and an
 * embedded icon or an image file) and calls its Play on mouse down and Stop on mouse up, reporting
 * any exception in a message box. The Celda setter loads the full-size picture, and each resize
 * rebuilds it from its source, scaled to fit above the caption, then disposes the bitmap it
 * replaced. Celda must be set before a resize that finds an image, because OnResize reads celda.
 */
using NORDEREN.Perseo2.libperseo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui {
  internal class PerseoButton : Button {
    private Celda celda;
    public Celda Celda {
      set {
        celda = value;
        this.Text = celda.Name;
        if (celda.Flat) {
          this.FlatStyle = FlatStyle.Flat;
        } else {
          this.FlatStyle = FlatStyle.Standard;
        }
        this.TextAlign = ContentAlignment.BottomCenter;
        // A non-zero icon id wins over an image path; the cell's background is applied only when
        // its alpha is non-zero, otherwise the visual-style background is kept.
        if (celda.IdIcono != 0) {
          LoadIcon();
          if (celda.ColorFondo.Alpha != 0) {
            this.UseVisualStyleBackColor = false;
            this.BackColor = celda.ColorFondo;
          } else {
            this.UseVisualStyleBackColor = true;
          }
        } else if (!string.IsNullOrEmpty(celda.GetFullPathImage())) {
          LoadImage();
        } else {
          // With neither icon nor image, the caption is centred on the cell's background colour.
          this.Image = null;
          this.BackColor = celda.ColorFondo;
          this.TextAlign = ContentAlignment.MiddleCenter;
        }
        this.Visible = celda.Visible;
        this.Font = celda.Formato;
      }
    }

    public PerseoButton() {
      this.TextAlign = ContentAlignment.BottomCenter;
      this.Margin = new Padding(10);
      this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.FlatAppearance.BorderSize = 0;
      // Transparent pressed and hover colours keep a flat button from changing colour when used.
      this.FlatAppearance.CheckedBackColor = Color.Transparent;
      this.FlatAppearance.MouseOverBackColor = Color.Transparent;
    }

    protected override void OnMouseDown(MouseEventArgs mevent) {
      base.OnMouseDown(mevent);
      try {
        celda?.Play();
      } catch (Exception e) {
        MessageBox.Show(Program.MsjError(e), "NORDEREN Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    protected override void OnMouseUp(MouseEventArgs mevent) {
      base.OnMouseUp(mevent);
      // Stop may take a while, so the wait cursor shows until it returns.
      Cursor.Current = Cursors.WaitCursor;
      try {
        celda?.Stop();
      } catch (Exception e) {
        MessageBox.Show(Program.MsjError(e), "NORDEREN Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      Cursor.Current = Cursors.Default;
    }

    protected override void OnResize(EventArgs e) {
      // Starts as a 16-pixel margin to which the measured caption height is added. Example: a
      // 100x120 client with a caption 20 high gives 36, so a 64x64 icon scales by min(100/64,
      // 84/64) = 1.3125 to 84x84.
      int height = 16;
      base.OnResize(e);
      // Nothing to scale when no icon or image was loaded.
      if (this.Image == null) return;
      this.ImageAlign = ContentAlignment.MiddleCenter;
      if (!string.IsNullOrEmpty(celda.Name)) {
        this.ImageAlign = ContentAlignment.TopCenter;
        try {
          SizeF size = new SizeF(0, 0);
          using (Bitmap tmpBitmap = new Bitmap(1, 1)) {
            using (var graphic = Graphics.FromImage(tmpBitmap)) {
              // The caption is measured wrapped to the client width less 16 pixels, on a throwaway
              // 1x1 bitmap.
              size = graphic.MeasureString(celda.Name, celda.Formato, this.ClientSize.Width - height);
            }
          }
          height += (int)size.Height;
        } catch {
        }
      }
      this.SuspendLayout();
      Image previous = this.Image;
      // When the caption leaves no room, a 1x1 bitmap replaces the picture.
      if (height >= this.ClientSize.Height) {
        this.Image = new Bitmap(1, 1);
      } else {
        try {
          Image image = null;
          if (celda.IdIcono != 0) {
            image = DrawIcon(celda.IdIcono, celda.ColorIcono);
          } else {
            // Copying into a new Bitmap lets the file-backed one be disposed at once, so the file
            // is not held open.
            using (Bitmap tmpBitmap = new Bitmap(celda.GetFullPathImage())) {
              image = new Bitmap(tmpBitmap);
            }
          }
          float prop = Math.Min((float)this.ClientSize.Width / (float)image.Size.Width,
              (float)(this.ClientSize.Height - height) / (float)image.Size.Height);
          this.Image = new Bitmap((int)(image.Size.Width * prop), (int)(image.Size.Height * prop));
          using (var graphic = Graphics.FromImage(this.Image)) {
            graphic.DrawImage(image, 0, 0, image.Size.Width * prop, image.Size.Height * prop);
          }
          // The unscaled source is no longer needed once drawn into the scaled copy.
          image.Dispose();
        } catch {
        }
      }
      // The bitmap that was replaced is no longer shown.
      if (this.Image != previous) previous.Dispose();

      this.ResumeLayout();
    }

    private void LoadImage() {
      try {
        using (Bitmap tmpBitmap = new Bitmap(celda.GetFullPathImage())) {
          this.Image = new Bitmap(tmpBitmap);
        }
      } catch {
        this.Image = null;
      }
    }

    private void LoadIcon() {
      try {
        // The resource name is built from IdIcono; if no such resource exists the stream is null,
        // the Bitmap constructor throws and the button shows no image.
        this.Image = new Bitmap(this.GetType().Assembly.GetManifestResourceStream($@"NORDEREN.Perseo2.PerseoGui.res.botones.b{this.celda.IdIcono}.png"));
      } catch {
        this.Image = null;
      }
    }

    /// <summary>
    /// Loads the embedded icon for the current cell and, unless the colour is black, overwrites the
    /// red, green and blue of every pixel with that colour while leaving alpha unchanged, so the
    /// icon's shape stays and only its colour changes.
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
      // Stride can exceed the row's 4*width bytes; the difference is skipped after each row so the
      // pointer starts the next row correctly.
      int gap = srcData.Stride - image.Width * bpp;
      for (int y = 0; y < image.Height; y++) {
        for (int x = 0; x < image.Width; x++) {
          // In 32bppArgb memory each pixel is stored as B, G, R, A, hence offsets 2, 0 and 1.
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
  }
}
