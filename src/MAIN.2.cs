using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace selvalin
{
    public partial class MAIN : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void lblStep5_Click(object sender, EventArgs e)
        {

            // The URL is handed to explorer.exe rather than started directly.
            System.Diagnostics.Process.Start("explorer.exe", "http://www.vendor-manual.example/manual05.php");
        }

        private void lblStepExit_Click(object sender, EventArgs e)
        {
            this.panelStepShow(false);
        }


        private void panelStepShow(bool isVisible)
        {
            Panel panelFileye = this.lblStep1;
            Panel panelSunbun = this.lblStep2;
            Panel panelDeeps = this.lblStep3;
            Panel panelPe_dan = this.lblStep4;
            // Chained assignment sets the Step 5 and exit labels, then passes the same flag on to
            // the four step panels, so all six controls always end up matching.
            isVisible = (this.lblStep5.Visible = (this.lblStepExit.Visible = isVisible));
            panelPe_dan.Visible = isVisible;
            panelDeeps.Visible = isVisible;
            panelSunbun.Visible = isVisible;
            panelFileye.Visible = isVisible;
        }
    }
}
