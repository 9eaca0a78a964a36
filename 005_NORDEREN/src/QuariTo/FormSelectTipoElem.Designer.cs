namespace QuariTo
{
    partial class FormSelectTipoElem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectTipoElem));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnTelevisor = new System.Windows.Forms.Button();
            this.btnTelefono = new System.Windows.Forms.Button();
            this.btnReceptor = new System.Windows.Forms.Button();
            this.btnDecodificador = new System.Windows.Forms.Button();
            this.btnCama = new System.Windows.Forms.Button();
            this.btnAlarma = new System.Windows.Forms.Button();
            this.btnTVSencilla = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnTelevisor
            // 
            resources.ApplyResources(this.btnTelevisor, "btnTelevisor");
            this.btnTelevisor.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.TvIcon;
            this.btnTelevisor.Name = "btnTelevisor";
            this.btnTelevisor.UseVisualStyleBackColor = true;
            this.btnTelevisor.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // btnTelefono
            // 
            resources.ApplyResources(this.btnTelefono, "btnTelefono");
            this.btnTelefono.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.telefono;
            this.btnTelefono.Name = "btnTelefono";
            this.btnTelefono.UseVisualStyleBackColor = true;
            this.btnTelefono.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // btnReceptor
            // 
            resources.ApplyResources(this.btnReceptor, "btnReceptor");
            this.btnReceptor.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.socket;
            this.btnReceptor.Name = "btnReceptor";
            this.btnReceptor.UseVisualStyleBackColor = true;
            this.btnReceptor.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // btnDecodificador
            // 
            resources.ApplyResources(this.btnDecodificador, "btnDecodificador");
            this.btnDecodificador.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.decodificadorIcon;
            this.btnDecodificador.Name = "btnDecodificador";
            this.btnDecodificador.UseVisualStyleBackColor = true;
            this.btnDecodificador.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // btnCama
            // 
            resources.ApplyResources(this.btnCama, "btnCama");
            this.btnCama.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.cmaIcon;
            this.btnCama.Name = "btnCama";
            this.btnCama.UseVisualStyleBackColor = true;
            this.btnCama.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // btnAlarma
            // 
            resources.ApplyResources(this.btnAlarma, "btnAlarma");
            this.btnAlarma.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.alarm;
            this.btnAlarma.Name = "btnAlarma";
            this.btnAlarma.UseVisualStyleBackColor = true;
            this.btnAlarma.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // btnTVSencilla
            // 
            resources.ApplyResources(this.btnTVSencilla, "btnTVSencilla");
            this.btnTVSencilla.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.TvIcon;
            this.btnTVSencilla.Name = "btnTVSencilla";
            this.btnTVSencilla.UseVisualStyleBackColor = true;
            this.btnTVSencilla.Click += new System.EventHandler(this.btnElem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTelevisor);
            this.groupBox1.Controls.Add(this.btnTVSencilla);
            this.groupBox1.Controls.Add(this.btnAlarma);
            this.groupBox1.Controls.Add(this.btnCama);
            this.groupBox1.Controls.Add(this.btnDecodificador);
            this.groupBox1.Controls.Add(this.btnTelefono);
            this.groupBox1.Controls.Add(this.btnReceptor);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // FormSelectTipoElem
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectTipoElem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnAlarma;
        private System.Windows.Forms.Button btnCama;
        private System.Windows.Forms.Button btnDecodificador;
        private System.Windows.Forms.Button btnReceptor;
        private System.Windows.Forms.Button btnTelevisor;
        private System.Windows.Forms.Button btnTelefono;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnTVSencilla;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
