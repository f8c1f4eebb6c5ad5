/*
 * Drives the step-guide labels on the main ribbon form: the fifth step label opens a manual page
 * through Explorer, and the exit label hides the whole guide.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace selvalin
{
    public partial class MAIN : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void lblStep5_Click(object sender, EventArgs e)
        {

            System.Diagnostics.Process.Start("explorer.exe", "http://www.vendor-manual.example/manual05.php");
        }

        private void lblStepExit_Click(object sender, EventArgs e)
        {
            this.panelStepShow(false);
        }


        /// <summary>
        /// Sets the exit label and all five step labels to the same visibility, so the guide always
        /// appears or disappears as one set.
        /// </summary>
        private void panelStepShow(bool isVisible)
        {
            this.lblStepExit.Visible = isVisible;
            this.lblStep5.Visible = isVisible;
            this.lblStep4.Visible = isVisible;
            this.lblStep3.Visible = isVisible;
            this.lblStep2.Visible = isVisible;
            this.lblStep1.Visible = isVisible;
        }
    }
}
