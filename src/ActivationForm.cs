/*
 * Windows Forms dialog that holds text boxes for a key, a machine value and an e-mail, with
 * activate and copy buttons and a status label.
 */
using System.Windows.Forms;
using Hx.SocksHelper;
using Newtonsoft.Json.Linq;

public class
ActivationForm : Form
{
	public SearchFilter Host;
	private System.ComponentModel.IContainer components;
	private Button activateButton;
	private TextBox keyTextBox;
	private Label keyLabel;
	private Label hintLabel;
	private TextBox machineTextBox;
	private Button copyButton;
	private Label machineLabel;
	private Label statusLabel;
	private TextBox emailTextBox;
	private Label emailLabel;
}
