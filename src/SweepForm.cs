using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The sweep window for the chosen accounts: it keeps the accounts it is given and lists their
/// names.
/// </summary>
public class SweepForm : Form
{
    public List<AccountView> Accounts;
    public List<AccountInfo> Tasks;
    public ListBox accountList = new ListBox { Dock = DockStyle.Fill };

    public SweepForm(List<AccountView> accounts, List<AccountInfo> tasks)
    {
        Accounts = accounts;
        Tasks = tasks;
        Text = "扫卡";
        accountList.Items.AddRange(accounts.Select(a => (object)a.Tb_account.Text).ToArray());
        Controls.Add(accountList);
    }
}
