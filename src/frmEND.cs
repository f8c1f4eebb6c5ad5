/*
 * Holds a DataGrid subclass and a small fixed-size closing dialog. The grid keeps its scroll bars
 * collapsed and hidden, and turns Enter into Tab. The dialog shows a clickable picture, a link and
 * two buttons. Both buttons store "yes" or "no" in MAIN.Homelink_Check and then close with
 * DialogResult.OK. The picture and the link open the same web page. A private helper appends
 * timestamped entries to an XML log in the startup folder.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.IO;
using System.Diagnostics;

using Newtonsoft.Json;

using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.Skins;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Columns;

namespace selvalin
{
    public class MyDataGrid : DataGrid
    {
        public MyDataGrid()
        {
            // Both bars are moved to the origin with zero size and hidden, so neither takes room
            // from the grid when it is created.
            VertScrollBar.Location = new System.Drawing.Point(0, 0);
            HorizScrollBar.Location = new System.Drawing.Point(0, 0);
            VertScrollBar.Size = new System.Drawing.Size(0, 0);
            HorizScrollBar.Size = new System.Drawing.Size(0, 0);
            VertScrollBar.Visible = false;
            HorizScrollBar.Visible = false;
            VertScrollBar.Hide();
            HorizScrollBar.Hide();
            // Only the vertical bar is watched; when it reappears, the handler collapses it again
            // and hides both bars.
            VertScrollBar.VisibleChanged += new EventHandler(this.HideScrollBars);
        }

        private void HideScrollBars(object sender, EventArgs e)
        {
            // The visibility check stops the handler from recursing, because Hide raises
            // VisibleChanged again with Visible set to false.
            if (VertScrollBar.Visible)
            {
                VertScrollBar.Location = new System.Drawing.Point(0, 0);
                VertScrollBar.Size = new System.Drawing.Size(0, 0);
                VertScrollBar.Hide();
                HorizScrollBar.Hide();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Any Enter message is swallowed and replaced by a Tab keystroke.
            if (msg.WParam.ToInt32() == (int)Keys.Enter)
            {
                SendKeys.Send("{Tab}");
                // Returning true marks the key as handled, so the grid does not also act on the
                // Enter.
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

    }

    public class frmEND : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton Button_addproduct;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private System.Windows.Forms.PictureBox picbox;
        private System.Windows.Forms.LinkLabel Link_relation;

        public frmEND()
        {
            InitializeComponent();
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a dialog-shown form, so the caller can tell the two
            // buttons apart only through MAIN.Homelink_Check.
            MAIN.Homelink_Check = "no";
            DialogResult = DialogResult.OK;
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        private void Button_addproduct_Click(object sender, EventArgs e)
        {
            MAIN.Homelink_Check = "yes";
            DialogResult = DialogResult.OK;
        }

        private void exception(string text)
        {
            // The whole log is read, extended by one row and written back. On the first call there
            // is no file, so the table and column are created and a one-row file is written. Any
            // failure is swallowed silently.
            try
            {
                DataSet ds = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }
                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }
                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + text;
                ds.Tables["log"].Rows.Add(dr);
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {

            }
        }

        private void btn_web_Click(object sender, EventArgs e)
        {
            // The address is passed to explorer.exe, which opens it; Link_relation_LinkClicked
            // does the same.
            System.Diagnostics.Process.Start("explorer.exe", "https://www.vendor.example/html/04/02.php");
        }

        private void Link_relation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.vendor.example/html/04/02.php");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 450x275 picture at the top with the link and buttons anchored along the
        /// bottom. The picture's Click event is wired to btn_web_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEND));
            this.Button_addproduct = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.picbox = new System.Windows.Forms.PictureBox();
            this.Link_relation = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picbox)).BeginInit();
            this.SuspendLayout();
            // 
            // Button_addproduct
            // 
            this.Button_addproduct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Button_addproduct.Appearance.Font = new System.Drawing.Font("굴림", 9F);
            this.Button_addproduct.Appearance.Options.UseFont = true;
            this.Button_addproduct.Location = new System.Drawing.Point(187, 287);
            this.Button_addproduct.Name = "Button_addproduct";
            this.Button_addproduct.Size = new System.Drawing.Size(124, 25);
            this.Button_addproduct.TabIndex = 10;
            this.Button_addproduct.Text = "홈링크 백업후 종료";
            this.Button_addproduct.Click += new System.EventHandler(this.Button_addproduct_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Appearance.Font = new System.Drawing.Font("굴림", 9F);
            this.simpleButton2.Appearance.Options.UseFont = true;
            this.simpleButton2.Location = new System.Drawing.Point(317, 287);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(124, 25);
            this.simpleButton2.TabIndex = 12;
            this.simpleButton2.Text = "종   료  (&X)";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // picbox
            // 
            this.picbox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbox.Image = ((System.Drawing.Image)(resources.GetObject("picbox.Image")));
            this.picbox.Location = new System.Drawing.Point(0, 0);
            this.picbox.Name = "picbox";
            this.picbox.Size = new System.Drawing.Size(450, 275);
            this.picbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picbox.TabIndex = 0;
            this.picbox.TabStop = false;
            this.picbox.Click += new System.EventHandler(this.btn_web_Click);
            // 
            // Link_relation
            // 
            this.Link_relation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Link_relation.Font = new System.Drawing.Font("굴림", 8F);
            this.Link_relation.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.Link_relation.LinkColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Link_relation.Location = new System.Drawing.Point(9, 295);
            this.Link_relation.Name = "Link_relation";
            this.Link_relation.Size = new System.Drawing.Size(150, 17);
            this.Link_relation.TabIndex = 201;
            this.Link_relation.TabStop = true;
            this.Link_relation.Text = "자세히보기>>";
            this.Link_relation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_relation_LinkClicked);
            // 
            // frmEND
            // 
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(450, 322);
            this.Controls.Add(this.Link_relation);
            this.Controls.Add(this.picbox);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.Button_addproduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "VS2010";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEND";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "이지패스 회원가입 안내";
            ((System.ComponentModel.ISupportInitialize)(this.picbox)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
