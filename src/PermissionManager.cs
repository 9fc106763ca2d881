/*
 * Reads the dash-separated permission string from AppContext.AuthInfo and turns the granted codes
 * into feature checks and visible main-form controls. Each check splits the string again and needs
 * an exact token match, so "sbc" does not match "easySbc". A missing AuthInfo counts as no
 * permission in the two checks, and it makes ApplyPermissionVisibility shut the application down.
 */
using System;
using System.Linq;
using System.Windows.Forms;

public class PermissionManager
{
    public static bool HasEasySbcPermission()
    {
        if (AppContext.AuthInfo == null)
        {
            return false;
        }
        // For "sk-easySbc" the split gives [sk, easySbc], so this returns true.
        return AppContext.AuthInfo.permissions.Split('-').ToList().Contains("easySbc");
    }
    public static bool HasChampPointPermission()
    {
        if (AppContext.AuthInfo == null)
        {
            return false;
        }
        return AppContext.AuthInfo.permissions.Split('-').ToList().Contains("champPoint");
    }

    public static void ApplyPermissionVisibility()
    {
        if (AppContext.AuthInfo == null)
        {
            Application.Exit();
            AppContext.MainForm.Close();
            return;
        }
        // Set first so this stays as the no-permission text unless the sk token below replaces it
        // with a dash.
        AppContext.MainForm.ScanStatusLabel.Text = "无扫卡权限";
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("sk"))
        {
            AppContext.MainForm.ScanControl.Visible = true;
            AppContext.MainForm.ScanStatusLabel.Text = "-";
        }
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("jk"))
        {
            AppContext.MainForm.CardCheckControl.Visible = true;
            AppContext.MainForm.CardCheckPanel.Visible = true;
        }
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("zdjk"))
        {
            AppContext.MainForm.AutoCardCheckControl.Visible = true;
        }
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("wangyekaitong"))
        {
            AppContext.MainForm.WebActivationControl.Visible = true;
        }
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("sbc"))
        {
            AppContext.MainForm.SbcControl.Visible = true;
        }
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("pack"))
        {
            // The pack control may be null, so it is only shown when it exists.
            if (AppContext.MainForm.PackControl!=null)
            {
                AppContext.MainForm.PackControl.Visible = true;
            }
              
        }
        if (AppContext.AuthInfo.permissions.Split('-').ToList().Contains("easySbc"))
        {
            // Each call opens a new SbcMainForm window when easySbc is granted.
            new SbcMainForm().Show();
        }
    }
}
