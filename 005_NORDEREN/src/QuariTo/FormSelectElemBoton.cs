/*
 * Shows an IR element's manufacturer, model and button names and lets the user pick one button,
 * whose position in the element's botones list is returned in selectedBoton on OK. One constructor
 * takes an existing element; the other starts a new element of a type, with buttons from
 * ControllerElementos.getBotonesByTipo copied into a fresh list. Load lists the buttons in list
 * order, so list view indices match botones indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2;
using perseoIR.src;

namespace QuariTo
{
    public partial class FormSelectElemBoton : Form
    {
        private State state;
        ElementoIR elem = new ElementoIR();
        public int selectedBoton;
        ControllerElementos controller = new ControllerElementos();
        
        public FormSelectElemBoton(ElementoIR elem)
        {
            InitializeComponent();
            this.elem = elem;
            this.state = State.EDIT;
        }
        public FormSelectElemBoton(TipoElemento tipo)
        {
            InitializeComponent();
            this.elem.tipo = tipo;
            this.elem.botones = new List<NORDEREN.Perseo2.libperseo.Celda>(controller.getBotonesByTipo(elem.tipo).ToArray());
            this.state = State.ADD;
        }

        public ElementoIR GetElemento()
        {
            return this.elem;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK is enabled only while a button is selected, so index 0 exists here.
            int seleccted = listViewBotones.SelectedIndices[0];
            selectedBoton = seleccted;
            this.DialogResult = DialogResult.OK;
        }
        private void FormAddElem_Load(object sender, EventArgs e)
        {
            textBoxModelo.Text = this.elem.modelo;
            textBoxFabricante.Text = this.elem.fabricante;
            foreach (NORDEREN.Perseo2.libperseo.Celda boton in this.elem.botones)
                listViewBotones.Items.Add(boton.Name);
        }

        private void listViewBotones_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = listViewBotones.SelectedItems.Count > 0;
        }


    }
}
