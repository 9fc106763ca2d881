using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    sealed class ModuleInitializerAttribute : Attribute { }
}

static class TestSetup
{
    /// <summary>
    /// Forms made by a test would otherwise post the test's awaits to a message loop that nothing runs.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init() => WindowsFormsSynchronizationContext.AutoInstall = false;
}

public class StartTests
{
    /// <summary>
    /// A main window shown as Program.Main shows it, so that its Load applies the permissions.
    /// </summary>
    internal static FifaJiekaByToken.Main ShowMain(string permissions)
    {
        AppContext.AuthInfo = new AppContext.AuthData { permissions = permissions };
        AppContext.TwFns = new AppContext.TimeWindow { active_time = new DateTime(2026, 12, 24, 8, 0, 0), valid_time = 24 };
        AppContext.MainForm = new FifaJiekaByToken.Main();
        AppContext.MainForm.Show();
        return AppContext.MainForm;
    }

    /// <summary>
    /// Waits for a job on this thread, which made the main window, then runs the log lines that
    /// other threads handed to the window, as its message loop would.
    /// </summary>
    internal static void Wait(System.Threading.Tasks.Task task)
    {
        task.GetAwaiter().GetResult();
        Application.DoEvents();
    }

    internal static T Wait<T>(System.Threading.Tasks.Task<T> task)
    {
        Wait((System.Threading.Tasks.Task)task);
        return task.Result;
    }

    /// <summary>
    /// Runs the action and closes the message box it shows, returning the box's text.
    /// </summary>
    internal static string MessageShownBy(Action action)
    {
        string message = null;
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
            if (box == null) return;
            message = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(box) as string ?? box.Text;
            timer.Stop();
            box.Close();
        };
        timer.Start();
        action();
        return message;
    }

    [Fact]
    public void Start_WithoutAuthInfo_EndsTheApplication()
    {
        var exe = typeof(FifaJiekaByToken.Main).Assembly.Location;
        var mono = Process.GetCurrentProcess().MainModule.FileName;
        using var process = Process.Start(new ProcessStartInfo(mono, "\"" + exe + "\"") { UseShellExecute = false });
        var ended = process.WaitForExit(30000);
        if (!ended) process.Kill();
        Assert.True(ended);
    }

    [Fact]
    public void Permissions_ShowOnlyGrantedControls()
    {
        var main = ShowMain("sk-jk-sbc");
        Assert.Equal("-", main.ScanStatusLabel.Text);
        Assert.True(main.ScanControl.Visible && main.CardCheckControl.Visible && main.CardCheckPanel.Visible && main.SbcControl.Visible);
        Assert.False(main.AutoCardCheckControl.Visible || main.WebActivationControl.Visible || main.PackControl.Visible);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SbcMainForm && f.Visible);
        main.Close();

        main = ShowMain("jk");
        Assert.Equal("无扫卡权限", main.ScanStatusLabel.Text);
        Assert.False(main.ScanControl.Visible);
        main.Close();
    }

    [Fact]
    public void Permissions_EasySbcOpensSbcMainForm()
    {
        var main = ShowMain("easySbc");
        var sbc = Application.OpenForms.OfType<SbcMainForm>().Last();
        Assert.Same(sbc, AppContext.LogForm);
        Assert.Equal("彗星自动sbc滚卡" + AppInfo.VersionInfo + "  过期时间:2026-12-25 08:00:00", sbc.Text);
        sbc.Hide();
        main.Close();
    }

    [Fact]
    public void PermissionChecks_NeedExactTokens()
    {
        AppContext.AuthInfo = null;
        Assert.False(PermissionManager.HasEasySbcPermission());
        AppContext.AuthInfo = new AppContext.AuthData { permissions = "sk-sbc-champ" };
        Assert.False(PermissionManager.HasEasySbcPermission());
        Assert.False(PermissionManager.HasChampPointPermission());
        AppContext.AuthInfo = new AppContext.AuthData { permissions = "sk-easySbc-champPoint" };
        Assert.True(PermissionManager.HasEasySbcPermission());
        Assert.True(PermissionManager.HasChampPointPermission());
    }

    [Fact]
    public void LogMessage_GoesToMainLogAndStatus()
    {
        var main = ShowMain("sk");
        UiHelper.LogMessage("扫描开始");
        Assert.Equal("扫描开始", main.StatusLabel.Text);
        Assert.Contains("扫描开始", main.logBox.Text);
        MessageLogger.Log("第二行", false);
        Assert.Equal("扫描开始", main.StatusLabel.Text);
        Assert.Contains("第二行", main.logBox.Text);
        main.Close();
    }

    [Fact]
    public void TextBoxNumbers_AddAndParse()
    {
        var main = ShowMain("sk");
        var box = new TextBox();
        UiHelper.AddToTextBox(box, 5);
        UiHelper.AddToTextBox(box, 7);
        Assert.Equal("12", box.Text);
        Assert.Equal(12, UiHelper.ParseTextBoxInt(box, "数量"));
        box.Text = "  ";
        Assert.Equal(0, UiHelper.ParseTextBoxInt(box, "数量"));
        box.Text = "abc";
        Assert.Equal(0, UiHelper.ParseTextBoxInt(box, "数量"));
        Assert.Contains("数量-输入错误", main.logBox.Text);
        main.Close();
    }
}
