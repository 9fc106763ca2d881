using System.Windows.Forms;

public class EasySbcControl : UserControl
{
}
