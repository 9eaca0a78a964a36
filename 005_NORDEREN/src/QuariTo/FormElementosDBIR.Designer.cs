namespace QuariTo
{
    partial class FormElementosDBIR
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormElementosDBIR));
            this.listViewElementos = new System.Windows.Forms.ListView();
            this.comboBoxFabricante = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ElementsIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewElementos
            // 
            resources.ApplyResources(this.listViewElementos, "listViewElementos");
            this.listViewElementos.FullRowSelect = true;
            this.listViewElementos.HideSelection = false;
            this.listViewElementos.MultiSelect = false;
            this.listViewElementos.Name = "listViewElementos";
            this.listViewElementos.UseCompatibleStateImageBehavior = false;
            this.listViewElementos.View = System.Windows.Forms.View.Tile;
            this.listViewElementos.SelectedIndexChanged += new System.EventHandler(this.listViewElementos_SelectedIndexChanged);
            this.listViewElementos.DoubleClick += new System.EventHandler(this.listViewElementos_DoubleClick);
            // 
            // comboBoxFabricante
            // 
            this.comboBoxFabricante.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxFabricante, "comboBoxFabricante");
            this.comboBoxFabricante.FormattingEnabled = true;
            this.comboBoxFabricante.Name = "comboBoxFabricante";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ElementsIcons
            // 
            this.ElementsIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ElementsIcons.ImageStream")));
            this.ElementsIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ElementsIcons.Images.SetKeyName(0, "alarma");
            this.ElementsIcons.Images.SetKeyName(1, "cama");
            this.ElementsIcons.Images.SetKeyName(2, "cortina");
            this.ElementsIcons.Images.SetKeyName(3, "decodificador");
            this.ElementsIcons.Images.SetKeyName(4, "interfono");
            this.ElementsIcons.Images.SetKeyName(5, "interruptor_luz");
            this.ElementsIcons.Images.SetKeyName(6, "persiana");
            this.ElementsIcons.Images.SetKeyName(7, "puerta");
            this.ElementsIcons.Images.SetKeyName(8, "receptor");
            this.ElementsIcons.Images.SetKeyName(9, "reproductor_dvd");
            this.ElementsIcons.Images.SetKeyName(10, "silla");
            this.ElementsIcons.Images.SetKeyName(11, "sistema_audio");
            this.ElementsIcons.Images.SetKeyName(12, "telefono");
            this.ElementsIcons.Images.SetKeyName(13, "television");
            this.ElementsIcons.Images.SetKeyName(14, "transmitir");
            this.ElementsIcons.Images.SetKeyName(15, "ventana");
            this.ElementsIcons.Images.SetKeyName(16, "tele");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormElementosDBIR
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxFabricante);
            this.Controls.Add(this.listViewElementos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormElementosDBIR";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormElementosTodos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listViewElementos;
        private System.Windows.Forms.ComboBox comboBoxFabricante;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ImageList ElementsIcons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
