namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormAcciones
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAcciones));
            this.listViewAcciones = new System.Windows.Forms.ListView();
            this.imageListAcciones = new System.Windows.Forms.ImageList(this.components);
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxAdd = new System.Windows.Forms.GroupBox();
            this.buttonAddWAIT = new System.Windows.Forms.Button();
            this.buttonAddIR = new System.Windows.Forms.Button();
            this.buttonAddRF = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonAddKnx = new System.Windows.Forms.Button();
            this.groupBoxAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewAcciones
            // 
            resources.ApplyResources(this.listViewAcciones, "listViewAcciones");
            this.listViewAcciones.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewAcciones.FullRowSelect = true;
            this.listViewAcciones.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewAcciones.HideSelection = false;
            this.listViewAcciones.LargeImageList = this.imageListAcciones;
            this.listViewAcciones.Name = "listViewAcciones";
            this.listViewAcciones.SmallImageList = this.imageListAcciones;
            this.listViewAcciones.UseCompatibleStateImageBehavior = false;
            this.listViewAcciones.View = System.Windows.Forms.View.Details;
            this.listViewAcciones.SelectedIndexChanged += new System.EventHandler(this.listViewAcciones_SelectedIndexChanged);
            this.listViewAcciones.DoubleClick += new System.EventHandler(this.listViewAcciones_DoubleClick);
            // 
            // imageListAcciones
            // 
            this.imageListAcciones.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAcciones.ImageStream")));
            this.imageListAcciones.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAcciones.Images.SetKeyName(0, "IR");
            this.imageListAcciones.Images.SetKeyName(1, "RF");
            this.imageListAcciones.Images.SetKeyName(2, "WAIT");
            this.imageListAcciones.Images.SetKeyName(3, "KNX");
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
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
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxAdd
            // 
            resources.ApplyResources(this.groupBoxAdd, "groupBoxAdd");
            this.groupBoxAdd.Controls.Add(this.buttonAddKnx);
            this.groupBoxAdd.Controls.Add(this.buttonAddWAIT);
            this.groupBoxAdd.Controls.Add(this.buttonAddIR);
            this.groupBoxAdd.Controls.Add(this.buttonAddRF);
            this.groupBoxAdd.Name = "groupBoxAdd";
            this.groupBoxAdd.TabStop = false;
            // 
            // buttonAddWAIT
            // 
            resources.ApplyResources(this.buttonAddWAIT, "buttonAddWAIT");
            this.buttonAddWAIT.Name = "buttonAddWAIT";
            this.buttonAddWAIT.UseVisualStyleBackColor = true;
            this.buttonAddWAIT.Click += new System.EventHandler(this.buttonAddWAIT_Click);
            // 
            // buttonAddIR
            // 
            resources.ApplyResources(this.buttonAddIR, "buttonAddIR");
            this.buttonAddIR.Name = "buttonAddIR";
            this.buttonAddIR.UseVisualStyleBackColor = true;
            this.buttonAddIR.Click += new System.EventHandler(this.buttonAddIR_Click);
            // 
            // buttonAddRF
            // 
            resources.ApplyResources(this.buttonAddRF, "buttonAddRF");
            this.buttonAddRF.Name = "buttonAddRF";
            this.buttonAddRF.UseVisualStyleBackColor = true;
            this.buttonAddRF.Click += new System.EventHandler(this.buttonAddRF_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.go_up;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.go_down;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonAddKnx
            // 
            resources.ApplyResources(this.buttonAddKnx, "buttonAddKnx");
            this.buttonAddKnx.Name = "buttonAddKnx";
            this.buttonAddKnx.UseVisualStyleBackColor = true;
            this.buttonAddKnx.Click += new System.EventHandler(this.buttonAddKnx_Click);
            // 
            // FormAcciones
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.groupBoxAdd);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listViewAcciones);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormAcciones";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormAcciones_Load);
            this.groupBoxAdd.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView listViewAcciones;
        private System.Windows.Forms.ImageList imageListAcciones;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxAdd;
        private System.Windows.Forms.Button buttonAddWAIT;
        private System.Windows.Forms.Button buttonAddIR;
        private System.Windows.Forms.Button buttonAddRF;
        private System.Windows.Forms.Button buttonAddKnx;
    }
}
