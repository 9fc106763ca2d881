/*
 * Holds a single static list of InfoControl panels that all code in the process shares.
 */
using System.Collections.Generic;
using System.Windows.Forms;

public class PanelRegistry
{
    public static List<InfoControl> Panels;
}
