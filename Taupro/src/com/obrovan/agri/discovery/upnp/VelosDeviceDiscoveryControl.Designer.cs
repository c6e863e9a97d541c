namespace com.obrovan.agri.discovery.upnp
{
    partial class VelosDeviceDiscoveryControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label5;
        private VelosDeviceSelector comboBoxVelosDevices;
        private System.Windows.Forms.Label labelUrlToVelos;
        private System.Windows.Forms.TextBox editURL;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox editName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox editPassword;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxVelosDevices = new VelosDeviceSelector();
            this.labelUrlToVelos = new System.Windows.Forms.Label();
            this.editURL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.editName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.editPassword = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label5);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxVelosDevices);
            this.flowLayoutPanel1.Controls.Add(this.labelUrlToVelos);
            this.flowLayoutPanel1.Controls.Add(this.editURL);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.editName);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.editPassword);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(365, 113);
            this.flowLayoutPanel1.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label5.MinimumSize = new System.Drawing.Size(70, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 16);
            this.label5.TabIndex = 25;
            this.label5.Text = "Devices";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxVelosDevices
            // 
            this.comboBoxVelosDevices.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxVelosDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVelosDevices.FormattingEnabled = true;
            this.comboBoxVelosDevices.Location = new System.Drawing.Point(79, 3);
            this.comboBoxVelosDevices.Name = "comboBoxVelosDevices";
            this.comboBoxVelosDevices.Size = new System.Drawing.Size(270, 21);
            this.comboBoxVelosDevices.TabIndex = 26;
            this.comboBoxVelosDevices.SelectedIndexChanged += new System.EventHandler(this.comboBoxVelosDevices_SelectedIndexChanged);
            // 
            // labelUrlToVelos
            // 
            this.labelUrlToVelos.AutoSize = true;
            this.labelUrlToVelos.Location = new System.Drawing.Point(3, 30);
            this.labelUrlToVelos.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelUrlToVelos.MinimumSize = new System.Drawing.Size(70, 16);
            this.labelUrlToVelos.Name = "labelUrlToVelos";
            this.labelUrlToVelos.Size = new System.Drawing.Size(70, 16);
            this.labelUrlToVelos.TabIndex = 19;
            this.labelUrlToVelos.Text = "URL to vpu";
            this.labelUrlToVelos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // editURL
            // 
            this.editURL.Location = new System.Drawing.Point(79, 30);
            this.editURL.Name = "editURL";
            this.editURL.Size = new System.Drawing.Size(271, 20);
            this.editURL.TabIndex = 22;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 56);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label2.MinimumSize = new System.Drawing.Size(70, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 16);
            this.label2.TabIndex = 20;
            this.label2.Text = "Username";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // editName
            // 
            this.editName.Location = new System.Drawing.Point(79, 56);
            this.editName.Name = "editName";
            this.editName.Size = new System.Drawing.Size(271, 20);
            this.editName.TabIndex = 23;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 82);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label3.MinimumSize = new System.Drawing.Size(70, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 16);
            this.label3.TabIndex = 21;
            this.label3.Text = "Password";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // editPassword
            // 
            this.editPassword.Location = new System.Drawing.Point(79, 82);
            this.editPassword.Name = "editPassword";
            this.editPassword.PasswordChar = '*';
            this.editPassword.Size = new System.Drawing.Size(271, 20);
            this.editPassword.TabIndex = 24;
            // 
            // VelosDeviceDiscoveryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "VelosDeviceDiscoveryControl";
            this.Size = new System.Drawing.Size(367, 113);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
