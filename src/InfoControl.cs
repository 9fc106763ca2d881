/*
 * User control that exposes a progress integer and public title, value and link controls, so other
 * code can set them directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

public class InfoControl : UserControl
{
	public int Progress;
	private System.ComponentModel.IContainer components;
	public Label titleLabel;
	public LinkLabel homeLinkLabel;
	public LinkLabel helpLinkLabel;
	public Label valueLabel;
	public TextBox valueTextBox;
}
