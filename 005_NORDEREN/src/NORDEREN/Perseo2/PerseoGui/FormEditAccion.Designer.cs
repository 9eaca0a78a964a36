namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormEditAccion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccion));
            this.panelIR = new System.Windows.Forms.Panel();
            this.groupBoxFreqIR = new System.Windows.Forms.GroupBox();
            this.labelFreq = new System.Windows.Forms.Label();
            this.comboBoxFreq = new System.Windows.Forms.ComboBox();
            this.groupBoxEjecucionIR = new System.Windows.Forms.GroupBox();
            this.labelSegundosIR = new System.Windows.Forms.Label();
            this.numericUpDownTIR = new System.Windows.Forms.NumericUpDown();
            this.radioButtonDuracionIR = new System.Windows.Forms.RadioButton();
            this.radioButtonUnaVezIR = new System.Windows.Forms.RadioButton();
            this.radioButtonMantenerIR = new System.Windows.Forms.RadioButton();
            this.groupBoxSenyalIR = new System.Windows.Forms.GroupBox();
            this.buttonProbarPar = new System.Windows.Forms.Button();
            this.buttonGrabarPar = new System.Windows.Forms.Button();
            this.labelPar = new System.Windows.Forms.Label();
            this.buttonProbarImpar = new System.Windows.Forms.Button();
            this.buttonGrabarImpar = new System.Windows.Forms.Button();
            this.labelImpar = new System.Windows.Forms.Label();
            this.buttonProbar = new System.Windows.Forms.Button();
            this.buttonGrabar = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.radioButtonParImparIR = new System.Windows.Forms.RadioButton();
            this.radioButtonEstandardIR = new System.Windows.Forms.RadioButton();
            this.buttonCancelRecPar = new System.Windows.Forms.Button();
            this.buttonCancelRecImpar = new System.Windows.Forms.Button();
            this.buttonCancelRec = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxTipo = new System.Windows.Forms.ComboBox();
            this.labelTipo = new System.Windows.Forms.Label();
            this.labelAccion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.panelEsperar = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.labelSegundosWait = new System.Windows.Forms.Label();
            this.numericUpDownTWAIT = new System.Windows.Forms.NumericUpDown();
            this.panelRF = new System.Windows.Forms.Panel();
            this.groupBoxCodigoRF = new System.Windows.Forms.GroupBox();
            this.labelCodigo = new System.Windows.Forms.Label();
            this.numericUpDownCodigo = new System.Windows.Forms.NumericUpDown();
            this.groupBoxEjecucionRF = new System.Windows.Forms.GroupBox();
            this.labelSegundosRF = new System.Windows.Forms.Label();
            this.numericUpDownTRF = new System.Windows.Forms.NumericUpDown();
            this.radioButtonDuracionRF = new System.Windows.Forms.RadioButton();
            this.radioButtonUnaVezRF = new System.Windows.Forms.RadioButton();
            this.radioButtonMantenerRF = new System.Windows.Forms.RadioButton();
            this.panelKNX = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelSegundosKnx = new System.Windows.Forms.Label();
            this.numericUpDownTKnx = new System.Windows.Forms.NumericUpDown();
            this.radioButtonDuracionKnx = new System.Windows.Forms.RadioButton();
            this.radioButtonUnaVezKnx = new System.Windows.Forms.RadioButton();
            this.radioButtonMantenerKnx = new System.Windows.Forms.RadioButton();
            this.comboBoxKnx = new System.Windows.Forms.ComboBox();
            this.panelIR.SuspendLayout();
            this.groupBoxFreqIR.SuspendLayout();
            this.groupBoxEjecucionIR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTIR)).BeginInit();
            this.groupBoxSenyalIR.SuspendLayout();
            this.panelEsperar.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTWAIT)).BeginInit();
            this.panelRF.SuspendLayout();
            this.groupBoxCodigoRF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCodigo)).BeginInit();
            this.groupBoxEjecucionRF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTRF)).BeginInit();
            this.panelKNX.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTKnx)).BeginInit();
            this.SuspendLayout();
            // 
            // panelIR
            // 
            this.panelIR.Controls.Add(this.groupBoxFreqIR);
            this.panelIR.Controls.Add(this.groupBoxEjecucionIR);
            this.panelIR.Controls.Add(this.groupBoxSenyalIR);
            resources.ApplyResources(this.panelIR, "panelIR");
            this.panelIR.Name = "panelIR";
            // 
            // groupBoxFreqIR
            // 
            this.groupBoxFreqIR.Controls.Add(this.labelFreq);
            this.groupBoxFreqIR.Controls.Add(this.comboBoxFreq);
            resources.ApplyResources(this.groupBoxFreqIR, "groupBoxFreqIR");
            this.groupBoxFreqIR.Name = "groupBoxFreqIR";
            this.groupBoxFreqIR.TabStop = false;
            // 
            // labelFreq
            // 
            resources.ApplyResources(this.labelFreq, "labelFreq");
            this.labelFreq.Name = "labelFreq";
            // 
            // comboBoxFreq
            // 
            this.comboBoxFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFreq.FormattingEnabled = true;
            this.comboBoxFreq.Items.AddRange(new object[] {
            resources.GetString("comboBoxFreq.Items"),
            resources.GetString("comboBoxFreq.Items1")});
            resources.ApplyResources(this.comboBoxFreq, "comboBoxFreq");
            this.comboBoxFreq.Name = "comboBoxFreq";
            this.comboBoxFreq.SelectedIndexChanged += new System.EventHandler(this.comboBoxFreq_SelectedIndexChanged);
            // 
            // groupBoxEjecucionIR
            // 
            this.groupBoxEjecucionIR.Controls.Add(this.labelSegundosIR);
            this.groupBoxEjecucionIR.Controls.Add(this.numericUpDownTIR);
            this.groupBoxEjecucionIR.Controls.Add(this.radioButtonDuracionIR);
            this.groupBoxEjecucionIR.Controls.Add(this.radioButtonUnaVezIR);
            this.groupBoxEjecucionIR.Controls.Add(this.radioButtonMantenerIR);
            resources.ApplyResources(this.groupBoxEjecucionIR, "groupBoxEjecucionIR");
            this.groupBoxEjecucionIR.Name = "groupBoxEjecucionIR";
            this.groupBoxEjecucionIR.TabStop = false;
            // 
            // labelSegundosIR
            // 
            resources.ApplyResources(this.labelSegundosIR, "labelSegundosIR");
            this.labelSegundosIR.Name = "labelSegundosIR";
            // 
            // numericUpDownTIR
            // 
            this.numericUpDownTIR.DecimalPlaces = 1;
            this.numericUpDownTIR.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownTIR, "numericUpDownTIR");
            this.numericUpDownTIR.Name = "numericUpDownTIR";
            // 
            // radioButtonDuracionIR
            // 
            resources.ApplyResources(this.radioButtonDuracionIR, "radioButtonDuracionIR");
            this.radioButtonDuracionIR.Name = "radioButtonDuracionIR";
            this.radioButtonDuracionIR.TabStop = true;
            this.radioButtonDuracionIR.UseVisualStyleBackColor = true;
            this.radioButtonDuracionIR.CheckedChanged += new System.EventHandler(this.radioButtonsIR_CheckedChanged);
            // 
            // radioButtonUnaVezIR
            // 
            resources.ApplyResources(this.radioButtonUnaVezIR, "radioButtonUnaVezIR");
            this.radioButtonUnaVezIR.Name = "radioButtonUnaVezIR";
            this.radioButtonUnaVezIR.TabStop = true;
            this.radioButtonUnaVezIR.UseVisualStyleBackColor = true;
            this.radioButtonUnaVezIR.CheckedChanged += new System.EventHandler(this.radioButtonsIR_CheckedChanged);
            // 
            // radioButtonMantenerIR
            // 
            resources.ApplyResources(this.radioButtonMantenerIR, "radioButtonMantenerIR");
            this.radioButtonMantenerIR.Name = "radioButtonMantenerIR";
            this.radioButtonMantenerIR.TabStop = true;
            this.radioButtonMantenerIR.UseVisualStyleBackColor = true;
            this.radioButtonMantenerIR.CheckedChanged += new System.EventHandler(this.radioButtonsIR_CheckedChanged);
            // 
            // groupBoxSenyalIR
            // 
            this.groupBoxSenyalIR.Controls.Add(this.buttonProbarPar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonGrabarPar);
            this.groupBoxSenyalIR.Controls.Add(this.labelPar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonProbarImpar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonGrabarImpar);
            this.groupBoxSenyalIR.Controls.Add(this.labelImpar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonProbar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonGrabar);
            this.groupBoxSenyalIR.Controls.Add(this.label6);
            this.groupBoxSenyalIR.Controls.Add(this.radioButtonParImparIR);
            this.groupBoxSenyalIR.Controls.Add(this.radioButtonEstandardIR);
            this.groupBoxSenyalIR.Controls.Add(this.buttonCancelRecPar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonCancelRecImpar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonCancelRec);
            resources.ApplyResources(this.groupBoxSenyalIR, "groupBoxSenyalIR");
            this.groupBoxSenyalIR.Name = "groupBoxSenyalIR";
            this.groupBoxSenyalIR.TabStop = false;
            // 
            // buttonProbarPar
            // 
            resources.ApplyResources(this.buttonProbarPar, "buttonProbarPar");
            this.buttonProbarPar.Name = "buttonProbarPar";
            this.buttonProbarPar.UseVisualStyleBackColor = true;
            this.buttonProbarPar.Click += new System.EventHandler(this.buttonProbarPar_Click);
            // 
            // buttonGrabarPar
            // 
            resources.ApplyResources(this.buttonGrabarPar, "buttonGrabarPar");
            this.buttonGrabarPar.Name = "buttonGrabarPar";
            this.buttonGrabarPar.UseVisualStyleBackColor = true;
            this.buttonGrabarPar.Click += new System.EventHandler(this.buttonGrabarPar_Click);
            // 
            // labelPar
            // 
            resources.ApplyResources(this.labelPar, "labelPar");
            this.labelPar.Name = "labelPar";
            // 
            // buttonProbarImpar
            // 
            resources.ApplyResources(this.buttonProbarImpar, "buttonProbarImpar");
            this.buttonProbarImpar.Name = "buttonProbarImpar";
            this.buttonProbarImpar.UseVisualStyleBackColor = true;
            this.buttonProbarImpar.Click += new System.EventHandler(this.buttonProbarImpar_Click);
            // 
            // buttonGrabarImpar
            // 
            resources.ApplyResources(this.buttonGrabarImpar, "buttonGrabarImpar");
            this.buttonGrabarImpar.Name = "buttonGrabarImpar";
            this.buttonGrabarImpar.UseVisualStyleBackColor = true;
            this.buttonGrabarImpar.Click += new System.EventHandler(this.buttonGrabarImpar_Click);
            // 
            // labelImpar
            // 
            resources.ApplyResources(this.labelImpar, "labelImpar");
            this.labelImpar.Name = "labelImpar";
            // 
            // buttonProbar
            // 
            resources.ApplyResources(this.buttonProbar, "buttonProbar");
            this.buttonProbar.Name = "buttonProbar";
            this.buttonProbar.UseVisualStyleBackColor = true;
            this.buttonProbar.Click += new System.EventHandler(this.buttonProbar_Click);
            // 
            // buttonGrabar
            // 
            resources.ApplyResources(this.buttonGrabar, "buttonGrabar");
            this.buttonGrabar.Name = "buttonGrabar";
            this.buttonGrabar.UseVisualStyleBackColor = true;
            this.buttonGrabar.Click += new System.EventHandler(this.buttonGrabar_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // radioButtonParImparIR
            // 
            resources.ApplyResources(this.radioButtonParImparIR, "radioButtonParImparIR");
            this.radioButtonParImparIR.Name = "radioButtonParImparIR";
            this.radioButtonParImparIR.TabStop = true;
            this.radioButtonParImparIR.UseVisualStyleBackColor = true;
            this.radioButtonParImparIR.CheckedChanged += new System.EventHandler(this.radioButtonsTipoIR_CheckedChanged);
            // 
            // radioButtonEstandardIR
            // 
            resources.ApplyResources(this.radioButtonEstandardIR, "radioButtonEstandardIR");
            this.radioButtonEstandardIR.Checked = true;
            this.radioButtonEstandardIR.Name = "radioButtonEstandardIR";
            this.radioButtonEstandardIR.TabStop = true;
            this.radioButtonEstandardIR.UseVisualStyleBackColor = true;
            this.radioButtonEstandardIR.CheckedChanged += new System.EventHandler(this.radioButtonsTipoIR_CheckedChanged);
            // 
            // buttonCancelRecPar
            // 
            resources.ApplyResources(this.buttonCancelRecPar, "buttonCancelRecPar");
            this.buttonCancelRecPar.Name = "buttonCancelRecPar";
            this.buttonCancelRecPar.UseVisualStyleBackColor = true;
            this.buttonCancelRecPar.Click += new System.EventHandler(this.buttonCancelRecPar_Click);
            // 
            // buttonCancelRecImpar
            // 
            resources.ApplyResources(this.buttonCancelRecImpar, "buttonCancelRecImpar");
            this.buttonCancelRecImpar.Name = "buttonCancelRecImpar";
            this.buttonCancelRecImpar.UseVisualStyleBackColor = true;
            this.buttonCancelRecImpar.Click += new System.EventHandler(this.buttonCancelRecImpar_Click);
            // 
            // buttonCancelRec
            // 
            resources.ApplyResources(this.buttonCancelRec, "buttonCancelRec");
            this.buttonCancelRec.Name = "buttonCancelRec";
            this.buttonCancelRec.UseVisualStyleBackColor = true;
            this.buttonCancelRec.Click += new System.EventHandler(this.buttonCancelRec_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxTipo
            // 
            this.comboBoxTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxTipo, "comboBoxTipo");
            this.comboBoxTipo.FormattingEnabled = true;
            this.comboBoxTipo.Items.AddRange(new object[] {
            resources.GetString("comboBoxTipo.Items"),
            resources.GetString("comboBoxTipo.Items1"),
            resources.GetString("comboBoxTipo.Items2"),
            resources.GetString("comboBoxTipo.Items3")});
            this.comboBoxTipo.Name = "comboBoxTipo";
            this.comboBoxTipo.SelectedIndexChanged += new System.EventHandler(this.comboBoxTipo_SelectedIndexChanged);
            // 
            // labelTipo
            // 
            resources.ApplyResources(this.labelTipo, "labelTipo");
            this.labelTipo.Name = "labelTipo";
            // 
            // labelAccion
            // 
            resources.ApplyResources(this.labelAccion, "labelAccion");
            this.labelAccion.Name = "labelAccion";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // panelEsperar
            // 
            this.panelEsperar.Controls.Add(this.groupBox6);
            resources.ApplyResources(this.panelEsperar, "panelEsperar");
            this.panelEsperar.Name = "panelEsperar";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.labelSegundosWait);
            this.groupBox6.Controls.Add(this.numericUpDownTWAIT);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // labelSegundosWait
            // 
            resources.ApplyResources(this.labelSegundosWait, "labelSegundosWait");
            this.labelSegundosWait.Name = "labelSegundosWait";
            // 
            // numericUpDownTWAIT
            // 
            this.numericUpDownTWAIT.DecimalPlaces = 1;
            this.numericUpDownTWAIT.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownTWAIT, "numericUpDownTWAIT");
            this.numericUpDownTWAIT.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownTWAIT.Name = "numericUpDownTWAIT";
            // 
            // panelRF
            // 
            this.panelRF.Controls.Add(this.groupBoxCodigoRF);
            this.panelRF.Controls.Add(this.groupBoxEjecucionRF);
            resources.ApplyResources(this.panelRF, "panelRF");
            this.panelRF.Name = "panelRF";
            // 
            // groupBoxCodigoRF
            // 
            this.groupBoxCodigoRF.Controls.Add(this.labelCodigo);
            this.groupBoxCodigoRF.Controls.Add(this.numericUpDownCodigo);
            resources.ApplyResources(this.groupBoxCodigoRF, "groupBoxCodigoRF");
            this.groupBoxCodigoRF.Name = "groupBoxCodigoRF";
            this.groupBoxCodigoRF.TabStop = false;
            // 
            // labelCodigo
            // 
            resources.ApplyResources(this.labelCodigo, "labelCodigo");
            this.labelCodigo.Name = "labelCodigo";
            // 
            // numericUpDownCodigo
            // 
            resources.ApplyResources(this.numericUpDownCodigo, "numericUpDownCodigo");
            this.numericUpDownCodigo.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.numericUpDownCodigo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCodigo.Name = "numericUpDownCodigo";
            this.numericUpDownCodigo.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.numericUpDownCodigo.ValueChanged += new System.EventHandler(this.numericUpDownCodigo_ValueChanged);
            // 
            // groupBoxEjecucionRF
            // 
            this.groupBoxEjecucionRF.Controls.Add(this.labelSegundosRF);
            this.groupBoxEjecucionRF.Controls.Add(this.numericUpDownTRF);
            this.groupBoxEjecucionRF.Controls.Add(this.radioButtonDuracionRF);
            this.groupBoxEjecucionRF.Controls.Add(this.radioButtonUnaVezRF);
            this.groupBoxEjecucionRF.Controls.Add(this.radioButtonMantenerRF);
            resources.ApplyResources(this.groupBoxEjecucionRF, "groupBoxEjecucionRF");
            this.groupBoxEjecucionRF.Name = "groupBoxEjecucionRF";
            this.groupBoxEjecucionRF.TabStop = false;
            // 
            // labelSegundosRF
            // 
            resources.ApplyResources(this.labelSegundosRF, "labelSegundosRF");
            this.labelSegundosRF.Name = "labelSegundosRF";
            // 
            // numericUpDownTRF
            // 
            this.numericUpDownTRF.DecimalPlaces = 1;
            this.numericUpDownTRF.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownTRF, "numericUpDownTRF");
            this.numericUpDownTRF.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownTRF.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTRF.Name = "numericUpDownTRF";
            this.numericUpDownTRF.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // radioButtonDuracionRF
            // 
            resources.ApplyResources(this.radioButtonDuracionRF, "radioButtonDuracionRF");
            this.radioButtonDuracionRF.Name = "radioButtonDuracionRF";
            this.radioButtonDuracionRF.UseVisualStyleBackColor = true;
            this.radioButtonDuracionRF.CheckedChanged += new System.EventHandler(this.radioButtonsRF_CheckedChanged);
            // 
            // radioButtonUnaVezRF
            // 
            resources.ApplyResources(this.radioButtonUnaVezRF, "radioButtonUnaVezRF");
            this.radioButtonUnaVezRF.Name = "radioButtonUnaVezRF";
            this.radioButtonUnaVezRF.UseVisualStyleBackColor = true;
            this.radioButtonUnaVezRF.CheckedChanged += new System.EventHandler(this.radioButtonsRF_CheckedChanged);
            // 
            // radioButtonMantenerRF
            // 
            resources.ApplyResources(this.radioButtonMantenerRF, "radioButtonMantenerRF");
            this.radioButtonMantenerRF.Name = "radioButtonMantenerRF";
            this.radioButtonMantenerRF.UseVisualStyleBackColor = true;
            this.radioButtonMantenerRF.CheckedChanged += new System.EventHandler(this.radioButtonsRF_CheckedChanged);
            // 
            // panelKNX
            // 
            this.panelKNX.Controls.Add(this.groupBox1);
            this.panelKNX.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.panelKNX, "panelKNX");
            this.panelKNX.Name = "panelKNX";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxKnx);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelSegundosKnx);
            this.groupBox2.Controls.Add(this.numericUpDownTKnx);
            this.groupBox2.Controls.Add(this.radioButtonDuracionKnx);
            this.groupBox2.Controls.Add(this.radioButtonUnaVezKnx);
            this.groupBox2.Controls.Add(this.radioButtonMantenerKnx);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // labelSegundosKnx
            // 
            resources.ApplyResources(this.labelSegundosKnx, "labelSegundosKnx");
            this.labelSegundosKnx.Name = "labelSegundosKnx";
            // 
            // numericUpDownTKnx
            // 
            this.numericUpDownTKnx.DecimalPlaces = 1;
            this.numericUpDownTKnx.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownTKnx, "numericUpDownTKnx");
            this.numericUpDownTKnx.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownTKnx.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTKnx.Name = "numericUpDownTKnx";
            this.numericUpDownTKnx.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // radioButtonDuracionKnx
            // 
            resources.ApplyResources(this.radioButtonDuracionKnx, "radioButtonDuracionKnx");
            this.radioButtonDuracionKnx.Name = "radioButtonDuracionKnx";
            this.radioButtonDuracionKnx.UseVisualStyleBackColor = true;
            this.radioButtonDuracionKnx.CheckedChanged += new System.EventHandler(this.radioButtonsKnx_CheckedChanged);
            // 
            // radioButtonUnaVezKnx
            // 
            resources.ApplyResources(this.radioButtonUnaVezKnx, "radioButtonUnaVezKnx");
            this.radioButtonUnaVezKnx.Name = "radioButtonUnaVezKnx";
            this.radioButtonUnaVezKnx.UseVisualStyleBackColor = true;
            this.radioButtonUnaVezKnx.CheckedChanged += new System.EventHandler(this.radioButtonsKnx_CheckedChanged);
            // 
            // radioButtonMantenerKnx
            // 
            resources.ApplyResources(this.radioButtonMantenerKnx, "radioButtonMantenerKnx");
            this.radioButtonMantenerKnx.Name = "radioButtonMantenerKnx";
            this.radioButtonMantenerKnx.UseVisualStyleBackColor = true;
            this.radioButtonMantenerKnx.CheckedChanged += new System.EventHandler(this.radioButtonsKnx_CheckedChanged);
            // 
            // comboBoxKnx
            // 
            this.comboBoxKnx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxKnx, "comboBoxKnx");
            this.comboBoxKnx.FormattingEnabled = true;
            this.comboBoxKnx.Name = "comboBoxKnx";
            // 
            // FormEditAccion
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelKNX);
            this.Controls.Add(this.panelIR);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxTipo);
            this.Controls.Add(this.labelTipo);
            this.Controls.Add(this.labelAccion);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.panelEsperar);
            this.Controls.Add(this.panelRF);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditAccion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormEditAccion_Load);
            this.panelIR.ResumeLayout(false);
            this.groupBoxFreqIR.ResumeLayout(false);
            this.groupBoxEjecucionIR.ResumeLayout(false);
            this.groupBoxEjecucionIR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTIR)).EndInit();
            this.groupBoxSenyalIR.ResumeLayout(false);
            this.groupBoxSenyalIR.PerformLayout();
            this.panelEsperar.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTWAIT)).EndInit();
            this.panelRF.ResumeLayout(false);
            this.groupBoxCodigoRF.ResumeLayout(false);
            this.groupBoxCodigoRF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCodigo)).EndInit();
            this.groupBoxEjecucionRF.ResumeLayout(false);
            this.groupBoxEjecucionRF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTRF)).EndInit();
            this.panelKNX.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTKnx)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelIR;
        private System.Windows.Forms.GroupBox groupBoxEjecucionIR;
        private System.Windows.Forms.Label labelSegundosIR;
        private System.Windows.Forms.NumericUpDown numericUpDownTIR;
        private System.Windows.Forms.RadioButton radioButtonDuracionIR;
        private System.Windows.Forms.RadioButton radioButtonUnaVezIR;
        private System.Windows.Forms.RadioButton radioButtonMantenerIR;
        private System.Windows.Forms.GroupBox groupBoxSenyalIR;
        private System.Windows.Forms.Button buttonProbarPar;
        private System.Windows.Forms.Button buttonGrabarPar;
        private System.Windows.Forms.Label labelPar;
        private System.Windows.Forms.Button buttonProbarImpar;
        private System.Windows.Forms.Button buttonGrabarImpar;
        private System.Windows.Forms.Label labelImpar;
        private System.Windows.Forms.Button buttonProbar;
        private System.Windows.Forms.Button buttonGrabar;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton radioButtonParImparIR;
        private System.Windows.Forms.RadioButton radioButtonEstandardIR;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxTipo;
        private System.Windows.Forms.Label labelTipo;
        private System.Windows.Forms.Label labelAccion;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Panel panelEsperar;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label labelSegundosWait;
        private System.Windows.Forms.NumericUpDown numericUpDownTWAIT;
        private System.Windows.Forms.Panel panelRF;
        private System.Windows.Forms.GroupBox groupBoxCodigoRF;
        private System.Windows.Forms.Label labelCodigo;
        private System.Windows.Forms.NumericUpDown numericUpDownCodigo;
        private System.Windows.Forms.GroupBox groupBoxEjecucionRF;
        private System.Windows.Forms.Label labelSegundosRF;
        private System.Windows.Forms.NumericUpDown numericUpDownTRF;
        private System.Windows.Forms.RadioButton radioButtonDuracionRF;
        private System.Windows.Forms.RadioButton radioButtonUnaVezRF;
        private System.Windows.Forms.RadioButton radioButtonMantenerRF;
        private System.Windows.Forms.Button buttonCancelRecPar;
        private System.Windows.Forms.Button buttonCancelRecImpar;
        private System.Windows.Forms.Button buttonCancelRec;
        private System.Windows.Forms.Label labelFreq;
        private System.Windows.Forms.ComboBox comboBoxFreq;
        private System.Windows.Forms.GroupBox groupBoxFreqIR;
        private System.Windows.Forms.Panel panelKNX;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelSegundosKnx;
        private System.Windows.Forms.NumericUpDown numericUpDownTKnx;
        private System.Windows.Forms.RadioButton radioButtonDuracionKnx;
        private System.Windows.Forms.RadioButton radioButtonUnaVezKnx;
        private System.Windows.Forms.RadioButton radioButtonMantenerKnx;
        private System.Windows.Forms.ComboBox comboBoxKnx;
    }
}
