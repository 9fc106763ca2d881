/*
 * Holds a single private boolean checked flag and no other state.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class
ToggleState
{
    private bool isChecked;
}
