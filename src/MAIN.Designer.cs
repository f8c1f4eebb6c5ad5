using System;
using System.Windows.Forms;

namespace selvalin
{
    public partial class MAIN : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// What the exit dialog (frmEND) answered: "yes" to back up home links before exiting, "no" not to.
        /// </summary>
        public static string Homelink_Check
        {
            get { return homlink_chk_value; }
            set { homlink_chk_value = value; }
        }

        private void exception(string text)
        {
            SelvaLin_Common.exception(text);
        }

        /// <summary>
        /// Gives the standard buttons and labels of the window the system look.
        /// </summary>
        private void style(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is ButtonBase) ((ButtonBase)child).FlatStyle = FlatStyle.System;
                else if (child is Label) ((Label)child).FlatStyle = FlatStyle.System;
                style(child);
            }
        }

        /// <summary>
        /// Opens each new-trade entry of the grid menu only to a user who may open that trade type; with
        /// login off every entry is open.
        /// </summary>
        private void menu_setting()
        {
            상품구매매입ToolStripMenuItem.Enabled = !Dbconn.login || Dbconn.can_open("", "", "매입");
            상품판매매출ToolStripMenuItem.Enabled = !Dbconn.login || Dbconn.can_open("", "", "매출");
            외상대수금ToolStripMenuItem.Enabled = !Dbconn.login || Dbconn.can_open("", "", "수금");
            외상대지급ToolStripMenuItem.Enabled = !Dbconn.login || Dbconn.can_open("", "", "지급");
            기타입출금ToolStripMenuItem.Enabled = !Dbconn.login || Dbconn.can_open("", "", "입출금");
            상품조립생산ToolStripMenuItem.Enabled = !Dbconn.login || Dbconn.can_open("", "", "조립");
        }

        /// <summary>
        /// With the exit check on, the exit dialog decides; anything but OK keeps the window open.
        /// </summary>
        private void MAIN_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Dbconn == null || !Dbconn.exit_check) return;
            using (frmEND end = new frmEND())
            {
                if (end.ShowDialog(this) != DialogResult.OK) e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Datetimepicker = new DevExpress.XtraEditors.DateEdit();
            this.Combobox_type = new DevExpress.XtraEditors.ComboBoxEdit();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.status = new System.Windows.Forms.StatusBarPanel();
            this.status_database = new System.Windows.Forms.StatusBarPanel();
            this.Bar_office = new System.Windows.Forms.StatusBarPanel();
            this.Bar_user = new System.Windows.Forms.StatusBarPanel();
            this.barButtonRegestry = new DevExpress.XtraBars.BarButtonItem();
            this.conMenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.상품판매매출ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.상품구매매입ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.외상대수금ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.외상대지급ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.기타입출금ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.상품조립생산ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblStep1 = new System.Windows.Forms.Panel();
            this.lblStep2 = new System.Windows.Forms.Panel();
            this.lblStep3 = new System.Windows.Forms.Panel();
            this.lblStep4 = new System.Windows.Forms.Panel();
            this.lblStep5 = new System.Windows.Forms.Panel();
            this.lblStepExit = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Datetimepicker);
            this.panel1.Controls.Add(this.Combobox_type);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 34);
            // 
            // Datetimepicker
            // 
            this.Datetimepicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.Datetimepicker.Location = new System.Drawing.Point(8, 6);
            this.Datetimepicker.Name = "Datetimepicker";
            this.Datetimepicker.Size = new System.Drawing.Size(120, 21);
            // 
            // Combobox_type
            // 
            this.Combobox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combobox_type.Location = new System.Drawing.Point(136, 6);
            this.Combobox_type.Name = "Combobox_type";
            this.Combobox_type.Size = new System.Drawing.Size(120, 21);
            // 
            // statusBar1
            // 
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { this.status, this.status_database, this.Bar_office, this.Bar_user });
            this.statusBar1.ShowPanels = true;
            this.status.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.status_database.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.Bar_office.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.Bar_user.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            // 
            // barButtonRegestry
            // 
            this.barButtonRegestry.Caption = "제품 등록";
            this.barButtonRegestry.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // conMenuGrid
            // 
            this.conMenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.상품판매매출ToolStripMenuItem, this.상품구매매입ToolStripMenuItem, this.외상대수금ToolStripMenuItem, this.외상대지급ToolStripMenuItem, this.기타입출금ToolStripMenuItem, this.상품조립생산ToolStripMenuItem });
            this.conMenuGrid.Name = "conMenuGrid";
            this.상품판매매출ToolStripMenuItem.Text = "상품판매(매출)";
            this.상품구매매입ToolStripMenuItem.Text = "상품구매(매입)";
            this.외상대수금ToolStripMenuItem.Text = "외상대 수금";
            this.외상대지급ToolStripMenuItem.Text = "외상대 지급";
            this.기타입출금ToolStripMenuItem.Text = "기타 입출금";
            this.상품조립생산ToolStripMenuItem.Text = "상품조립(생산)";
            // 
            // lblStep1 .. lblStep5, lblStepExit: the first-start guide
            // 
            this.lblStep1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblStep1.Controls.Add(new Label { Text = "1. 환경설정", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Location = new System.Drawing.Point(40, 80);
            this.lblStep1.Size = new System.Drawing.Size(150, 60);
            this.lblStep1.Visible = false;
            this.lblStep2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblStep2.Controls.Add(new Label { Text = "2. 거래처 등록", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Location = new System.Drawing.Point(200, 80);
            this.lblStep2.Size = new System.Drawing.Size(150, 60);
            this.lblStep2.Visible = false;
            this.lblStep3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblStep3.Controls.Add(new Label { Text = "3. 상품 등록", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Location = new System.Drawing.Point(360, 80);
            this.lblStep3.Size = new System.Drawing.Size(150, 60);
            this.lblStep3.Visible = false;
            this.lblStep4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblStep4.Controls.Add(new Label { Text = "4. 거래 입력", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            this.lblStep4.Name = "lblStep4";
            this.lblStep4.Location = new System.Drawing.Point(520, 80);
            this.lblStep4.Size = new System.Drawing.Size(150, 60);
            this.lblStep4.Visible = false;
            this.lblStep5.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblStep5.Controls.Add(new Label { Text = "5. 사용설명서 보기", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Cursor = Cursors.Hand });
            this.lblStep5.Controls[0].Click += new System.EventHandler(this.lblStep5_Click);
            this.lblStep5.Click += new System.EventHandler(this.lblStep5_Click);
            this.lblStep5.Name = "lblStep5";
            this.lblStep5.Location = new System.Drawing.Point(680, 80);
            this.lblStep5.Size = new System.Drawing.Size(150, 60);
            this.lblStep5.Visible = false;
            this.lblStepExit.BackColor = System.Drawing.Color.LightGray;
            this.lblStepExit.Controls.Add(new Label { Text = "닫기 X", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Cursor = Cursors.Hand });
            this.lblStepExit.Controls[0].Click += new System.EventHandler(this.lblStepExit_Click);
            this.lblStepExit.Click += new System.EventHandler(this.lblStepExit_Click);
            this.lblStepExit.Name = "lblStepExit";
            this.lblStepExit.Location = new System.Drawing.Point(840, 80);
            this.lblStepExit.Size = new System.Drawing.Size(60, 60);
            this.lblStepExit.Visible = false;
            // 
            // MAIN
            // 
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.ContextMenuStrip = this.conMenuGrid;
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.lblStep3);
            this.Controls.Add(this.lblStep4);
            this.Controls.Add(this.lblStep5);
            this.Controls.Add(this.lblStepExit);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusBar1);
            this.Name = "MAIN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MAIN_FormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
