namespace BrivaRix.Eyetracking.GazeTextEntry
{
  partial class _ColorPanel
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
      this.label = new System.Windows.Forms.Label();
      this.panel = new System.Windows.Forms.Panel();
      this.button = new System.Windows.Forms.Button();
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.SuspendLayout();
      // 
      // label
      // 
      this.label.AutoSize = true;
      this.label.Location = new System.Drawing.Point(3, 10);
      this.label.Name = "label";
      this.label.Size = new System.Drawing.Size(37, 17);
      this.label.TabIndex = 0;
      this.label.Text = "Opis";
      // 
      // panel
      // 
      this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel.Location = new System.Drawing.Point(185, 3);
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(54, 31);
      this.panel.TabIndex = 1;
      this.panel.Click += new System.EventHandler(this.button_Click);
      // 
      // button
      // 
      this.button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button.Location = new System.Drawing.Point(245, 3);
      this.button.Name = "button";
      this.button.Size = new System.Drawing.Size(57, 31);
      this.button.TabIndex = 2;
      this.button.Text = "...";
      this.button.UseVisualStyleBackColor = true;
      this.button.Click += new System.EventHandler(this.button_Click);
      // 
      // _ColorPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.button);
      this.Controls.Add(this.panel);
      this.Controls.Add(this.label);
      this.Name = "_ColorPanel";
      this.Size = new System.Drawing.Size(302, 37);
      this.Resize += new System.EventHandler(this._ColorPanel_Resize);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label label;
    private System.Windows.Forms.Panel panel;
    private System.Windows.Forms.Button button;
    private System.Windows.Forms.ColorDialog colorDialog;
  }
}
