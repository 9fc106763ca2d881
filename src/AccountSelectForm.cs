/*
 * Lists accounts that can join a market sweep and passes the checked ones to a new sweep window.
 * The two lists passed in are parallel, so entry i of one belongs with entry i of the other. Each
 * list item keeps that index, and on confirmation both entries are read back through it and copied
 * into new lists for the sweep window.
 */
using Newtonsoft.Json.Bson;
using System;
using System.Collections.Generic;

using System.Drawing.Text;
using static System.Net.Mime.MediaTypeNames;
using System.Linq;
using System.Windows.Forms;

public partial class AccountSelectForm : Form
{
    /// <summary>
    /// Read by the same index as lst_taskInfo, so the two lists must stay in step.
    /// </summary>
    List<AccountView> lst_accountInfo = null;
    List<AccountInfo> lst_taskInfo = null;

    public AccountSelectForm( List<AccountView> lst, List<AccountInfo> lst_Task )
    {
        InitializeComponent( );

        this.lst_accountInfo = lst;
        this.lst_taskInfo = lst_Task;

        for (int i = 0; i < this.lst_accountInfo.Count; i++)
        {
            AccountView accountView = this.lst_accountInfo[i];
            // This assumes lst_Task is at least as long as lst; a shorter list throws here.
            AccountInfo taskInfo = this.lst_taskInfo[i];

            // Skips views already in MarketItemStore.Items and accounts whose certificationRespons
            // is null, so only accounts with that response set and not yet stored are offered.
            if (MarketItemStore.Items.Contains( accountView )) continue;

            if (taskInfo.certificationRespons == null) continue;

            AccountListItem listItem = new AccountListItem( );
            listItem.ListItemString = accountView.Tb_account.Text;
            // Stores the index in the input lists, not the row in the list box, because skipped
            // entries make the two differ. For example, if entry 0 is skipped, entry 1 shows as
            // the first row but keeps Item_Index 1.
            listItem.Item_Index = i;
            this.checkedListBox_accountList.Items.Add( listItem );
        }
    }


    private void FormSelectAccount_Load(object sender, EventArgs e)
    {

    }
    private void button_cancel_Click( object sender, EventArgs e )
    {
        Close( );
    }

    private void button_confirm_Click( object sender, EventArgs e )
    {
        var checkedItems = this.checkedListBox_accountList.CheckedItems;
        if (checkedItems == null || checkedItems.Count <= 0)
        {
            MessageBox.Show( "请选择要导入的账号" );
            return;
        }

        List<AccountView> lst_accountInfo = new List<AccountView>( );
        List<AccountInfo> lst_taskInfo = new List<AccountInfo>( );
        foreach (AccountListItem item in checkedItems)
        {
            lst_accountInfo.Add( this.lst_accountInfo[item.Item_Index] );
            lst_taskInfo.Add( this.lst_taskInfo[item.Item_Index] );
        }

        // Resets the main form's service number choice to its first entry before the sweep window
        // opens.
        AppContext.MainForm.comboBox_serviceNumber.SelectedIndex = 0;
        new SweepForm( lst_accountInfo, lst_taskInfo ).Show( );
        Close( );
    }

    private void checkedListBox_accountList_Click( object sender, EventArgs e )
    {

        CheckedListBox checkedListBox = sender as CheckedListBox;

        int item_index = checkedListBox.SelectedIndex;
        // SelectedIndex is -1 when the click landed on no row.
        if (item_index < 0) return;

        // Flips the clicked row's check by hand on each click.
        checkedListBox.SetItemChecked( item_index, !checkedListBox.GetItemChecked( item_index ) );

        Console.WriteLine( checkedListBox.SelectedItem );
        Console.WriteLine( e );
    }

    private void linkLabel_selectedAll_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
        for (int i = 0; i < this.checkedListBox_accountList.Items.Count; i++)
        {
            this.checkedListBox_accountList.SetItemChecked( i, true );
        }
    }

    private void linkLabel_cancel_selectAll_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
        for (int i = 0; i < this.checkedListBox_accountList.Items.Count; i++)
        {
            this.checkedListBox_accountList.SetItemChecked( i, false );
        }
    }
}
