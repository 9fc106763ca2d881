/*
 * The main window. The feature panels stay hidden until PermissionManager shows the ones the
 * signed-in user may use; StatusLabel is the status line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FifaJiekaByToken
{
    public class Main : Form
    {
        /// <summary>
        /// The program's data folder.
        /// </summary>
        public static string RootPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The price data's update date, part of the price API path.
        /// </summary>
        public static string lastUpdateDate = DateTime.Today.ToString("yyyy-MM-dd");

        public Label ScanStatusLabel = new Label { Location = new Point(10, 10), AutoSize = true };
        public Panel ScanControl = new Panel { Location = new Point(10, 35), Size = new Size(180, 60), Visible = false };
        public Panel CardCheckControl = new Panel { Location = new Point(200, 35), Size = new Size(180, 60), Visible = false };
        public Panel CardCheckPanel = new Panel { Location = new Point(390, 35), Size = new Size(180, 60), Visible = false };
        public Panel AutoCardCheckControl = new Panel { Location = new Point(10, 100), Size = new Size(180, 60), Visible = false };
        public Panel WebActivationControl = new Panel { Location = new Point(200, 100), Size = new Size(180, 60), Visible = false };
        public Panel SbcControl = new Panel { Location = new Point(390, 100), Size = new Size(180, 60), Visible = false };
        public Panel PackControl = new Panel { Location = new Point(580, 100), Size = new Size(180, 60), Visible = false };
        public TextBox pushPlusTokenBox = new TextBox { Location = new Point(10, 170), Width = 300 };
        public ComboBox comboBox_serviceNumber = new ComboBox { Location = new Point(320, 170), DropDownStyle = ComboBoxStyle.DropDownList };
        public TextBox logBox = new TextBox { Location = new Point(10, 200), Size = new Size(760, 300), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        public Label StatusLabel = new Label { Dock = DockStyle.Bottom };

        public Main()
        {
            Text = "FifaJiekaByToken";
            ClientSize = new Size(780, 540);
            comboBox_serviceNumber.Items.Add("1");
            Controls.AddRange(new Control[] { ScanStatusLabel, ScanControl, CardCheckControl, CardCheckPanel, AutoCardCheckControl,
                WebActivationControl, SbcControl, PackControl, pushPlusTokenBox, comboBox_serviceNumber, logBox, StatusLabel });
            Load += (s, e) => PermissionManager.ApplyPermissionVisibility();
        }

        /// <summary>
        /// Appends a line to the log box.
        /// </summary>
        public void AppendLog(string message, object color)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => AppendLog(message, color)));
                return;
            }
            logBox.AppendText(message + Environment.NewLine);
        }
    }
}
