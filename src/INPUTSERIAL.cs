/*
 * A licence registration dialog: the OK handler trims the typed serial and key, checks them
 * through SYSCHECK and writes them to the registry through it. Success reaches the caller through
 * DialogResult and the public ins field.
 */
using System;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// Asks for the serial and its key. They are kept only when SYSCHECK.check_true accepts the pair
    /// and the version check then recognises the licence (ins is its result); otherwise the entry is
    /// refused, the earlier registry values come back and the dialog stays.
    /// </summary>
    public class INPUTSERIAL : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Stays 0 until a stored pair gets a nonzero check_version result, and the caller can read
        /// it after OK.
        /// </summary>
        public int ins = 0;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.TextEdit Textbox_serial;
        private DevExpress.XtraEditors.TextEdit Textbox_key;
        private DevExpress.XtraEditors.SimpleButton Button_ok;
        private DevExpress.XtraEditors.SimpleButton Button_cancel;

        public INPUTSERIAL()
        {
            InitializeComponent();
        }

        private void Button_ok_Click(object sender, EventArgs e)
        {
            SYSCHECK sys = new SYSCHECK();
            string serial = Textbox_serial.Text.Trim();
            string key = Textbox_key.Text.Trim();
            try
            {
                // Both values must have at least 7 characters after trimming, and && skips
                // check_true for shorter input.
                if (serial.Length >= 7 && key.Length >= 7 && sys.check_true(serial, key))
                {
                    // Taken before regi_insert overwrites the stored pair, so it can be written
                    // back.
                    string[] before = sys.regi_value();
                    sys.regi_insert(new string[] { key, serial });
                    ins = sys.check_version();
                    if (ins != 0)
                    {
                        DialogResult = DialogResult.OK;
                        return;
                    }
                    // An empty first stored value means no earlier pair, so check() runs instead
                    // of a restore.
                    if (before[0] == "") sys.check();
                    else sys.regi_insert(before);
                }
            }
            catch (Exception ex)
            {
                SelvaLin_Common.exception(ex.ToString());
            }
            // Reached on every path that does not return, including a caught exception.
            MessageBox.Show("제품번호 또는 인증키가 올바르지 않습니다.", "제품 등록");
        }

        private void InitializeComponent()
        {
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.Textbox_serial = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_key = new DevExpress.XtraEditors.TextEdit();
            this.Button_ok = new DevExpress.XtraEditors.SimpleButton();
            this.Button_cancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(16, 14);
            this.label1.Size = new System.Drawing.Size(340, 36);
            this.label1.Text = "제품 구입시 받으신 제품번호와 인증키를 입력해 주세요.";
            this.label2.Location = new System.Drawing.Point(16, 59);
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "제품번호";
            this.label3.Location = new System.Drawing.Point(16, 89);
            this.label3.Size = new System.Drawing.Size(70, 20);
            this.label3.Text = "인증키";
            this.Textbox_serial.Location = new System.Drawing.Point(92, 56);
            this.Textbox_serial.Name = "Textbox_serial";
            this.Textbox_serial.Size = new System.Drawing.Size(264, 21);
            this.Textbox_serial.TabIndex = 0;
            this.Textbox_key.Location = new System.Drawing.Point(92, 86);
            this.Textbox_key.Name = "Textbox_key";
            this.Textbox_key.Size = new System.Drawing.Size(264, 21);
            this.Textbox_key.TabIndex = 1;
            this.Button_ok.Location = new System.Drawing.Point(180, 122);
            this.Button_ok.Name = "Button_ok";
            this.Button_ok.Size = new System.Drawing.Size(84, 25);
            this.Button_ok.TabIndex = 2;
            this.Button_ok.Text = "확  인";
            this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
            this.Button_cancel.DialogResult = DialogResult.Cancel;
            this.Button_cancel.Location = new System.Drawing.Point(272, 122);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new System.Drawing.Size(84, 25);
            this.Button_cancel.TabIndex = 3;
            this.Button_cancel.Text = "취  소";
            this.AcceptButton = this.Button_ok;
            this.CancelButton = this.Button_cancel;
            this.ClientSize = new System.Drawing.Size(372, 160);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Textbox_serial);
            this.Controls.Add(this.Textbox_key);
            this.Controls.Add(this.Button_ok);
            this.Controls.Add(this.Button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTSERIAL";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "제품 등록";
            this.ResumeLayout(false);
        }
    }
}
