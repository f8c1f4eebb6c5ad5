/*
 * Sets up visual styles and GDI text rendering before any window exists, prepares tooltips, then
 * runs a MAIN form until it closes.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            clsToolTip.Init_ToolTip();
            Application.Run(new MAIN(true, false, null, null));
        }
    }
}
