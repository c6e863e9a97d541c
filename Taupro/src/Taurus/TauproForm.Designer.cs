namespace Taurus
{
  partial class TauproForm
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Label labelFound;
    private Taupro.Taurus taurus1;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.Label labelVersion;
    private System.Windows.Forms.LinkLabel linkLabelSettings;
    private System.Windows.Forms.Label labelProgress;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TauproForm));
      this.button1 = new System.Windows.Forms.Button();
      this.labelFound = new System.Windows.Forms.Label();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.labelVersion = new System.Windows.Forms.Label();
      this.linkLabelSettings = new System.Windows.Forms.LinkLabel();
      this.labelProgress = new System.Windows.Forms.Label();
      this.taurus1 = new Taupro.Taurus(this.components);
      this.SuspendLayout();
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(140, 87);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(94, 25);
      this.button1.TabIndex = 0;
      this.button1.Text = "Cancel";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Visible = false;
      // 
      // labelFound
      // 
      this.labelFound.AutoSize = true;
      this.labelFound.Location = new System.Drawing.Point(12, 23);
      this.labelFound.Name = "labelFound";
      this.labelFound.Size = new System.Drawing.Size(53, 13);
      this.labelFound.TabIndex = 1;
      this.labelFound.Text = "Initialize...";
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(12, 57);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(374, 23);
      this.progressBar1.TabIndex = 2;
      // 
      // labelVersion
      // 
      this.labelVersion.AutoSize = true;
      this.labelVersion.Location = new System.Drawing.Point(12, 120);
      this.labelVersion.Name = "labelVersion";
      this.labelVersion.Size = new System.Drawing.Size(45, 13);
      this.labelVersion.TabIndex = 3;
      this.labelVersion.Text = "Version:";
      // 
      // linkLabelSettings
      // 
      this.linkLabelSettings.AutoSize = true;
      this.linkLabelSettings.Location = new System.Drawing.Point(332, 9);
      this.linkLabelSettings.Name = "linkLabelSettings";
      this.linkLabelSettings.Size = new System.Drawing.Size(54, 13);
      this.linkLabelSettings.TabIndex = 4;
      this.linkLabelSettings.TabStop = true;
      this.linkLabelSettings.Text = "Settings...";
      this.linkLabelSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSettings_LinkClicked);
      // 
      // labelProgress
      // 
      this.labelProgress.AutoSize = true;
      this.labelProgress.Location = new System.Drawing.Point(12, 41);
      this.labelProgress.Name = "labelProgress";
      this.labelProgress.Size = new System.Drawing.Size(0, 13);
      this.labelProgress.TabIndex = 5;
      // 
      // taurus1
      // 
      this.taurus1.DumpFile = "dump_prc.2";
      this.taurus1.ForceReadAll = false;
      this.taurus1.InFile = "tau_ms.2";
      this.taurus1.OutFile = "tau_prc.2";
      // 
      // TauproForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(398, 144);
      this.Controls.Add(this.labelProgress);
      this.Controls.Add(this.linkLabelSettings);
      this.Controls.Add(this.labelVersion);
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.labelFound);
      this.Controls.Add(this.button1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "TauproForm";
      this.Text = "Taurus interface 2.2";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TauproForm_FormClosing);
      this.Load += new System.EventHandler(this.TauproForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
