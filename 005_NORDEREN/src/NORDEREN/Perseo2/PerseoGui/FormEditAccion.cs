/*
 * Edits one action (RF, IR, wait or KNX) in a modal dialog. Load fills the panel that matches
 * accion.Tipo(), and the type combo swaps panels, refilling them from the same stored accion. OK
 * builds a new Accion from the controls and stores it in the accion property. IR signals are
 * recorded and played through the shared Bj254 instance. A recording runs asynchronously, and
 * elQue remembers which slot it is for until bj254_IrRecCompleted stores the result in IRPar or
 * IRImpar. While heSidoYo is true, change handlers ignore the form's own writes to controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormEditAccion : Form
    {
        /// <summary>
        /// The ID_* values are indexes into comboBoxTipo, whose four designer items are in this
        /// order. Load, the type handler and buttonOK_Click all switch on them.
        /// </summary>
        const int ID_RF = 0;
        const int ID_IR = 1;
        const int ID_WAIT = 2;
		const int ID_KNX = 3;
		
		/// <summary>
		/// Indexes into comboBoxFreq's two items. Play and Rec call the 56 kHz device methods
		/// whenever the selection is not CB_FREQ_INDEX_DEFAULT.
		/// </summary>
		const int CB_FREQ_INDEX_DEFAULT = 0;
		const int CB_FREQ_INDEX_56kHz = 1;

        /// <summary>
        /// Recorded pulse lists. IRPar holds the standard signal as well as the "par" half, and
        /// IRImpar is used only in par/impar mode. A null or empty list means there is nothing to
        /// play.
        /// </summary>
        List<int> IRPar, IRImpar;
        /// <summary>
        /// Set to true around programmatic control changes. The guarded handlers return early while
        /// it is set, so filling a panel does not trigger another fill or re-enable controls
        /// midway.
        /// </summary>
        bool heSidoYo = false;

        /// <summary>
        /// Holds "STANDARD", "PAR" or "IMPAR" from Rec until the recording completes, or null when
        /// none is pending or it was cancelled.
        /// </summary>
        string elQue;

        /// <summary>
        /// When false, every panel disables its Mantener option, so a duration of -1 cannot be
        /// picked anew.
        /// </summary>
        public bool MantenerEnabled { get; set; }
        /// <summary>
        /// Read by Load and by every fill method, and replaced by a new instance only when OK is
        /// pressed.
        /// </summary>
        public libperseo.Accion accion { get; set; }

        public FormEditAccion()
        {
            InitializeComponent();

            // Designer no admite eventos asíncronos
            libbj254.Bj254.Instance.IrRecCompleted += new libbj254.Bj254.IrRecCompletedEventHandler(bj254_IrRecCompleted);
            // A closed editor no longer takes the recordings of the next one.
            FormClosed += (s, e) => libbj254.Bj254.Instance.IrRecCompleted -= bj254_IrRecCompleted;
        }

        /// <summary>
        /// Fills the name box and the panel for the action's type. A Tipo() value outside the four
        /// cases leaves every panel in its designer state.
        /// </summary>
        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;

            switch(accion.Tipo())
            {
                case "WAIT": llenarWAIT(); break;
                case "RF": llenarRF(); break;
                case "IR": llenarIR(); break;
				case "KNX": llenarKNX(); break;
            }

            return;
        }

        /// <summary>
        /// Shows seconds from the stored milliseconds, so a Duration of 2500 displays as 2.5.
        /// </summary>
        void llenarWAIT()
        {
            heSidoYo = true;
            comboBoxTipo.SelectedIndex = ID_WAIT;
            numericUpDownTWAIT.Value = (decimal)accion.Duration / 1000;
            panelEsperar.BringToFront();
            heSidoYo = false;
        }
		
		/// <summary>
		/// Rebuilds the 128 KNX entries each time, so the item index equals accion.Knx.
		/// </summary>
		void llenarKNX()
        {
            heSidoYo = true;
            comboBoxTipo.SelectedIndex = ID_KNX;
            
			// Rellenar comboBox
			comboBoxKnx.Items.Clear();
			string[] rampa = { "O/▼", "|/▲" };
			// Each label is derived from i. For i = 37 it is "[037] " plus binary 1 padded to "01"
			// and "00", then hex 10 as "A", then (18 % 4) + 1 = 3, then rampa[1], giving "[037]
			// 0100 - A - 3 - |/▲".
			for (int i=0; i<128; i++)
			{
				StringBuilder item = new StringBuilder();
				item.Append("[" + i.ToString("D3") + "] ");
				item.Append(Convert.ToString(i/32, 2).PadLeft(2, '0') + "00 - ");
				item.Append(Convert.ToString(((i/8)%4)+10, 16).ToUpper() + " - ");
				item.Append(((i/2)%4+1).ToString() + " - ");
				item.Append(rampa[i%2]);
				comboBoxKnx.Items.Add(item.ToString());
			}
			comboBoxKnx.SelectedIndex = accion.Knx;
			
			radioButtonMantenerKnx.Enabled = MantenerEnabled;
            // Duration -1 selects Mantener, 0 selects Una vez, and any other value selects
            // Duración with milliseconds shown as seconds.
            switch (accion.Duration)
            {
                case -1:
                    radioButtonMantenerKnx.Checked = true;
                    radioButtonUnaVezKnx.Checked = radioButtonDuracionKnx.Checked = false;
                    break;
                 case 0:
                    radioButtonUnaVezKnx.Checked = true;
                    radioButtonMantenerKnx.Checked = radioButtonDuracionKnx.Checked = false;
                    break;
                default:
                    radioButtonDuracionKnx.Checked = true;
                    radioButtonMantenerKnx.Checked = radioButtonUnaVezKnx.Checked = false;
                    numericUpDownTKnx.Value = (decimal)accion.Duration / 1000;
                    break;
            }

            // The seconds field is usable only with Duración, because the CheckedChanged handler
            // is suppressed while heSidoYo is set.
            numericUpDownTKnx.Enabled = radioButtonDuracionKnx.Checked;
            labelSegundosKnx.Enabled = radioButtonDuracionKnx.Checked;
            
			panelKNX.BringToFront();
            heSidoYo = false;
        }

        /// <summary>
        /// Loads the code and the execution mode. The code decides whether the execution group is
        /// usable at all.
        /// </summary>
        void llenarRF()
        {
            heSidoYo = true;

            comboBoxTipo.SelectedIndex = ID_RF;
            numericUpDownCodigo.Value = (decimal)accion.Code;
            // Apagados y Fijos son eventos de "mantener"
            groupBoxEjecucionRF.Enabled = (accion.Code >= 128);

            radioButtonMantenerRF.Enabled = MantenerEnabled;
            switch (accion.Duration)
            {
                case -1:
                    radioButtonMantenerRF.Checked = true;
                    numericUpDownTRF.Enabled = labelSegundosRF.Enabled = false;
                    radioButtonUnaVezRF.Checked = radioButtonDuracionRF.Checked = false;
                    break;
                 case 0:
                    radioButtonUnaVezRF.Checked = true;
                    numericUpDownTRF.Enabled = labelSegundosRF.Enabled = false;
                    radioButtonMantenerRF.Checked = radioButtonDuracionRF.Checked = false;
                    break;
                default:
                    radioButtonDuracionRF.Checked = true;
                    numericUpDownTRF.Enabled = labelSegundosRF.Enabled = true;
                    radioButtonMantenerRF.Checked = radioButtonUnaVezRF.Checked = false;
                    numericUpDownTRF.Value = (decimal)accion.Duration / 1000;
                    break;
            }
            // Within an enabled group, the seconds field follows the Duración choice again after
            // the switch.
            if (accion.Code >= 128)
            {
                numericUpDownTRF.Enabled = radioButtonDuracionRF.Checked;
                labelSegundosRF.Enabled = radioButtonDuracionRF.Checked;
            }
            
            panelRF.BringToFront();
            heSidoYo = false;
        }

        /// <summary>
        /// Code -1 marks a par/impar signal and any other code a standard one. Recorded lists are
        /// copied, so the stored accion is untouched until OK.
        /// </summary>
        void llenarIR()
        {
            heSidoYo = true;

            comboBoxTipo.SelectedIndex = ID_IR;
            if (accion.Code == -1)
            {
                // Setting Checked raises radioButtonsTipoIR_CheckedChanged even with heSidoYo set,
                // because that handler has no guard. The lines below then set the button states
                // explicitly from the loaded lists.
                radioButtonParImparIR.Checked = true;
                buttonGrabarPar.Enabled = buttonGrabarImpar.Enabled = labelPar.Enabled = labelImpar.Enabled = true;
                buttonProbarPar.Enabled = buttonProbarImpar.Enabled = false;
                if (accion.Ir != null)
                {
                    // The test button for each half is enabled only when that half holds at least
                    // one value.
                    if ((accion.Ir.Par != null) && (accion.Ir.Par.Count != 0)) 
                    {
                        IRPar = new List<int>(accion.Ir.Par.ToArray());
                        buttonProbarPar.Enabled = true;
                    }
                    if ((accion.Ir.Impar != null) && (accion.Ir.Impar.Count != 0))
                    {
                        IRImpar = new List<int>(accion.Ir.Impar.ToArray());
                        buttonProbarImpar.Enabled = true;
                    }
                }
                radioButtonEstandardIR.Checked = false;
                buttonGrabar.Enabled = buttonProbar.Enabled = false;
            }
            else
            {
                radioButtonEstandardIR.Checked = true;
                buttonGrabar.Enabled = true;
                buttonProbar.Enabled = false;
                // In standard mode only IRPar is loaded, and the test button needs it to be
                // non-empty.
                if ((accion.Ir != null) && (accion.Ir.Par != null) && (accion.Ir.Par.Count != 0)) 
                {
                    IRPar = new List<int>(accion.Ir.Par.ToArray());
                    buttonProbar.Enabled = true;
                }
                radioButtonParImparIR.Checked = false;
                buttonGrabarPar.Enabled = buttonGrabarImpar.Enabled = false;
                buttonProbarPar.Enabled = buttonProbarImpar.Enabled = labelPar.Enabled = labelImpar.Enabled = false;
            }
            radioButtonMantenerIR.Enabled = MantenerEnabled;
            switch (accion.Duration)
            {
                case -1:
                    radioButtonMantenerIR.Checked = true;
                    radioButtonUnaVezIR.Checked = radioButtonDuracionIR.Checked = false;
                    break;
                 case 0:
                    radioButtonUnaVezIR.Checked = true;
                    radioButtonMantenerIR.Checked = radioButtonDuracionIR.Checked = false;
                    break;
                default:
                    radioButtonDuracionIR.Checked = true;
                    radioButtonMantenerIR.Checked = radioButtonUnaVezIR.Checked = false;
                    numericUpDownTIR.Value = (decimal)accion.Duration / 1000;
                    break;
            }
            numericUpDownTIR.Enabled = radioButtonDuracionIR.Checked;
            labelSegundosIR.Enabled = radioButtonDuracionIR.Checked;
			
			// A stored Is56kHz of true selects index 1. Since heSidoYo is true, the frequency
			// handler does not ask to discard the recording.
			comboBoxFreq.SelectedIndex = (accion.Ir != null && accion.Ir.Is56kHz == true) ? CB_FREQ_INDEX_56kHz : CB_FREQ_INDEX_DEFAULT;
			
			// If reading Has56kHz throws, the error is written to the console and the frequency
			// group keeps its previous enabled state.
			try
			{
				groupBoxFreqIR.Enabled = libbj254.Bj254.Instance.Has56kHz;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
			}
            
			panelIR.BringToFront();
            heSidoYo = false;
        }

        /// <summary>
        /// A type chosen by the user refills the new panel from the stored accion, not from values
        /// edited in another panel.
        /// </summary>
        private void comboBoxTipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (heSidoYo)
                return;
            switch (comboBoxTipo.SelectedIndex)
            {
                case ID_RF: llenarRF(); break;
                case ID_IR: llenarIR(); break;
                case ID_WAIT: llenarWAIT(); break;
				case ID_KNX: llenarKNX(); break;
            }
        }

        /// <summary>
        /// Codes from 128 upward enable the execution group, matching the rule in llenarRF.
        /// </summary>
        private void numericUpDownCodigo_ValueChanged(object sender, EventArgs e)
        {
            if (heSidoYo)
                return;
            groupBoxEjecucionRF.Enabled = numericUpDownCodigo.Value >= 128;
        }

        /// <summary>
        /// Only the Duración choice makes the seconds field and its label usable.
        /// </summary>
        private void radioButtonsRF_CheckedChanged(object sender, EventArgs e)
        {
            if (heSidoYo)
                return;
            numericUpDownTRF.Enabled = radioButtonDuracionRF.Checked;
            labelSegundosRF.Enabled = radioButtonDuracionRF.Checked;
        }
		
		private void radioButtonsKnx_CheckedChanged(object sender, EventArgs e)
        {
            if (heSidoYo)
                return;
            numericUpDownTKnx.Enabled = radioButtonDuracionKnx.Checked;
            labelSegundosKnx.Enabled = radioButtonDuracionKnx.Checked;
        }

        private void radioButtonsIR_CheckedChanged(object sender, EventArgs e)
        {
            if (heSidoYo)
                return;
            numericUpDownTIR.Enabled = radioButtonDuracionIR.Checked;
            labelSegundosIR.Enabled = radioButtonDuracionIR.Checked;
        }

        /// <summary>
        /// This handler has no heSidoYo guard, so it also runs while llenarIR sets the radio
        /// buttons. It enables recording for the chosen mode and testing only for halves that hold
        /// data.
        /// </summary>
        private void radioButtonsTipoIR_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonParImparIR.Checked)
            {
                buttonGrabarPar.Enabled = buttonGrabarImpar.Enabled = labelPar.Enabled = labelImpar.Enabled = true;
                buttonProbarPar.Enabled = buttonProbarImpar.Enabled = false;
                if (IRPar != null && IRPar.Count != 0)
                    buttonProbarPar.Enabled = true;
                if (IRImpar != null && IRImpar.Count != 0)
                    buttonProbarImpar.Enabled = true;
                buttonGrabar.Enabled = buttonProbar.Enabled = false;
            }
            else
            {
                buttonGrabar.Enabled = true;
                buttonProbar.Enabled = false;
                if (IRPar != null && IRPar.Count != 0)
                    buttonProbar.Enabled = true;
                buttonGrabarPar.Enabled = buttonGrabarImpar.Enabled = false;
                buttonProbarPar.Enabled = buttonProbarImpar.Enabled = labelPar.Enabled = labelImpar.Enabled = false;
            }
        }

		/// <summary>
		/// Changing the frequency with a signal present asks the user first. Yes discards both
		/// recordings and returns to standard mode. No restores the other of the two indexes under
		/// heSidoYo, so the restore does not ask again.
		/// </summary>
		private void comboBoxFreq_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Si no hay señal no podemos cambiar
			if (heSidoYo || (IRPar == null && IRImpar == null))
				return;
			
			// Si confirma previo 
			if (DialogResult.Yes == MessageBox.Show(Properties.Resources.MsgBoxFreqIR, Properties.Resources.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
			{
				IRPar = IRImpar = null;
				radioButtonEstandardIR.Checked = true;
				buttonGrabar.Enabled = true;
                buttonProbar.Enabled = false;
                radioButtonParImparIR.Checked = false;
                buttonGrabarPar.Enabled = buttonGrabarImpar.Enabled = false;
                buttonProbarPar.Enabled = buttonProbarImpar.Enabled = labelPar.Enabled = labelImpar.Enabled = false;
			}
			else
			{
				heSidoYo = true;
				
				comboBoxFreq.SelectedIndex = comboBoxFreq.SelectedIndex == CB_FREQ_INDEX_DEFAULT 
					? CB_FREQ_INDEX_56kHz
					: CB_FREQ_INDEX_DEFAULT;
				
				heSidoYo = false;
			}
		}
		
        /// <summary>
        /// Par and standard both play IRPar, because a standard recording is stored there.
        /// </summary>
        private void buttonProbar_Click(object sender, EventArgs e)
        {
            Play(IRPar);
        }

        private void buttonProbarPar_Click(object sender, EventArgs e)
        {
            Play(IRPar);
        }

        private void buttonProbarImpar_Click(object sender, EventArgs e)
        {
            Play(IRImpar);
        }

        /// <summary>
        /// The string chooses the cancel button shown and is kept in elQue for the completion
        /// handler.
        /// </summary>
        private void buttonGrabar_Click(object sender, EventArgs e)
        {
            Rec("STANDARD");
        }

        private void buttonGrabarPar_Click(object sender, EventArgs e)
        {
            Rec("PAR");
        }

        private void buttonGrabarImpar_Click(object sender, EventArgs e)
        {
            Rec("IMPAR");
        }

        /// <summary>
        /// All three cancel buttons share one cancel path, because elQue, not the button,
        /// identifies the slot.
        /// </summary>
        private void buttonCancelRec_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void buttonCancelRecPar_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void buttonCancelRecImpar_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Nothing happens for an empty signal. The whole form is disabled while the device plays,
        /// so no second play or recording can start. Errors are shown in a box, and the form is
        /// re-enabled in both cases.
        /// </summary>
        void Play(List<int> ir)
        {
            if (ir == null || ir.Count == 0)
                return;
            this.Enabled = false;
            try
            {
				if (comboBoxFreq.SelectedIndex == CB_FREQ_INDEX_DEFAULT)
					libbj254.Bj254.Instance.IrPlay(ir);
				else
					libbj254.Bj254.Instance.IrPlay56kHz(ir);
            }
            catch (Exception x)
            {
                MessageBox.Show(Program.MsjError(x), "NORDEREN Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Locks or unlocks the dialog around a recording, including the window close box and
        /// OK/Cancel. Record and test buttons are enabled only for the IR mode that is selected.
        /// </summary>
        void ControlsEnabled(bool status)
        {
            ControlBox = status;
            textBoxName.Enabled = status;
            radioButtonEstandardIR.Enabled = status;
            buttonGrabar.Enabled = buttonProbar.Enabled = status && radioButtonEstandardIR.Checked;
            radioButtonParImparIR.Enabled = status;
            buttonGrabarPar.Enabled = buttonProbarPar.Enabled = status && radioButtonParImparIR.Checked;
            buttonGrabarImpar.Enabled = buttonProbarImpar.Enabled = status && radioButtonParImparIR.Checked;
            groupBoxEjecucionIR.Enabled = status;
			
			try
			{
				// The frequency group needs both status and device support. If Has56kHz throws,
				// the group keeps its previous state.
				groupBoxFreqIR.Enabled = status && libbj254.Bj254.Instance.Has56kHz;
			}
			catch { }
			
            buttonOK.Enabled = buttonCancel.Enabled = status;
        }

        /// <summary>
        /// The order matters. Controls are locked and the matching cancel button is raised to the
        /// top of the z-order before the asynchronous recording starts. FormWait is then shown
        /// modally while the device records.
        /// </summary>
        void Rec(string que)
        {
            ControlsEnabled(false);
            switch (que)
            {
                case "STANDARD":
                    buttonCancelRec.Enabled = true;
                    buttonCancelRec.BringToFront();
                    break;
                case "PAR":
                    buttonCancelRecPar.Enabled = true;
                    buttonCancelRecPar.BringToFront();
                    break;
                case "IMPAR":
                    buttonCancelRecImpar.Enabled = true;
                    buttonCancelRecImpar.BringToFront();
                    break;
            }
            // Set before the recording starts, so the completion handler knows which list to fill.
            elQue = que;
            try
            {
				if (comboBoxFreq.SelectedIndex == CB_FREQ_INDEX_DEFAULT)
					libbj254.Bj254.Instance.IrRecAsync();
				else
					libbj254.Bj254.Instance.IrRec56kHzAsync();
				new FormWait().ShowDialog();
            }
            catch (Exception x)
            {
                MessageBox.Show(Program.MsjError(x), "NORDEREN Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // No recording will report back, so the dialog is given back as it was.
                buttonCancelRec.SendToBack();
                buttonCancelRecPar.SendToBack();
                buttonCancelRecImpar.SendToBack();
                ControlsEnabled(true);
                // Recomputes the IR button states from the selected mode and the lists, which
                // ControlsEnabled(true) does not check.
                radioButtonsTipoIR_CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Asks the device to cancel only if it reports that it is still recording. Clearing elQue
        /// means a later completion matches no case and stores nothing.
        /// </summary>
        void Cancel()
        {
            if (libbj254.Bj254.Instance.IsRecording)
                libbj254.Bj254.Instance.IrRecCancelAsync();
            elQue = null;
        }

        /// <summary>
        /// A null result is treated as a failed recording: an error is shown and the whole dialog
        /// closes with Cancel. Otherwise the controls are unlocked, and the result goes to the list
        /// that elQue names.
        /// </summary>
        private void bj254_IrRecCompleted(List<int> matriz)
        {
            if (matriz == null)
            {
                MessageBox.Show(Properties.Resources.MsgBoxErrorGrabarIR, "NORDEREN Control", MessageBoxButtons.OK, MessageBoxIcon.Error);
                elQue = null;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            ControlsEnabled(true);
            switch (elQue)
            {
                case "STANDARD":
                    buttonCancelRec.SendToBack();
                    // An empty result clears IRPar and disables the test button.
                    if (matriz != null && matriz.Count > 0)
                        IRPar = matriz;
                    else
                    {
                        IRPar = null;
                        buttonProbar.Enabled = false;
                    }
                    break;
                case "PAR":
                    buttonCancelRecPar.SendToBack();
                     if (matriz != null && matriz.Count > 0)
                        IRPar = matriz;
                    else
                    {
                        IRPar = null;
                        buttonProbarPar.Enabled = false;
                    }
                    // Recording one half leaves the other list as it was and sets its test button
                    // from whether that list holds data.
                    if (IRImpar != null && IRImpar.Count != 0)
                        buttonProbarImpar.Enabled = true;
                    else
                        buttonProbarImpar.Enabled = false;
                    break;
                case "IMPAR":
                    buttonCancelRecImpar.SendToBack();
                     if (matriz != null && matriz.Count > 0)
                        IRImpar = matriz;
                    else
                    {
                        IRImpar = null;
                        buttonProbarImpar.Enabled = false;
                    }
                    if (IRPar != null && IRPar.Count != 0)
                        buttonProbarPar.Enabled = true;
                    else
                        buttonProbarPar.Enabled = false;
                    break;
            }
            // Cleared so a later completion without a new Rec stores nothing.
            elQue = null;
        }

        /// <summary>
        /// Builds a new Accion rather than editing the stored one. For example, 2.5 seconds in a
        /// duration field becomes Duration 2500.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            libperseo.Accion acc = new libperseo.Accion();
            acc.Name = textBoxName.Text;
            switch (comboBoxTipo.SelectedIndex)
            {
                case ID_WAIT:
                    // A wait action is written with Code 255 and Duration in milliseconds.
                    acc.Code = 255;
                    acc.Duration = (int)(1000 * numericUpDownTWAIT.Value);
                    break;
                case ID_RF:
                    acc.Code = (int)numericUpDownCodigo.Value;
                    if (radioButtonMantenerRF.Checked)
                        acc.Duration = -1;
                    else if (radioButtonUnaVezRF.Checked)
                        acc.Duration = 0;
                    else
                        acc.Duration = (int)(1000 * numericUpDownTRF.Value);
                    break;
                case ID_IR:
                    if (radioButtonEstandardIR.Checked)
                    {
                        // A standard signal is saved with Code 0, and Ir is set only if a
                        // recording exists.
                        acc.Code = 0;
                        if (IRPar != null)
                            acc.Ir = new libperseo.IR(new List<int>(IRPar.ToArray()), null);
                    }
                    else
                    {
                        // Par/impar is saved with Code -1, and Ir is set only when both halves
                        // exist.
                        acc.Code = -1;
                        if (IRPar != null && IRImpar != null)
                            acc.Ir = new libperseo.IR(new List<int>(IRPar.ToArray()), new List<int>(IRImpar.ToArray()));
                    }
                    if (radioButtonMantenerIR.Checked)
                        acc.Duration = -1;
                    else if (radioButtonUnaVezIR.Checked)
                        acc.Duration = 0;
                    else
                        acc.Duration = (int)(1000 * numericUpDownTIR.Value);
					
					acc.Ir.Is56kHz = comboBoxFreq.SelectedIndex == CB_FREQ_INDEX_56kHz;
                    break;
				case ID_KNX:
                    // A KNX action is written with Code -455, and Knx holds the combo index from 0
                    // to 127.
                    acc.Code = -455;
					acc.Knx = comboBoxKnx.SelectedIndex;
                    if (radioButtonMantenerKnx.Checked)
                        acc.Duration = -1;
                    else if (radioButtonUnaVezKnx.Checked)
                        acc.Duration = 0;
                    else
                        acc.Duration = (int)(1000 * numericUpDownTKnx.Value);
                    break;
            }
            // Replaces the property for the caller. Setting DialogResult on a modally shown form
            // closes it.
            accion = acc;
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Matches the designer's DialogResult.Cancel on this button, and leaves accion as it
            // was.
            DialogResult = DialogResult.Cancel;
        }
    }
}
