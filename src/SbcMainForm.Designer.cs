using System.Drawing;
using System.Windows.Forms;

partial class SbcMainForm
{
    private System.ComponentModel.IContainer components = null;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SbcMainForm));
        easySbcControl = new EasySbcControl();
        SuspendLayout();
        // 
        // easySbcControl
        // 
        easySbcControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        easySbcControl.Location = new Point(-1, -3);
        easySbcControl.Margin = new Padding(5, 6, 5, 6);
        easySbcControl.Name = "controlEasySbc1";
        easySbcControl.Size = new Size(1730, 1032);
        easySbcControl.TabIndex = 0;
        // 
        // SbcMainForm
        // 
        AutoScaleDimensions = new SizeF(7F, 17F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(1717, 1035);
        Controls.Add(easySbcControl);
        Icon = (Icon)resources.GetObject("$this.Icon");
        Margin = new Padding(4, 4, 4, 4);
        Name = "FormEasySbc";
        Text = "彗星自动sbc滚卡";
        FormClosing += FormEasySbc_FormClosing;
        Load += FormEasySbc_Load;
        ResumeLayout(false);
    }

    public EasySbcControl easySbcControl;
}
