/*
 * Builds a fixed dialog whose web-id row the constructor can hide. Only the register button can
 * set strWebId. Close or Esc ends the dialog with Cancel and leaves strWebId empty.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// Reminds the user to tie the program's serial to a web id. With isShowWebId it also asks for the
    /// id: an entered id is kept in strWebId and the dialog closes with Abort.
    /// </summary>
    public class frmCertAlart : DevExpress.XtraEditors.XtraForm
    {
        public string strWebId = "";
        private DevExpress.XtraEditors.LabelControl Label_message;
        private DevExpress.XtraEditors.LabelControl Label_webid;
        private DevExpress.XtraEditors.TextEdit Textbox_webid;
        private DevExpress.XtraEditors.SimpleButton Button_regist;
        private DevExpress.XtraEditors.SimpleButton Button_close;

        public frmCertAlart(bool isShowWebId)
        {
            InitializeComponent();
            Label_webid.Visible = Textbox_webid.Visible = Button_regist.Visible = isShowWebId;
        }

        private void Button_regist_Click(object sender, EventArgs e)
        {
            // Spaces alone count as empty, so the dialog stays open with focus back in the box.
            if (Textbox_webid.Text.Trim() == "")
            {
                MessageBox.Show("웹아이디를 입력해 주세요.");
                Textbox_webid.Focus();
                return;
            }
            strWebId = Textbox_webid.Text.Trim();
            // Setting DialogResult on a modal form closes it, so the trimmed id is stored first.
            DialogResult = DialogResult.Abort;
        }

        private void InitializeComponent()
        {
            this.Label_message = new DevExpress.XtraEditors.LabelControl();
            this.Label_webid = new DevExpress.XtraEditors.LabelControl();
            this.Textbox_webid = new DevExpress.XtraEditors.TextEdit();
            this.Button_regist = new DevExpress.XtraEditors.SimpleButton();
            this.Button_close = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.Label_message.Location = new System.Drawing.Point(16, 14);
            this.Label_message.Size = new System.Drawing.Size(340, 50);
            this.Label_message.Text = "정품 인증을 위해 홈페이지 회원가입시 입력하신 웹아이디를 등록해 주세요.";
            this.Label_webid.Location = new System.Drawing.Point(16, 75);
            this.Label_webid.Size = new System.Drawing.Size(70, 20);
            this.Label_webid.Text = "웹아이디";
            this.Textbox_webid.Location = new System.Drawing.Point(92, 72);
            this.Textbox_webid.Name = "Textbox_webid";
            this.Textbox_webid.Size = new System.Drawing.Size(264, 21);
            this.Textbox_webid.TabIndex = 0;
            this.Button_regist.Location = new System.Drawing.Point(180, 108);
            this.Button_regist.Name = "Button_regist";
            this.Button_regist.Size = new System.Drawing.Size(84, 25);
            this.Button_regist.TabIndex = 1;
            this.Button_regist.Text = "등  록";
            this.Button_regist.Click += new System.EventHandler(this.Button_regist_Click);
            this.Button_close.DialogResult = DialogResult.Cancel;
            this.Button_close.Location = new System.Drawing.Point(272, 108);
            this.Button_close.Name = "Button_close";
            this.Button_close.Size = new System.Drawing.Size(84, 25);
            this.Button_close.TabIndex = 2;
            this.Button_close.Text = "닫  기";
            this.CancelButton = this.Button_close;
            this.ClientSize = new System.Drawing.Size(372, 146);
            this.Controls.Add(this.Label_message);
            this.Controls.Add(this.Label_webid);
            this.Controls.Add(this.Textbox_webid);
            this.Controls.Add(this.Button_regist);
            this.Controls.Add(this.Button_close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCertAlart";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "정품 인증 안내";
            this.ResumeLayout(false);
        }
    }
}
