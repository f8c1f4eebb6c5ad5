/*
 * A fixed dialog whose buttons carry OK and Cancel as their DialogResult, so Enter or the first
 * button returns OK, and Esc or the second returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// Asks whether to start with the sample shop data of the demo install; OK starts, Cancel ends.
    /// </summary>
    public class frmDemoInsert : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.LabelControl Label_message;
        private DevExpress.XtraEditors.SimpleButton Button_ok;
        private DevExpress.XtraEditors.SimpleButton Button_cancel;

        public frmDemoInsert()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Label_message = new DevExpress.XtraEditors.LabelControl();
            this.Button_ok = new DevExpress.XtraEditors.SimpleButton();
            this.Button_cancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.Label_message.Location = new System.Drawing.Point(12, 12);
            this.Label_message.Name = "Label_message";
            this.Label_message.Size = new System.Drawing.Size(336, 60);
            this.Label_message.Text = "체험용 예제 데이터로 프로그램을 시작합니다.\r\n계속하시겠습니까?";
            this.Button_ok.DialogResult = DialogResult.OK;
            this.Button_ok.Location = new System.Drawing.Point(92, 80);
            this.Button_ok.Name = "Button_ok";
            this.Button_ok.Size = new System.Drawing.Size(84, 25);
            this.Button_ok.Text = "확  인";
            this.Button_cancel.DialogResult = DialogResult.Cancel;
            this.Button_cancel.Location = new System.Drawing.Point(184, 80);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new System.Drawing.Size(84, 25);
            this.Button_cancel.Text = "취  소";
            this.AcceptButton = this.Button_ok;
            this.CancelButton = this.Button_cancel;
            this.ClientSize = new System.Drawing.Size(360, 117);
            this.Controls.Add(this.Label_message);
            this.Controls.Add(this.Button_ok);
            this.Controls.Add(this.Button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDemoInsert";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "체험판 시작";
            this.ResumeLayout(false);
        }
    }
}
