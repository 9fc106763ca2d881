using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class AccountSelectFormTests
{
    static AccountView View(string name) => new AccountView { Tb_account = { Text = name } };

    static void Raise(Control control, string method, object args) =>
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });

    static (AccountSelectForm, CheckedListBox, List<AccountView>, List<AccountInfo>) Open()
    {
        var views = new List<AccountView> { View("stored"), View("uncertified"), View("offered"), View("second") };
        var infos = new List<AccountInfo> { new() { certificationRespons = "ok" }, new(), new() { certificationRespons = "ok" }, new() { certificationRespons = "ok" } };
        MarketItemStore.AddItems([views[0]]);
        var form = new AccountSelectForm(views, infos);
        form.Show();
        return (form, form.Controls.OfType<CheckedListBox>().Single(), views, infos);
    }

    [Fact]
    public void Confirm_OpensSweepFormWithCheckedPairs()
    {
        StartTests.ShowMain("sk");
        AppContext.MainForm.comboBox_serviceNumber.SelectedIndex = -1;
        var (form, list, views, infos) = Open();
        MarketItemStore.RemoveItems([views[0]]);

        Assert.Equal(new[] { "offered", "second" }, list.Items.Cast<object>().Select(i => i.ToString()));
        Assert.Equal(2, ((AccountListItem)list.Items[0]).Item_Index);

        var confirm = (Button)form.Controls.Find("button_confirm", false).Single();
        Assert.Equal("请选择要导入的账号", StartTests.MessageShownBy(confirm.PerformClick));
        Assert.False(form.IsDisposed);
        list.SetItemChecked(0, true);
        confirm.PerformClick();

        var sweep = Application.OpenForms.OfType<SweepForm>().Last();
        Assert.Equal(new[] { views[2] }, sweep.Accounts);
        Assert.Equal(new[] { infos[2] }, sweep.Tasks);
        Assert.Equal("offered", sweep.accountList.Items[0]);
        Assert.Equal(0, AppContext.MainForm.comboBox_serviceNumber.SelectedIndex);
        Assert.True(form.IsDisposed);
        sweep.Close();
        AppContext.MainForm.Close();
    }

    [Fact]
    public void Links_CheckAndClearAll_RowClickFlips()
    {
        var (form, list, views, _) = Open();
        MarketItemStore.RemoveItems([views[0]]);
        var links = form.Controls.OfType<LinkLabel>().ToList();

        Raise(links.Single(l => l.Name == "linkLabel_selectedAll"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
        Assert.Equal(2, list.CheckedItems.Count);
        Raise(links.Single(l => l.Name == "linkLabel_cancel_selectAll"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
        Assert.Empty(list.CheckedItems);

        list.SelectedIndex = 1;
        Raise(list, "OnClick", System.EventArgs.Empty);
        Assert.True(list.GetItemChecked(1));
        Raise(list, "OnClick", System.EventArgs.Empty);
        Assert.False(list.GetItemChecked(1));
        form.Close();
    }
}
