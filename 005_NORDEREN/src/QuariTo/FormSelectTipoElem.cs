/*
 * Asks the user to pick an element category, then opens FormElementosDBIR for that category in the
 * same mode. If that form returns OK, this form copies back either the chosen scene or the chosen
 * button, depending on mode, and closes with OK.
 */
using perseoIR.src;
using System;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using QuariTo;
using NORDEREN.Perseo2.PerseoGui;

namespace QuariTo
{
    public partial class FormSelectTipoElem : Form
    {
        /// <summary>
        /// Passed on to FormElementosDBIR. It also decides which of selectedEscena or selectedBoton
        /// is filled.
        /// </summary>
        public STATE mode = STATE.SELECT_CELDA;

        public TipoElemento Tipo;
        public Celda selectedBoton;
        public Escena selectedEscena;

        public FormSelectTipoElem()
        {
            InitializeComponent();
        }

        private void btnElem_Click(object sender, EventArgs e)
        {
            // Stays Alarm if the sender matches none of the category buttons.
            TipoElemento tipo = TipoElemento.Alarm;

            // The wait cursor stays on while the category form is open and is reset after it
            // closes.
            this.Cursor = Cursors.WaitCursor;

            if (sender.Equals(this.btnAlarma))
            {
                tipo = TipoElemento.Alarm;
            }
            else if (sender.Equals(this.btnCama))
            {
                tipo = TipoElemento.Bed;
            }
            else if (sender.Equals(this.btnDecodificador))
            {
                tipo = TipoElemento.SetTopBox;
            }
            else if (sender.Equals(this.btnReceptor))
            {
                tipo = TipoElemento.Socket;
            }
            else if (sender.Equals(this.btnTelefono))
            {
                tipo = TipoElemento.Telephone;
            }
            else if (sender.Equals(this.btnTelevisor))
            {
                tipo = TipoElemento.Television;
            }
            else if (sender.Equals(this.btnTVSencilla))
            {
                tipo = TipoElemento.SimpleTeleviion;
            }

            // Every category button shares this handler, and the sender alone decides the
            // category.
            FormElementosDBIR frm = new FormElementosDBIR(tipo);
            frm.mode = this.mode;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (this.mode == STATE.SELECT_ESCENA)
                {
                    this.selectedEscena = frm.selectedEscena;
                }
                else
                {
                    this.selectedBoton = frm.selectedBoton;
                }
                // Only an OK from the category form closes this one. After a cancel it stays open
                // so another category can be tried.
                DialogResult = DialogResult.OK;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after its selection has been read.
            frm.Dispose();
            this.Cursor = Cursors.Default;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
