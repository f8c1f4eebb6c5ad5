/*
 * A fixed dialog with one OK button, which Enter also triggers. The constructor writes the message
 * only after InitializeComponent has created the label, and sets the given path off between blank
 * lines.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// Tells the user that the shop database at the given path is missing or can't be opened, before
    /// the folder dialog asks for another.
    /// </summary>
    public class frmOffieMessage : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.LabelControl Label_message;
        private DevExpress.XtraEditors.SimpleButton Button_ok;

        public frmOffieMessage(string path)
        {
            InitializeComponent();
            Label_message.Text = "데이터 파일을 찾을 수 없거나 열 수 없습니다.\r\n\r\n" + path + "\r\n\r\n데이터 파일(office.mdb)이 있는 폴더를 선택해 주세요.";
        }

        private void InitializeComponent()
        {
            this.Label_message = new DevExpress.XtraEditors.LabelControl();
            this.Button_ok = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.Label_message.Location = new System.Drawing.Point(12, 12);
            this.Label_message.Name = "Label_message";
            this.Label_message.Size = new System.Drawing.Size(396, 100);
            this.Button_ok.DialogResult = DialogResult.OK;
            this.Button_ok.Location = new System.Drawing.Point(168, 120);
            this.Button_ok.Name = "Button_ok";
            this.Button_ok.Size = new System.Drawing.Size(84, 25);
            this.Button_ok.Text = "확  인";
            this.AcceptButton = this.Button_ok;
            this.ClientSize = new System.Drawing.Size(420, 157);
            this.Controls.Add(this.Label_message);
            this.Controls.Add(this.Button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOffieMessage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "데이터 위치";
            this.ResumeLayout(false);
        }
    }
}
