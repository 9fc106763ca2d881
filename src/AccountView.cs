using System.Windows.Forms;

/// <summary>
/// One account's row in the main window; Tb_account holds the account name.
/// </summary>
public class AccountView : UserControl
{
    public TextBox Tb_account = new TextBox();

    public AccountView()
    {
        Controls.Add(Tb_account);
    }
}

public class AccountInfo
{
    /// <summary>
    /// The sign-in certification answer; null while the account is not certified.
    /// </summary>
    public object certificationRespons;
}

public class AccountListItem
{
    public string ListItemString;
    public int Item_Index;

    public override string ToString() => ListItemString;
}
