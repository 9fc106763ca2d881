/*
 * Hosts a WebView2 browser on the player database site and copies identifiers from the open player
 * page into this window's text boxes and, when one is set, into editForm. On load the browser is
 * created, with a proxy-server switch when a proxy string is configured, dev tools are enabled and
 * the home page is opened. The button handler then runs four page scripts in turn, strips the JSON
 * quotes from their results and writes them out. The dev button depends on the browser core that
 * loading creates.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Web;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static System.Net.WebRequestMethods;
using File = System.IO.File;



public class FutbinForm : Form
{


    public FutbinForm()
    {
        InitializeComponent();
    }






    /// <summary>
    /// Public so another form can assign it; when null or disposed, the scraped values go only into
    /// this window's text boxes.
    /// </summary>
    public PlayerEditForm editForm;
    private System.ComponentModel.IContainer components = null;
 
    public Microsoft.Web.WebView2.WinForms.WebView2 browser;
    private Label futbinIdLabel;
    private TextBox futbinIdTextBox;
    private TextBox futbinUrlTextBox;
    private Label playerRareIdLabel;
    private Label playerIdLabel;
    private TextBox playerRareIdTextBox;
    private TextBox playerIdTextBox;
    private Button getPlayerInfoButton;
    private Button loadUrlButton;
    private Button devToolsButton;
    private Label defIdLabel;
    private TextBox defIdTextBox;
    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows 窗体设计器生成的代码
    /// <summary>
    /// 设计器支持所需的方法 - 不要修改
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FutbinForm));
        this.browser = new Microsoft.Web.WebView2.WinForms.WebView2();
        this.futbinIdLabel = new System.Windows.Forms.Label();
        this.futbinIdTextBox = new System.Windows.Forms.TextBox();
        this.futbinUrlTextBox = new System.Windows.Forms.TextBox();
        this.playerRareIdLabel = new System.Windows.Forms.Label();
        this.playerIdLabel = new System.Windows.Forms.Label();
        this.playerRareIdTextBox = new System.Windows.Forms.TextBox();
        this.playerIdTextBox = new System.Windows.Forms.TextBox();
        this.getPlayerInfoButton = new System.Windows.Forms.Button();
        this.loadUrlButton = new System.Windows.Forms.Button();
        this.devToolsButton = new System.Windows.Forms.Button();
        this.defIdLabel = new System.Windows.Forms.Label();
        this.defIdTextBox = new System.Windows.Forms.TextBox();
        ((System.ComponentModel.ISupportInitialize)(this.browser)).BeginInit();
        this.SuspendLayout();
        // 
        // webView21
        // 
        this.browser.AllowExternalDrop = true;
        this.browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.browser.CreationProperties = null;
        this.browser.DefaultBackgroundColor = System.Drawing.Color.White;
        this.browser.Location = new System.Drawing.Point(1, 45);
        this.browser.Name = "webView21";
        this.browser.Size = new System.Drawing.Size(977, 405);
        this.browser.TabIndex = 1;
        this.browser.ZoomFactor = 1D;
        // 
        // label3
        // 
        this.futbinIdLabel.AutoSize = true;
        this.futbinIdLabel.Location = new System.Drawing.Point(273, 17);
        this.futbinIdLabel.Name = "label3";
        this.futbinIdLabel.Size = new System.Drawing.Size(53, 12);
        this.futbinIdLabel.TabIndex = 19;
        this.futbinIdLabel.Text = "futbinId";
        // 
        // textBox_futbin_id
        // 
        this.futbinIdTextBox.Location = new System.Drawing.Point(329, 12);
        this.futbinIdTextBox.Name = "textBox_futbin_id";
        this.futbinIdTextBox.Size = new System.Drawing.Size(71, 21);
        this.futbinIdTextBox.TabIndex = 18;
        // 
        // textBox_futbin_url
        // 
        this.futbinUrlTextBox.Location = new System.Drawing.Point(95, 14);
        this.futbinUrlTextBox.Name = "textBox_futbin_url";
        this.futbinUrlTextBox.Size = new System.Drawing.Size(68, 21);
        this.futbinUrlTextBox.TabIndex = 17;
        this.futbinUrlTextBox.Text = "https://www.futbin.com/23/player/50261/virgil-van-dijk";
        this.futbinUrlTextBox.Visible = false;
        // 
        // label2
        // 
        this.playerRareIdLabel.AutoSize = true;
        this.playerRareIdLabel.Location = new System.Drawing.Point(564, 17);
        this.playerRareIdLabel.Name = "label2";
        this.playerRareIdLabel.Size = new System.Drawing.Size(53, 12);
        this.playerRareIdLabel.TabIndex = 16;
        this.playerRareIdLabel.Text = "球员质量";
        // 
        // label1
        // 
        this.playerIdLabel.AutoSize = true;
        this.playerIdLabel.Location = new System.Drawing.Point(411, 17);
        this.playerIdLabel.Name = "label1";
        this.playerIdLabel.Size = new System.Drawing.Size(41, 12);
        this.playerIdLabel.TabIndex = 15;
        this.playerIdLabel.Text = "球员id";
        // 
        // textBox_player_rareId
        // 
        this.playerRareIdTextBox.Location = new System.Drawing.Point(626, 12);
        this.playerRareIdTextBox.Name = "textBox_player_rareId";
        this.playerRareIdTextBox.Size = new System.Drawing.Size(100, 21);
        this.playerRareIdTextBox.TabIndex = 14;
        // 
        // textBox_player_id
        // 
        this.playerIdTextBox.Location = new System.Drawing.Point(458, 14);
        this.playerIdTextBox.Name = "textBox_player_id";
        this.playerIdTextBox.Size = new System.Drawing.Size(100, 21);
        this.playerIdTextBox.TabIndex = 13;
        // 
        // button_get_playerinfo
        // 
        this.getPlayerInfoButton.Location = new System.Drawing.Point(169, 12);
        this.getPlayerInfoButton.Name = "button_get_playerinfo";
        this.getPlayerInfoButton.Size = new System.Drawing.Size(97, 23);
        this.getPlayerInfoButton.TabIndex = 12;
        this.getPlayerInfoButton.Text = "获取球员信息";
        this.getPlayerInfoButton.UseVisualStyleBackColor = true;
        this.getPlayerInfoButton.Click += new System.EventHandler(this.GetPlayerInfoButton_Click);
        // 
        // button_load_url
        // 
        this.loadUrlButton.Location = new System.Drawing.Point(4, 12);
        this.loadUrlButton.Name = "button_load_url";
        this.loadUrlButton.Size = new System.Drawing.Size(75, 23);
        this.loadUrlButton.TabIndex = 11;
        this.loadUrlButton.Text = "加载地址";
        this.loadUrlButton.UseVisualStyleBackColor = true;
        this.loadUrlButton.Visible = false;
        // 
        // button_dev_tools
        // 
        this.devToolsButton.Location = new System.Drawing.Point(901, 10);
        this.devToolsButton.Name = "button_dev_tools";
        this.devToolsButton.Size = new System.Drawing.Size(75, 23);
        this.devToolsButton.TabIndex = 20;
        this.devToolsButton.Text = "dev";
        this.devToolsButton.UseVisualStyleBackColor = true;
        this.devToolsButton.Click += new System.EventHandler(this.DevToolsButton_Click);
        // 
        // label4
        // 
        this.defIdLabel.AutoSize = true;
        this.defIdLabel.Location = new System.Drawing.Point(733, 17);
        this.defIdLabel.Name = "label4";
        this.defIdLabel.Size = new System.Drawing.Size(41, 12);
        this.defIdLabel.TabIndex = 22;
        this.defIdLabel.Text = "定义id";
        // 
        // textBox_defId
        // 
        this.defIdTextBox.Location = new System.Drawing.Point(795, 12);
        this.defIdTextBox.Name = "textBox_defId";
        this.defIdTextBox.Size = new System.Drawing.Size(100, 21);
        this.defIdTextBox.TabIndex = 21;
        // 
        // FormFutbin
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(979, 450);
        this.Controls.Add(this.defIdLabel);
        this.Controls.Add(this.defIdTextBox);
        this.Controls.Add(this.devToolsButton);
        this.Controls.Add(this.futbinIdLabel);
        this.Controls.Add(this.futbinIdTextBox);
        this.Controls.Add(this.futbinUrlTextBox);
        this.Controls.Add(this.playerRareIdLabel);
        this.Controls.Add(this.playerIdLabel);
        this.Controls.Add(this.playerRareIdTextBox);
        this.Controls.Add(this.playerIdTextBox);
        this.Controls.Add(this.getPlayerInfoButton);
        this.Controls.Add(this.loadUrlButton);
        this.Controls.Add(this.browser);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "FormFutbin";
        this.Text = "futbin浏览";
        this.Load += new System.EventHandler(this.FutbinForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.browser)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }


    
    private async void FutbinForm_Load(object sender, EventArgs e)
    {
        // A null or empty proxy string skips the custom environment and leaves WebView2 with its
        // default one.
        var proxy = ProxyHelper.Normalize(AppSettings.Instance.Proxy);
        if (!string.IsNullOrEmpty(proxy))
        {
   


            var proxyAddress = ProxyAddress.WithScheme(proxy);



            // The address is passed as a browser command-line switch, which environment options
            // apply only when the environment is created.
            var options = new Microsoft.Web.WebView2.Core.CoreWebView2EnvironmentOptions($"--proxy-server={proxyAddress}");

            var environment = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, null,
                options);
            await browser.EnsureCoreWebView2Async(environment);

        }
        await browser.EnsureCoreWebView2Async();
        // Enabled so DevToolsButton_Click can open the inspector window.
        browser.CoreWebView2.Settings.AreDevToolsEnabled = true;
        browser.CoreWebView2.Navigate("https://www.futbin.com/");


    }

    private async void GetPlayerInfoButton_Click(object sender, EventArgs e)
    {

        try
        {

            // Each script returns its first regex capture; ExecuteScriptAsync hands the value back
            // JSON-encoded, so a string such as 123 arrives as "123" with quotes, which are
            // removed before display.
            var rareId = await browser.ExecuteScriptAsync(@"(() => {
var img = document.querySelector(`.playercard-option-wrapper .playercard-26 .playercard-26-bg`);
var imgSrc = img.src;
  var reg = /tbin\.com\/content\/fifa26\/img\/cards\/hd\/(\d+?)_/;
return imgSrc.match(reg)[1];
})();");
            var playerId = await browser.ExecuteScriptAsync(@"(() => {
var meta = document.querySelector(`meta[property='og:image']`)
var content = meta.getAttribute(`content`);
var reg = /fifa26\/img\/players\/(\d+?)\.png/i
return content.match(reg)[1];
})();
");
            var defId = await browser.ExecuteScriptAsync(@"(function() {
  var regEx = /img\/players\/p(\d+)\.png/ig;
  var linkDom = document.querySelector('.player-header-card-section .playercard-25-special-img');
  var link = linkDom.src;
  var playerId = regEx.exec(link)[1];
  return playerId;
}) ()");

            // The id captured from the current URL selects the matching price box, whose
            // price-history link is read; a null result, which arrives as the text null, becomes an
            // empty string.
            var priceHistoryResult = (await browser.ExecuteScriptAsync(@"(() => {
var reg = /25\/player\/(\d+)\//g
var all = window.location.href.matchAll(reg)
var id = all.next().value[1]
return document.querySelector(`.price-box[data-id='${id}']`).querySelector('.price-history').href

})()")) ?? "";
            var priceHistoryUrl  = priceHistoryResult == "null" ? "" : priceHistoryResult;
            playerIdTextBox.Text = playerId.Replace("\"", "");
            playerRareIdTextBox.Text = rareId.Replace("\"", "");
            defIdTextBox.Text = defId.Replace("\"", "");
            // Only the player id, quality id and price-history link are forwarded; the definition
            // id stays in this window.
            if (editForm != null && !editForm.IsDisposed)
            {
                editForm.playerIdTextBox.Text = playerIdTextBox.Text;
                editForm.playerRareIdTextBox.Text = playerRareIdTextBox.Text;
                editForm.priceHistoryTextBox.Text = priceHistoryUrl.Replace("\"", "");
            }

        }
        catch (Exception)
        {

            // Any failure ends here with one generic message; if a script call throws, no box is
            // filled, because all four scripts run before the first write.
            MessageBox.Show("获取失败");
        }

    }

    private void DevToolsButton_Click(object sender, EventArgs e)
    {
        // Needs CoreWebView2, which exists only after the initialisation awaited in
        // FutbinForm_Load has completed; before that the click does nothing.
        browser.CoreWebView2?.OpenDevToolsWindow();
    }



    #endregion
}
