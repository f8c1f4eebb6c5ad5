using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using selvalin.UC;

namespace selvalin
{
    public partial class INPUTCONFIG : DevExpress.XtraEditors.XtraForm
    {
        // EmpAttr group of the payroll tax-free items (groups are kept as three letters, as Db_EmpAttrList cuts them).
        private const string taxfree_group = "tax";
        private DevExpress.XtraEditors.TextEdit txt_taxfree_name;

        private void exception(string text)
        {
            SelvaLin_Common.exception(text);
        }

        private Dictionary<string, string> probe_values;

        /// <summary>
        /// The text of each setting in probe.xml (the elements of its sections, as DBCONN.xml_setting writes
        /// them) by element name, read once for the dialog; empty when the file can't be read.
        /// </summary>
        private Dictionary<string, string> probe_settings()
        {
            if (probe_values != null) return probe_values;
            probe_values = new Dictionary<string, string>();
            try
            {
                XmlDocument probe = new XmlDocument();
                probe.Load(Application.StartupPath + "\\probe.xml");
                foreach (XmlElement setting in probe.SelectNodes("/*/*/*"))
                {
                    probe_values[setting.Name] = setting.InnerText.Trim();
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return probe_values;
        }

        /// <summary>
        /// Selects the entry whose index the setting holds; a missing or unknown index leaves the choice as it was.
        /// </summary>
        private static void select_setting(ComboBoxEdit combo, Dictionary<string, string> settings, string name)
        {
            string value;
            int index;
            if (settings.TryGetValue(name, out value) && int.TryParse(value, out index) && index >= 0 && index < combo.Properties.Items.Count)
            {
                combo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Office data from the Admin row, and the tax, statement-form and search-language choices from probe.xml.
        /// </summary>
        private void xml_loading()
        {
            Dictionary<string, string> settings = probe_settings();
            select_setting(Combo_tax, settings, "taxdefault");
            select_setting(Combo_tform, settings, "tranform");
            select_setting(Combobox_etc_lang, settings, "search_lang");

            dt = Dbconn.Db_load_admin();
            if (dt.Rows.Count == 0) return;
            TextEdit[] boxes = { Textbox_office_names, Textbox_office_name, Textbox_office_number, Textbox_office_part, Textbox_office_item, Textbox_office_tel,
                Textbox_office_fax, Textbox_office_mail, Textbox_office_zipcode, Textbox_office_address1, Textbox_office_address2, Textbox_office_web_id };
            string[] columns = { "company_name", "president", "serial", "cate1", "cate2", "phone", "fax", "email", "zipcode", "address1", "address2", "web_id" };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Text = dt.Rows[0][columns[i]].ToString();
            }
        }

        /// <summary>
        /// The product field a scanned barcode is looked up by, for sales and for purchases: the search keys
        /// the settings leave on (search_* in probe.xml, else the form's defaults), the first one chosen.
        /// </summary>
        private void barcode_set_basic()
        {
            Dictionary<string, string> settings = probe_settings();
            string[] names = { "search_pcode", "search_pname", "search_pbacode", "search_standard", "search_dstandard" };
            string[] flags = { search_pcode, search_pname, search_pbacode, search_standard, search_dstandard };
            string[] keys = { "품목코드", "품목명", "바코드", "규격1", "규격2" };
            foreach (ComboBoxEdit combo in new ComboBoxEdit[] { Combo_sselect, Combo_bselect })
            {
                combo.Properties.Items.Clear();
                for (int i = 0; i < names.Length; i++)
                {
                    string flag;
                    bool on;
                    if (!settings.TryGetValue(names[i], out flag)) flag = flags[i];
                    if (bool.TryParse(flag, out on) && on) combo.Properties.Items.Add(keys[i]);
                }
                if (combo.Properties.Items.Count > 0) combo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The printed parts of the transaction statement and of the tax invoice, each checked as its True/False
        /// setting in probe.xml says.
        /// </summary>
        private void tran_tax_set()
        {
            Dictionary<string, string> settings = probe_settings();
            check_list(Listview_tran, settings, new string[] { "tranremain1", "tranremain2", "tranremain3", "tranuser", "tranpage", "trantax", "tranpreview", "trantool", "trannumber", "tranaccepter" },
                new string[] { "전잔액", "당일잔액", "총잔액", "담당자", "페이지", "세액", "미리보기", "도구모음", "번호", "인수자" });
            check_list(Listview_tax, settings, new string[] { "taxpreview", "taxtool2", "taxtool", "taxnumber" },
                new string[] { "미리보기", "도구모음2", "도구모음", "번호" });
        }

        private static void check_list(ListView list, Dictionary<string, string> settings, string[] names, string[] texts)
        {
            list.Items.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                string value;
                bool on;
                ListViewItem item = list.Items.Add(texts[i]);
                item.Name = names[i];
                item.Checked = settings.TryGetValue(names[i], out value) && bool.TryParse(value, out on) && on;
            }
        }

        /// <summary>
        /// The payroll page: the pay day and insurance rates of the salary section of probe.xml (each element
        /// named as its box without "txt_"), and the tax-free items of the shop database.
        /// </summary>
        private void init_Salary()
        {
            Dictionary<string, string> settings = probe_settings();
            foreach (TextEdit box in new TextEdit[] { txt_salary_date, txt_pension_A, txt_pension_B, txt_health_A, txt_health_B, txt_employ_A,
                txt_employ_B, txt_employ2_A, txt_long_A, txt_long_B, txt_accident_A, txt_accident_B })
            {
                string value;
                if (settings.TryGetValue(box.Name.Substring(4), out value)) box.Text = value;
            }
            gridSalary.DataSource = sSearchLookUpTxt.dbconn_setting.Db_EmpAttrListinEmpAttr(taxfree_group);
        }

        /// <summary>
        /// Adds the tax-free item named in the box; an added item makes the dialog close with OK.
        /// </summary>
        private void btn_taxfree_add_Click(object sender, EventArgs e)
        {
            string name = txt_taxfree_name.Text.Trim();
            if (name == "")
            {
                txt_taxfree_name.Focus();
                return;
            }
            Int64 added = Dbconn.Db_insertEmpAttr(name, taxfree_group, 0, '1', 0);
            if (added == -1)
            {
                MessageBox.Show("이미 등록된 비과세 항목입니다.", "비과세 항목");
                return;
            }
            if (added <= 0) return;
            check_addtaxfree = true;
            txt_taxfree_name.Text = "";
            gridSalary.DataSource = Dbconn.Db_EmpAttrListinEmpAttr(taxfree_group);
        }

        /// <summary>
        /// OK keeps the office page's name as the selected office's name in probe.xml, which the main window's
        /// title reads.
        /// </summary>
        private void Button_ok_Click(object sender, EventArgs e)
        {
            if (!Tabcontrol.TabPages.Contains(Page_Office)) return;
            try
            {
                XmlDocument probe = new XmlDocument();
                probe.Load(Application.StartupPath + "\\probe.xml");
                foreach (XmlElement office in probe.SelectNodes("/probe/office"))
                {
                    if (office.GetAttribute("num") == Dbconn.num) office.SetAttribute("name", Textbox_office_names.Text);
                }
                probe.Save(Application.StartupPath + "\\probe.xml");
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// Places a field (and its caption at labelx, when given) on parent.
        /// </summary>
        private static void put(Control parent, string caption, int labelx, Control field, string name, int x, int y, int width)
        {
            if (caption != null)
            {
                parent.Controls.Add(new DevExpress.XtraEditors.LabelControl { Text = caption, Location = new Point(labelx, y + 3), AutoSize = true });
            }
            field.Name = name;
            field.Location = new Point(x, y);
            field.Size = new Size(width, 21);
            parent.Controls.Add(field);
        }

        private static void page(DevExpress.XtraTab.XtraTabPage page, string text, string name)
        {
            page.Name = name;
            page.Text = text;
            page.Padding = new Padding(6);
            page.UseVisualStyleBackColor = true;
        }

        private static void group(Control parent, GroupControl group, string text, int x, int y, int width, int height)
        {
            group.Text = text;
            group.Location = new Point(x, y);
            group.Size = new Size(width, height);
            parent.Controls.Add(group);
        }

        private void InitializeComponent()
        {
            this.Tabcontrol = new DevExpress.XtraTab.XtraTabControl();
            this.Page_basic = new DevExpress.XtraTab.XtraTabPage();
            this.Page_tran = new DevExpress.XtraTab.XtraTabPage();
            this.Page_sms = new DevExpress.XtraTab.XtraTabPage();
            this.Page_print = new DevExpress.XtraTab.XtraTabPage();
            this.Page_etc = new DevExpress.XtraTab.XtraTabPage();
            this.Page_salary = new DevExpress.XtraTab.XtraTabPage();
            this.Page_Office = new DevExpress.XtraTab.XtraTabPage();
            this.Page_barcode = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.groupBox7 = new DevExpress.XtraEditors.GroupControl();
            this.groupBox14 = new DevExpress.XtraEditors.GroupControl();
            this.groupBox15 = new DevExpress.XtraEditors.GroupControl();
            this.groupBox8 = new DevExpress.XtraEditors.GroupControl();
            this.groupBox9 = new DevExpress.XtraEditors.GroupControl();
            this.groupBox12 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.Combo_tax = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Combo_tform = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Combobox_etc_lang = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Combo_sselect = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Combo_bselect = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Checkbox_secu_on = new System.Windows.Forms.CheckBox();
            this.Listview_tran = new System.Windows.Forms.ListView();
            this.Listview_tax = new System.Windows.Forms.ListView();
            this.tb_sms_sender = new System.Windows.Forms.ComboBox();
            this.Textbox_office_names = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_name = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_number = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_web_id = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_part = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_item = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_tel = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_fax = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_mail = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_zipcode = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_address1 = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_address2 = new DevExpress.XtraEditors.TextEdit();
            this.ChkDataSaveInfo = new System.Windows.Forms.CheckBox();
            this.btnDataSaveInfo = new System.Windows.Forms.PictureBox();
            this.txt_salary_date = new DevExpress.XtraEditors.TextEdit();
            this.txt_pension_A = new DevExpress.XtraEditors.TextEdit();
            this.txt_pension_B = new DevExpress.XtraEditors.TextEdit();
            this.txt_health_A = new DevExpress.XtraEditors.TextEdit();
            this.txt_health_B = new DevExpress.XtraEditors.TextEdit();
            this.txt_employ_A = new DevExpress.XtraEditors.TextEdit();
            this.txt_employ_B = new DevExpress.XtraEditors.TextEdit();
            this.txt_employ2_A = new DevExpress.XtraEditors.TextEdit();
            this.txt_long_A = new DevExpress.XtraEditors.TextEdit();
            this.txt_long_B = new DevExpress.XtraEditors.TextEdit();
            this.txt_accident_A = new DevExpress.XtraEditors.TextEdit();
            this.txt_accident_B = new DevExpress.XtraEditors.TextEdit();
            this.gridSalary = new DevExpress.XtraGrid.GridControl();
            this.txt_taxfree_name = new DevExpress.XtraEditors.TextEdit();
            this.btn_taxfree_add = new DevExpress.XtraEditors.SimpleButton();
            this.Button_ok = new DevExpress.XtraEditors.SimpleButton();
            this.Button_cancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.btnDataSaveInfo)).BeginInit();
            this.SuspendLayout();
            // Tabcontrol: the designer holds every page; the constructor keeps those of the dialog's type
            this.Tabcontrol.Controls.AddRange(new Control[] { this.Page_basic, this.Page_tran, this.Page_sms, this.Page_print, this.Page_etc, this.Page_salary, this.Page_Office, this.Page_barcode });
            this.Tabcontrol.Location = new Point(8, 8);
            this.Tabcontrol.Name = "Tabcontrol";
            this.Tabcontrol.Size = new Size(584, 410);
            this.Tabcontrol.TabIndex = 0;
            this.Tabcontrol.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.Tabcontrol_SelectedPageChanged);
            // Page_basic
            page(this.Page_basic, "기본설정", "Page_basic");
            group(this.Page_basic, this.groupBox1, "부가세", 8, 8, 560, 64);
            put(this.groupBox1, "기본 부가세", 12, this.Combo_tax, "Combo_tax", 110, 28, 180);
            this.Combo_tax.DropDownStyle = ComboBoxStyle.DropDownList;
            group(this.Page_basic, this.groupBox7, "보안", 8, 80, 560, 64);
            this.Checkbox_secu_on.Text = "사용자 로그인을 사용합니다";
            put(this.groupBox7, null, 0, this.Checkbox_secu_on, "Checkbox_secu_on", 12, 28, 300);
            // Page_tran
            page(this.Page_tran, "거래설정", "Page_tran");
            group(this.Page_tran, this.groupBox14, "거래명세서", 8, 8, 560, 200);
            put(this.groupBox14, "명세서 양식", 12, this.Combo_tform, "Combo_tform", 110, 28, 220);
            this.Combo_tform.DropDownStyle = ComboBoxStyle.DropDownList;
            put(this.groupBox14, "출력 항목", 12, this.Listview_tran, "Listview_tran", 110, 62, 430);
            this.Listview_tran.CheckBoxes = true;
            this.Listview_tran.View = View.List;
            this.Listview_tran.Height = 120;
            // Page_sms
            page(this.Page_sms, "문자/팩스", "Page_sms");
            group(this.Page_sms, this.groupControl3, "문자 발송", 8, 8, 560, 64);
            put(this.groupControl3, "발신번호", 12, this.tb_sms_sender, "tb_sms_sender", 110, 28, 180);
            this.tb_sms_sender.DropDownStyle = ComboBoxStyle.DropDownList;
            // Page_print
            page(this.Page_print, "인쇄설정", "Page_print");
            group(this.Page_print, this.groupBox15, "세금계산서", 8, 8, 560, 124);
            put(this.groupBox15, "출력 항목", 12, this.Listview_tax, "Listview_tax", 110, 28, 430);
            this.Listview_tax.CheckBoxes = true;
            this.Listview_tax.View = View.List;
            this.Listview_tax.Height = 80;
            // Page_etc
            page(this.Page_etc, "기타설정", "Page_etc");
            group(this.Page_etc, this.groupControl4, "상품 검색", 8, 8, 560, 64);
            put(this.groupControl4, "검색 언어", 12, this.Combobox_etc_lang, "Combobox_etc_lang", 110, 28, 180);
            this.Combobox_etc_lang.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combobox_etc_lang.Properties.Items.AddRange(new object[] { "한글", "영문" });
            // Page_salary: pay day, insurance rates (employee A, employer B) and the tax-free items
            page(this.Page_salary, "급여설정", "Page_salary");
            group(this.Page_salary, this.groupControl5, "급여일", 8, 8, 270, 64);
            put(this.groupControl5, "매월", 12, this.txt_salary_date, "txt_salary_date", 60, 28, 50);
            this.groupControl5.Controls.Add(new DevExpress.XtraEditors.LabelControl { Text = "일", Location = new Point(116, 31), AutoSize = true });
            group(this.Page_salary, this.groupControl6, "4대보험 요율 (%)", 8, 80, 270, 210);
            this.groupControl6.Controls.Add(new DevExpress.XtraEditors.LabelControl { Text = "근로자", Location = new Point(110, 26), AutoSize = true });
            this.groupControl6.Controls.Add(new DevExpress.XtraEditors.LabelControl { Text = "사업주", Location = new Point(184, 26), AutoSize = true });
            put(this.groupControl6, "국민연금", 12, this.txt_pension_A, "txt_pension_A", 100, 46, 66);
            put(this.groupControl6, null, 0, this.txt_pension_B, "txt_pension_B", 174, 46, 66);
            put(this.groupControl6, "건강보험", 12, this.txt_health_A, "txt_health_A", 100, 72, 66);
            put(this.groupControl6, null, 0, this.txt_health_B, "txt_health_B", 174, 72, 66);
            put(this.groupControl6, "고용보험", 12, this.txt_employ_A, "txt_employ_A", 100, 98, 66);
            put(this.groupControl6, null, 0, this.txt_employ_B, "txt_employ_B", 174, 98, 66);
            put(this.groupControl6, "고용안정", 12, this.txt_employ2_A, "txt_employ2_A", 100, 124, 66);
            put(this.groupControl6, "장기요양", 12, this.txt_long_A, "txt_long_A", 100, 150, 66);
            put(this.groupControl6, null, 0, this.txt_long_B, "txt_long_B", 174, 150, 66);
            put(this.groupControl6, "산재보험", 12, this.txt_accident_A, "txt_accident_A", 100, 176, 66);
            put(this.groupControl6, null, 0, this.txt_accident_B, "txt_accident_B", 174, 176, 66);
            this.txt_pension_B.KeyPress += new KeyPressEventHandler(this.txt_pension_B_KeyPress);
            this.txt_health_B.KeyPress += new KeyPressEventHandler(this.txt_health_B_KeyPress);
            this.txt_employ_B.KeyPress += new KeyPressEventHandler(this.txt_employ_B_KeyPress);
            this.txt_long_B.KeyPress += new KeyPressEventHandler(this.txt_long_B_KeyPress);
            this.txt_accident_A.KeyPress += new KeyPressEventHandler(this.txt_accident_A_KeyPress);
            this.txt_accident_B.KeyPress += new KeyPressEventHandler(this.txt_accident_B_KeyPress);
            group(this.Page_salary, this.groupControl7, "비과세 항목", 286, 8, 282, 340);
            put(this.groupControl7, null, 0, this.txt_taxfree_name, "txt_taxfree_name", 12, 28, 170);
            put(this.groupControl7, null, 0, this.btn_taxfree_add, "btn_taxfree_add", 188, 27, 80);
            this.btn_taxfree_add.Height = 23;
            this.btn_taxfree_add.Text = "추  가";
            this.btn_taxfree_add.Click += new EventHandler(this.btn_taxfree_add_Click);
            put(this.groupControl7, null, 0, this.gridSalary, "gridSalary", 12, 58, 256);
            this.gridSalary.Height = 268;
            this.gridSalary.BackColor = SystemColors.Window;
            // Page_Office
            page(this.Page_Office, "사업장정보", "Page_Office");
            group(this.Page_Office, this.groupBox9, "사업장", 8, 8, 560, 236);
            put(this.groupBox9, "상호", 12, this.Textbox_office_names, "Textbox_office_names", 80, 28, 180);
            put(this.groupBox9, "대표자", 284, this.Textbox_office_name, "Textbox_office_name", 352, 28, 190);
            put(this.groupBox9, "등록번호", 12, this.Textbox_office_number, "Textbox_office_number", 80, 56, 180);
            put(this.groupBox9, "우편번호", 284, this.Textbox_office_zipcode, "Textbox_office_zipcode", 352, 56, 190);
            put(this.groupBox9, "업태", 12, this.Textbox_office_part, "Textbox_office_part", 80, 84, 180);
            put(this.groupBox9, "종목", 284, this.Textbox_office_item, "Textbox_office_item", 352, 84, 190);
            put(this.groupBox9, "전화", 12, this.Textbox_office_tel, "Textbox_office_tel", 80, 112, 180);
            put(this.groupBox9, "팩스", 284, this.Textbox_office_fax, "Textbox_office_fax", 352, 112, 190);
            put(this.groupBox9, "메일", 12, this.Textbox_office_mail, "Textbox_office_mail", 80, 140, 462);
            put(this.groupBox9, "주소", 12, this.Textbox_office_address1, "Textbox_office_address1", 80, 168, 462);
            put(this.groupBox9, null, 0, this.Textbox_office_address2, "Textbox_office_address2", 80, 196, 462);
            group(this.Page_Office, this.groupBox8, "웹 아이디", 8, 252, 560, 96);
            put(this.groupBox8, "웹아이디", 12, this.Textbox_office_web_id, "Textbox_office_web_id", 80, 28, 180);
            this.ChkDataSaveInfo.Text = "데이터보관 서비스 사용";
            put(this.groupBox8, null, 0, this.ChkDataSaveInfo, "ChkDataSaveInfo", 80, 60, 150);
            this.ChkDataSaveInfo.CheckedChanged += new EventHandler(this.ChkDataSaveInfo_CheckedChanged);
            put(this.groupBox8, null, 0, this.btnDataSaveInfo, "btnDataSaveInfo", 232, 60, 20);
            this.btnDataSaveInfo.Height = 20;
            this.btnDataSaveInfo.Cursor = Cursors.Hand;
            this.btnDataSaveInfo.Image = SystemIcons.Information.ToBitmap();
            this.btnDataSaveInfo.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnDataSaveInfo.Click += new EventHandler(this.btnDataSaveInfo_Click);
            // Page_barcode
            page(this.Page_barcode, "바코드", "Page_barcode");
            group(this.Page_barcode, this.groupBox12, "바코드 검색 항목", 8, 8, 560, 92);
            put(this.groupBox12, "판매", 12, this.Combo_sselect, "Combo_sselect", 110, 28, 180);
            put(this.groupBox12, "구매", 12, this.Combo_bselect, "Combo_bselect", 110, 56, 180);
            this.Combo_sselect.DropDownStyle = this.Combo_bselect.DropDownStyle = ComboBoxStyle.DropDownList;
            // Button_ok, Button_cancel
            this.Button_ok.DialogResult = DialogResult.OK;
            this.Button_ok.Location = new Point(416, 426);
            this.Button_ok.Name = "Button_ok";
            this.Button_ok.Size = new Size(84, 27);
            this.Button_ok.TabIndex = 1;
            this.Button_ok.Text = "확  인";
            this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
            this.Button_cancel.DialogResult = DialogResult.Cancel;
            this.Button_cancel.Location = new Point(508, 426);
            this.Button_cancel.Name = "Button_cancel";
            this.Button_cancel.Size = new Size(84, 27);
            this.Button_cancel.TabIndex = 2;
            this.Button_cancel.Text = "취  소";
            // INPUTCONFIG
            this.CancelButton = this.Button_cancel;
            this.ClientSize = new Size(600, 462);
            this.Controls.Add(this.Tabcontrol);
            this.Controls.Add(this.Button_ok);
            this.Controls.Add(this.Button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INPUTCONFIG";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "환경설정";
            this.FormClosing += new FormClosingEventHandler(this.INPUTCONFIG_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.btnDataSaveInfo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
