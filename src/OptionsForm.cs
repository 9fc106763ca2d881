/*
 * Windows Forms dialog that keeps a selected path, a server address and an access token private,
 * and exposes buttons, a text box, a mode combo box, labels and links, along with two private
 * radio buttons.
 */
using System.Windows.Forms;

public class
OptionsForm : Form
{
	private string selectedPath;
	private string serverAddress;
	private string accessToken;
	private System.ComponentModel.IContainer components;
	public Button connectButton;
	public TextBox inputTextBox;
	public Button browseButton;
	public Label titleLabel;
	public Label descriptionLabel;
	public ComboBox modeComboBox;
	public Label modeLabel;
	public LinkLabel helpLinkLabel;
	public Label noteLabel;
	public LinkLabel supportLinkLabel;
	private RadioButton firstModeRadioButton;
	private RadioButton secondModeRadioButton;
}
