/*
 * Handles keyboard, checkbox, tab and closing events for the configuration form. Pressing Enter in
 * an insurance field moves focus to the next insurance pair, ending at the tax-free add button.
 * Ticking the data-backup option first requires a web id, then asks the web database for that id's
 * backup service period, and offers to open the sign-up page when nothing comes back. Closing the
 * form reports OK to the caller when check_addtaxfree is set.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Diagnostics;

using System.Data.OleDb;

namespace selvalin
{
    public partial class INPUTCONFIG : DevExpress.XtraEditors.XtraForm
    {
        private void txt_accident_A_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter moves focus along the insurance fields, and the accident fields lead to the
            // tax-free add button.
            if (e.KeyChar == (char)Keys.Enter) btn_taxfree_add.Focus();
        }
        /// <summary>
        /// Each handler acts only on Enter; every other key passes through to the text box
        /// unchanged.
        /// </summary>
        private void txt_pension_B_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) txt_health_A.Focus();
        }
        private void txt_health_B_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) txt_employ_A.Focus();
        }
        private void txt_employ_B_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }
        private void txt_long_B_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) txt_accident_A.Focus();
        }
        private void txt_accident_B_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) btn_taxfree_add.Focus();
        }

        private void ChkDataSaveInfo_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkDataSaveInfo.Checked)
            {
                // A blank or whitespace-only id stops the check: the message asks for the web id,
                // focus returns to the id box, and the checkbox stays ticked.
                if (Textbox_office_web_id.Text.Trim() == "")
                {
                    MessageBox.Show("이지판매재고관리 홈페이지 회원가입시 2000포인트를 증정합니다.\r\n\r\n회원가입시 입력하신 아이디를 웹아이디에 입력하세요.\r\n\r\n * 포인트사용 : 전자세금계산서 발송, 거래명세서 이메일 전송, 팩스, 문자전송", "웹아이디를 입력해 주세요");
                    Textbox_office_web_id.Focus();
                }
                // ### 데이터보관서비스 가능여부 체크
                else
                {
                    try
                    {
                        DBBILL_mysql pulldata_from_web = new DBBILL_mysql(Dbconn);
                        string[] get_WebDBinfo = pulldata_from_web.GetDatabackupServicePeriod(Textbox_office_web_id.Text);
                        // A null result is treated as no current subscription; a non-null array
                        // leaves the box ticked with no further prompt.
                        if (get_WebDBinfo == null)
                        {
                            if (MessageBox.Show("현재 데이터보관 서비스에 가입중인 아이디가 아닙니다.\n가입하시겠습니까?", "서비스 가입 필요", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                Process.Start("explorer.exe", "https://www.backup-service.example/html/03/05_back.php");
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void btnDataSaveInfo_Click(object sender, EventArgs e)
        {
            //데이터보관서비스 페이지 오픈
            Process.Start("explorer.exe", "https://www.backup-service.example/html/03/05_back.php");

        }

        private void Tabcontrol_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Moving to the salary page puts the cursor in the salary date field, while other
            // pages keep their default focus.
            if (Tabcontrol.SelectedTabPage == Page_salary)
            {
                txt_salary_date.Focus();
            }
        }

        private void INPUTCONFIG_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When check_addtaxfree is false the dialog result is left untouched, so the opener
            // sees OK only after that flag was set.
            if (check_addtaxfree == true) this.DialogResult = DialogResult.OK;
        }

    }
}
