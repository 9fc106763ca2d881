/*
 * Hosts the automation panel in one window, puts the version and licence expiry time in the title
 * on load, and ends the whole process when that window closes.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using static System.Net.WebRequestMethods;
using static System.Net.WebRequestMethods.Http;
using Button = System.Windows.Forms.Button;
using Timer = System.Windows.Forms.Timer;

public partial class SbcMainForm : Form
{


    public SbcMainForm()
    {
        InitializeComponent( );
    }

    private void FormEasySbc_Load(object sender, EventArgs e)
    {
        // Registers this form as the shared log target held in AppContext.
        AppContext.LogForm = this;
        // Expiry is active_time plus valid_time hours; for example, an active time of 08:00 with
        // valid_time 24 shows 08:00 on the next day. Value throws if active_time holds no value.
        Text= this.Text+ AppInfo.VersionInfo +"  "+ Localizer.GetString( "过期", "时间" ) +":"+ AppContext.TwFns.active_time.Value.AddHours(AppContext.TwFns.valid_time).ToString( "yyyy-MM-dd HH:mm:ss" );
    }

    /// <summary>
    /// Log lines sent here while this form is the log target.
    /// </summary>
    public void AppendLog(string message)
    {
        Console.WriteLine(message);
    }

    private void FormEasySbc_FormClosing(object sender, FormClosingEventArgs e)
    {

    // Exit(0) ends every thread and window, not only this form.
    Environment.Exit( 0 );//退出
    }
}
