using System.Drawing;
using System.Windows.Forms;

partial class AccountSelectForm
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountSelectForm));
        checkedListBox_accountList = new System.Windows.Forms.CheckedListBox();
        button_confirm = new System.Windows.Forms.Button();
        button_cancel = new System.Windows.Forms.Button();
        linkLabel_selectedAll = new System.Windows.Forms.LinkLabel();
        linkLabel_cancel_selectAll = new System.Windows.Forms.LinkLabel();
        SuspendLayout();
        // 
        // checkedListBox_accountList
        // 
        checkedListBox_accountList.FormattingEnabled = true;
        checkedListBox_accountList.Location = new Point(12, 12);
        checkedListBox_accountList.Name = "checkedListBox_accountList";
        checkedListBox_accountList.Size = new Size(227, 276);
        checkedListBox_accountList.TabIndex = 0;
        checkedListBox_accountList.Click += checkedListBox_accountList_Click;
        // 
        // button_confirm
        // 
        button_confirm.Location = new Point(12, 321);
        button_confirm.Name = "button_confirm";
        button_confirm.Size = new Size(75, 23);
        button_confirm.TabIndex = 1;
        button_confirm.Text = "确认";
        button_confirm.UseVisualStyleBackColor = true;
        button_confirm.Click += button_confirm_Click;
        // 
        // button_cancel
        // 
        button_cancel.Location = new Point(129, 320);
        button_cancel.Name = "button_cancel";
        button_cancel.Size = new Size(75, 23);
        button_cancel.TabIndex = 2;
        button_cancel.Text = "取消";
        button_cancel.UseVisualStyleBackColor = true;
        button_cancel.Click += button_cancel_Click;
        // 
        // linkLabel_selectedAll
        // 
        linkLabel_selectedAll.AutoSize = true;
        linkLabel_selectedAll.Location = new Point(12, 295);
        linkLabel_selectedAll.Name = "linkLabel_selectedAll";
        linkLabel_selectedAll.Size = new Size(29, 12);
        linkLabel_selectedAll.TabIndex = 3;
        linkLabel_selectedAll.TabStop = true;
        linkLabel_selectedAll.Text = "全选";
        linkLabel_selectedAll.LinkClicked += linkLabel_selectedAll_LinkClicked;
        // 
        // linkLabel_cancel_selectAll
        // 
        linkLabel_cancel_selectAll.AutoSize = true;
        linkLabel_cancel_selectAll.Location = new Point(58, 295);
        linkLabel_cancel_selectAll.Name = "linkLabel_cancel_selectAll";
        linkLabel_cancel_selectAll.Size = new Size(53, 12);
        linkLabel_cancel_selectAll.TabIndex = 4;
        linkLabel_cancel_selectAll.TabStop = true;
        linkLabel_cancel_selectAll.Text = "取消全选";
        linkLabel_cancel_selectAll.LinkClicked += linkLabel_cancel_selectAll_LinkClicked;
        // 
        // AccountSelectForm
        // 
        AutoScaleDimensions = new SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(251, 372);
        Controls.Add(linkLabel_cancel_selectAll);
        Controls.Add(linkLabel_selectedAll);
        Controls.Add(button_cancel);
        Controls.Add(button_confirm);
        Controls.Add(checkedListBox_accountList);
        Icon = (Icon)resources.GetObject("$this.Icon");
        Name = "FormSelectSaokaAccount";
        Text = "选择扫卡账号";
        Load += FormSelectAccount_Load;
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.CheckedListBox checkedListBox_accountList;
    private System.Windows.Forms.Button button_confirm;
    private System.Windows.Forms.Button button_cancel;
    private System.Windows.Forms.LinkLabel linkLabel_selectedAll;
    private System.Windows.Forms.LinkLabel linkLabel_cancel_selectAll;
}
