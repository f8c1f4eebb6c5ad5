/*
 * A login dialog: DBCONN.Login checks the typed user and password and returns a user number, or -1
 * when they do not match. On a match the number and the typed id go into the MAIN given to the
 * constructor before the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// Asks for a user and password when the shop has login on. A match sets the main window's
    /// user_num and id and closes with OK; a wrong pair is refused and the dialog stays.
    /// </summary>
    public class LOGIN : DevExpress.XtraEditors.XtraForm
    {
        private MAIN main;
        private DBCONN Dbconn;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.TextEdit Textbox_id;
        private DevExpress.XtraEditors.TextEdit Textbox_pass;
        private DevExpress.XtraEditors.SimpleButton Button_ok;
        private DevExpress.XtraEditors.SimpleButton Button_cancel;

        public LOGIN(MAIN main, DBCONN Dbconn)
        {
            InitializeComponent();
            this.main = main;
            this.Dbconn = Dbconn;
        }

        private void Button_ok_Click(object sender, EventArgs e)
        {
            int num = Dbconn.Login(Textbox_id.Text, Textbox_pass.Text);
            if (num == -1)
            {
                MessageBox.Show("사용자 또는 비밀번호가 맞지 않습니다.", "로그인");
                // Only the password is cleared, so the user name stays for the next try.
                Textbox_pass.Text = "";
                Textbox_pass.Focus();
                return;
            }
            // Any value but -1 counts as a match, 0 included.
            main.user_num = num;
            main.id = Textbox_id.Text;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.Textbox_id = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_pass = new DevExpress.XtraEditors.TextEdit();
            this.Button_ok = new DevExpress.XtraEditors.SimpleButton();
            this.Button_cancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "사용자";
            this.label2.Location = new System.Drawing.Point(16, 49);
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "비밀번호";
            this.Textbox_id.Location = new System.Drawing.Point(92, 16);
            this.Textbox_id.Name = "Textbox_id";
            this.Textbox_id.Size = new System.Drawing.Size(160, 21);
            this.Textbox_id.TabIndex = 0;
            this.Textbox_pass.Location = new System.Drawing.Point(92, 46);
            this.Textbox_pass.Name = "Textbox_pass";
            this.Textbox_pass.PasswordChar = '*';
            this.Textbox_pass.Size = new System.Drawing.Size(160, 21);
            this.Textbox_pass.TabIndex = 1;
            this.Button_ok.Location = new System.Drawing.Point(76, 82);
            this.Button_ok.Name = "Button_ok";
            this.Button_ok.Size = new System.Drawing.Size(84, 25);
            this.Button_ok.TabIndex = 2;
            this.Button_ok.Text = "확  인";
            this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
            this.Button_cancel.DialogResult = DialogResult.Cancel;
            this.Button_cancel.Location = new System.Drawing.Point(168, 82);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new System.Drawing.Size(84, 25);
            this.Button_cancel.TabIndex = 3;
            this.Button_cancel.Text = "취  소";
            this.AcceptButton = this.Button_ok;
            this.CancelButton = this.Button_cancel;
            this.ClientSize = new System.Drawing.Size(270, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Textbox_id);
            this.Controls.Add(this.Textbox_pass);
            this.Controls.Add(this.Button_ok);
            this.Controls.Add(this.Button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LOGIN";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "로그인";
            this.ResumeLayout(false);
        }
    }
}
