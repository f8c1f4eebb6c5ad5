/*
 * Builds a settings dialog whose visible tab pages depend on the mode value passed to the
 * constructor. The constructor stores the database connection and main form, restyles plain
 * WinForms buttons and labels through the recursive style method, and fills the tax and form-style
 * combo boxes. It then clears every tab page and adds back only those for the mode: office for 1
 * or 2, salary for 10, and five general pages plus salary for any other value. After choosing the
 * starting tab and calling xml_loading, it fills the SMS sender list from CallApiService when the
 * web ID box holds text. Setup errors go to exception() as text, so the form is still built.
 */
#region NameSpace 참조

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using selvalin.UC;


#endregion

namespace selvalin
{
    public partial class INPUTCONFIG : DevExpress.XtraEditors.XtraForm
    {
        #region 초기화 및 폼 로드
        /// <summary>
        /// Writer and reader for XML, kept as fields so they can be used outside a single method
        /// call.
        /// </summary>
        System.Xml.XmlTextWriter tw;
        System.Xml.XmlTextReader tr;
        /// <summary>
        /// Created in the constructor as an empty table named "admin"; no rows or columns are added
        /// there.
        /// </summary>
        System.Data.DataTable dt;
        /// <summary>
        /// Connection handed in by the caller; the constructor also passes it to
        /// sSearchLookUpTxt.dbconn_setting before init_Salary runs.
        /// </summary>
        DBCONN Dbconn;
        string num;
        /// <summary>
        /// Mode value copied from the constructor argument. It picks the tab pages that are shown:
        /// 1 and 2 give the office page, 10 gives the salary page, and 5 opens on the SMS page.
        /// </summary>
        int types;
        public bool change_db;
        public string officename;
        public string officename1;
        /// <summary>
        /// Both office number strings start as "0" in the constructor, so they are never null after
        /// construction unless the setup throws before that point.
        /// </summary>
        public string office_num;
        public string office_num1;
       
        byte[] byteImage;

        /// <summary>
        /// Main form passed in by the caller and kept for the life of this dialog.
        /// </summary>
        private MAIN Main;
        private bool check_addtaxfree;

        private DevExpress.XtraEditors.SimpleButton Button_ok;
        private DevExpress.XtraEditors.SimpleButton Button_cancel;
        private DevExpress.XtraTab.XtraTabPage Page_basic;
        private DevExpress.XtraTab.XtraTabPage Page_print;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.GroupControl groupBox2;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.SimpleButton Button_file;
        private DevExpress.XtraEditors.SimpleButton Button_backup;
        private DevExpress.XtraEditors.GroupControl groupBox3;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.SimpleButton Button_db;
        private DevExpress.XtraEditors.GroupControl groupBox5;
        private DevExpress.XtraTab.XtraTabPage Page_Office;
        private DevExpress.XtraEditors.LabelControl label17;
        private DevExpress.XtraEditors.LabelControl label22;
        private DevExpress.XtraEditors.LabelControl label23;
        private DevExpress.XtraEditors.LabelControl label24;
        private DevExpress.XtraEditors.LabelControl label25;
        private DevExpress.XtraEditors.LabelControl label26;
        private DevExpress.XtraEditors.GroupControl groupBox9;
        private DevExpress.XtraEditors.GroupControl groupBox10;
        /// <summary>
        /// Its pages are cleared and rebuilt in the constructor, so the pages set up at design time
        /// are not what the user sees.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl Tabcontrol;
        /// <summary>
        /// Public, unlike most controls here, so code holding the form can read or set the office
        /// names box directly.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit Textbox_office_names;
        private DevExpress.XtraEditors.TextEdit Textbox_office_name;
        private DevExpress.XtraEditors.TextEdit Textbox_office_number;
        private DevExpress.XtraEditors.TextEdit Textbox_office_part;
        private DevExpress.XtraEditors.TextEdit Textbox_office_address1;
        private DevExpress.XtraEditors.TextEdit Textbox_office_address2;
        private DevExpress.XtraEditors.TextEdit Textbox_basic_db;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_basic_stock;
        private DevExpress.XtraEditors.TextEdit Textbox_basic_backup;
        private DevExpress.XtraEditors.TextEdit Textbox_office_item;
        private DevExpress.XtraEditors.LabelControl label8;
        private DevExpress.XtraEditors.TextEdit Textbox_office_mail;
        /// <summary>
        /// Container that Dispose releases when the form is disposed.
        /// </summary>
        private System.ComponentModel.Container components;
        private string folder;
        private DevExpress.XtraEditors.TextEdit Textbox_office_fax;
        private DevExpress.XtraEditors.LabelControl label12;
        private DevExpress.XtraEditors.TextEdit Textbox_office_tel;
        private DevExpress.XtraEditors.GroupControl groupBox6;
        private DevExpress.XtraEditors.TextEdit Textbox_print_4;
        private DevExpress.XtraEditors.TextEdit Textbox_print_5;
        private DevExpress.XtraEditors.TextEdit Textbox_print_2;
        private DevExpress.XtraEditors.TextEdit Textbox_print_3;
        private System.Windows.Forms.CheckBox Checkbox_print_vertical;
        private DevExpress.XtraEditors.TextEdit Textbox_print_1;
        private DevExpress.XtraEditors.LabelControl label9;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_masseage;
        /// <summary>
        /// Hidden together with Checkbox_secu_on whenever the constructor gets a nonzero u_num.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupBox7;
        private DevExpress.XtraEditors.LabelControl label10;
        private DevExpress.XtraEditors.LabelControl label11;
        private DevExpress.XtraEditors.TextEdit Textbox_secu_id;
        private DevExpress.XtraEditors.TextEdit Textbox_secu_pass;
        /// <summary>
        /// Hidden for any nonzero u_num. A caller passing 0 keeps the security option visible.
        /// </summary>
        private System.Windows.Forms.CheckBox Checkbox_secu_on;
        private DevExpress.XtraEditors.LabelControl label27;
        private DevExpress.XtraEditors.SimpleButton Button_office_search;
        private DevExpress.XtraEditors.GroupControl groupBox11;
        private DevExpress.XtraEditors.LabelControl label31;
        private DevExpress.XtraEditors.LabelControl label29;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label28;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_basic_process_price;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_basic_process_unit;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_basic_num_unit;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_basic_num_price;
        private System.Windows.Forms.CheckBox Checkbox_basic_backup;
        private DevExpress.XtraTab.XtraTabPage Page_barcode;
        private DevExpress.XtraEditors.GroupControl groupBox12;
        private DevExpress.XtraEditors.LabelControl label30;
        private DevExpress.XtraEditors.LabelControl label32;
        private DevExpress.XtraEditors.LabelControl label33;
        private DevExpress.XtraEditors.LabelControl label34;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_sunit1;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_sunit2;
        private DevExpress.XtraEditors.TextEdit Text_soffice;
        private DevExpress.XtraEditors.SimpleButton Btn_soffice;
        private DevExpress.XtraEditors.GroupControl groupBox13;
        private DevExpress.XtraEditors.LabelControl label37;
        private DevExpress.XtraEditors.LabelControl label38;
        private DevExpress.XtraEditors.LabelControl label39;
        private DevExpress.XtraEditors.LabelControl label40;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_sselect;
        private DevExpress.XtraEditors.TextEdit Text_boffice;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_bselect;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_bunit2;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_bunit1;
        private DevExpress.XtraEditors.SimpleButton Btn_boffice;
        private DevExpress.XtraTab.XtraTabPage Page_tran;
        private DevExpress.XtraEditors.GroupControl groupBox14;
        private DevExpress.XtraEditors.LabelControl label41;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_tresult;
        private System.Windows.Forms.CheckBox Check_tmemo;
        private DevExpress.XtraEditors.TextEdit Text_tmemo;
        private DevExpress.XtraEditors.GroupControl groupBox15;
        private System.Windows.Forms.ListView Listview_tax;
        private DevExpress.XtraEditors.LabelControl label42;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_taxitem;
        private System.Windows.Forms.ListView Listview_tran;
        private System.Windows.Forms.CheckBox Checkbox_auto_cash;
        private System.Windows.Forms.CheckBox Checkbox_print_color;
        private System.Windows.Forms.CheckBox Checkbox_print_preview;
        private DevExpress.XtraEditors.LabelControl label35;
        /// <summary>
        /// Filled with five fixed tax-handling entries in the constructor, after any existing items
        /// are cleared.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit Combo_tax;
        private System.Windows.Forms.CheckBox Checkbox_billalert;
        private System.Windows.Forms.CheckBox Checkbox_stack_price;
        private System.Windows.Forms.CheckBox Checkbox_exitcheck;
        private DevExpress.XtraTab.XtraTabPage Page_etc;
        private System.Windows.Forms.CheckBox Checkbox_show_stock;
        private DevExpress.XtraEditors.TextEdit Textbox_office_zipcode;
        private DevExpress.XtraEditors.LabelControl label44;
        private DevExpress.XtraEditors.LabelControl label46;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_saddproduct;
        private DevExpress.XtraEditors.ComboBoxEdit Combo_baddproduct;
        private System.Windows.Forms.CheckBox Checkbox_basic_tax_add;
        private System.Windows.Forms.CheckBox Checkbox_auto_card_amount;
        private System.Windows.Forms.CheckBox Checkbox_business_sum_visible;
        private DevExpress.XtraEditors.LabelControl label13;
        /// <summary>
        /// Filled with three entries in the constructor and set to index 0 just before xml_loading
        /// runs.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit Combo_tform;
        private DevExpress.XtraEditors.LabelControl label14;
        private DevExpress.XtraEditors.GroupControl groupBox8;
        private DevExpress.XtraEditors.LabelControl label15;
        /// <summary>
        /// Its text decides whether the constructor loads sender numbers. LoadSendNumberList trims
        /// it and returns early if the result is empty.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit Textbox_office_web_id;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.CheckBox Checkbox_limitprice;
        private System.Windows.Forms.CheckBox Checkbox_remainunit;
        private System.Windows.Forms.WebBrowser webBrowser;
        private DevExpress.XtraEditors.GroupControl groupBox4;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl label7;
        private System.Windows.Forms.PictureBox Picture_stamp;
        private DevExpress.XtraEditors.SimpleButton button1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private System.Windows.Forms.CheckBox checkBox1;
        private DevExpress.XtraEditors.TextEdit txt_etc_memo;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private System.Windows.Forms.CheckBox checkBox3;
        /// <summary>
        /// Set to index 0 just before xml_loading, so the first language entry is the default
        /// unless that call changes it.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_etc_lang;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraTab.XtraTabPage Page_Mobile;
        private System.Windows.Forms.LinkLabel lblMobile_Payment;
        private DevExpress.XtraEditors.GroupControl grpMobileSyn2;
        private DevExpress.XtraEditors.LabelControl lblMobile_Transfer;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.SimpleButton btnMobilData_Tran;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.DateEdit date_DataTran;
        private DevExpress.XtraEditors.LabelControl lblWebIDCheck;
        private DevExpress.XtraEditors.GroupControl grpMobileSyn1;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.CheckEdit chk_Prog_End_YN;
        private DevExpress.XtraEditors.CheckEdit chk_Prog_Start_YN;
        private DevExpress.XtraEditors.ComboBoxEdit cmbMobile_Tran_Time;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.GroupControl grpMobile;
        private DevExpress.XtraEditors.SimpleButton btnCompany_Change;
        private DevExpress.XtraGrid.GridControl gridMobile;
        private DevExpress.XtraGrid.Views.Grid.GridView gviewMobile;
        private DevExpress.XtraGrid.Columns.GridColumn colCompany;
        private DevExpress.XtraEditors.LabelControl lbl_Web_ID;
        private DevExpress.XtraEditors.ListBoxControl lst_Mobile_Company;
        private DevExpress.XtraEditors.SimpleButton btnMobile_Payment;
        private DevExpress.XtraEditors.LabelControl lblCompany;
        private DevExpress.XtraEditors.LabelControl lbl_Mobile_Period;
        private DevExpress.XtraEditors.LabelControl lbl_Charging_Point;
        private DevExpress.XtraEditors.LabelControl lblAlert_Message;
        private DevExpress.XtraEditors.LabelControl lblWebID;
        private DevExpress.XtraEditors.LabelControl lblCurrent_Company;
        private DevExpress.XtraEditors.LabelControl lblReg_Company;
        private DevExpress.XtraEditors.LabelControl lblPayment_Info;
        private DevExpress.XtraEditors.LabelControl lblCharging_Point;
        private DevExpress.XtraEditors.CheckEdit chkMobile_YN;
        private DevExpress.XtraTab.XtraTabPage Page_salary;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.TextEdit txt_employ2_A;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.TextEdit txt_accident_A;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        private DevExpress.XtraEditors.SimpleButton btn_taxfree_del;
        private DevExpress.XtraEditors.SimpleButton btn_taxfree_mod;
        private DevExpress.XtraEditors.SimpleButton btn_taxfree_add;
        private DevExpress.XtraGrid.GridControl gridSalary;
        private DevExpress.XtraGrid.Views.Grid.GridView gviewSalary;
        private DevExpress.XtraGrid.Columns.GridColumn colNum;
        private DevExpress.XtraGrid.Columns.GridColumn colCodeID;
        private DevExpress.XtraGrid.Columns.GridColumn colCodeNM;
        private DevExpress.XtraGrid.Columns.GridColumn colSort;
        private DevExpress.XtraGrid.Columns.GridColumn colUseYN;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.TextEdit txt_salary_date;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.TextEdit txt_accident_B;
        private DevExpress.XtraEditors.TextEdit txt_long_B;
        private DevExpress.XtraEditors.TextEdit txt_employ_B;
        private DevExpress.XtraEditors.TextEdit txt_health_B;
        private DevExpress.XtraEditors.TextEdit txt_long_A;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit txt_employ_A;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.TextEdit txt_health_A;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.TextEdit txt_pension_B;
        private DevExpress.XtraEditors.TextEdit txt_pension_A;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// Added only on the general branch (mode not 1, 2 or 10). It becomes the starting page
        /// only when the mode is 5.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage Page_sms;
        private DevExpress.XtraEditors.PopupContainerControl popupContainer4;
        private DevExpress.XtraEditors.SimpleButton btnApply4;
        private DevExpress.XtraEditors.SimpleButton btnClear4;
        private System.Windows.Forms.Label Label_byte4;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox tb_sms_content4;
        private System.Windows.Forms.Label label48;
        private DevExpress.XtraEditors.PopupContainerControl popupContainer3;
        private DevExpress.XtraEditors.SimpleButton btnApply3;
        private DevExpress.XtraEditors.SimpleButton btnClear3;
        private System.Windows.Forms.Label Label_byte3;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox tb_sms_content3;
        private System.Windows.Forms.Label label43;
        private DevExpress.XtraEditors.PopupContainerControl popupContainer2;
        private DevExpress.XtraEditors.SimpleButton btnApply2;
        private DevExpress.XtraEditors.SimpleButton btnClear2;
        private System.Windows.Forms.Label Label_byte2;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tb_sms_content2;
        private System.Windows.Forms.Label label20;
        private DevExpress.XtraEditors.PopupContainerControl popupContainer1;
        private DevExpress.XtraEditors.SimpleButton btnApply1;
        private DevExpress.XtraEditors.SimpleButton btnClear1;
        private System.Windows.Forms.Label Label_byte1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_sms_content1;
        private System.Windows.Forms.Label label16;
        private DevExpress.XtraEditors.LabelControl labelControl40;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerFAX;
        private DevExpress.XtraEditors.SimpleButton btnApplyFAX;
        private DevExpress.XtraEditors.SimpleButton btnClearFAX;
        private System.Windows.Forms.Label Label_byteFAX;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tb_sms_contentFAX;
        private System.Windows.Forms.Label label45;
        private DevExpress.XtraEditors.PopupContainerEdit popupFAX;
        private DevExpress.XtraEditors.LabelControl labelControl39;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private DevExpress.XtraEditors.TextEdit txt_SMS_FAX;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private System.Windows.Forms.CheckBox chk_SMS_FAX;
        private DevExpress.XtraEditors.PopupContainerEdit popupSMS4;
        private DevExpress.XtraEditors.PopupContainerEdit popupSMS3;
        private DevExpress.XtraEditors.PopupContainerEdit popupSMS2;
        private DevExpress.XtraEditors.PopupContainerEdit popupSMS1;
        private DevExpress.XtraEditors.SimpleButton btn_sms_regi;
        /// <summary>
        /// Plain WinForms combo box that holds the sender call numbers returned by CallApiService.
        /// </summary>
        private System.Windows.Forms.ComboBox tb_sms_sender;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private System.Windows.Forms.CheckBox chk_SMS_TAX;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private System.Windows.Forms.PictureBox btnDataSaveInfo;
        private System.Windows.Forms.CheckBox ChkDataSaveInfo;

        /// <summary>
        /// The constructor's try block covers only the combo and field setup. Tab building, tab
        /// selection and xml_loading run after it, so an error in the early setup is reported and
        /// the dialog still gets its pages.
        /// </summary>
        public INPUTCONFIG(DBCONN Dbconn, int types, int u_num, MAIN mainform)
        {
            // Every later statement uses the control fields, so this call has to come first.
            InitializeComponent();

            try
            {
                this.types = types;
                this.Main = mainform;
                // Walks the whole control tree from the form down, so nested group boxes and tab
                // pages are restyled too.
                this.style(this);

                this.Dbconn = Dbconn;
                // A fresh table is made for each dialog instance, so no rows carry over between
                // opened dialogs.
                this.dt = new System.Data.DataTable("admin");
              
                // Both setup calls run before the tab pages are chosen, so they act on controls
                // whether or not their page is later shown.
                barcode_set_basic();
                tran_tax_set();

                // Clearing first keeps the five entries from doubling if items were already set at
                // design time.
                this.Combo_tax.Properties.Items.Clear();
                this.Combo_tax.Properties.Items.Add("부가세별도");
                this.Combo_tax.Properties.Items.Add("부가세포함");
                this.Combo_tax.Properties.Items.Add("면세율적용");
                this.Combo_tax.Properties.Items.Add("영세율적용");
                this.Combo_tax.Properties.Items.Add("부가세없음");
                
                // Same clear-then-add pattern as the tax list, giving exactly three entries.
                this.Combo_tform.Properties.Items.Clear();
                this.Combo_tform.Properties.Items.Add("'이지판매재고관리' 양식");
                this.Combo_tform.Properties.Items.Add("'스피드경영' 양식");
                this.Combo_tform.Properties.Items.Add("'얼마에요' 양식");

                office_num = "0";
                office_num1 = "0";
            }
            catch (Exception e)
            {
                // Only the exception text is handed on. Construction continues with the tab setup
                // below.
                exception(e.ToString());
            }

            // All tab pages are removed here so that only the pages for this mode are added back.
            // Example: with types 10, only Page_salary remains. With types 3, six pages are added
            // in the order basic, tran, sms, print, etc, salary.
            Tabcontrol.TabPages.Clear();
            if (types == 1 || types == 2 || types == 10)
            {
                if (types == 10)
                {
                    // The connection is set ahead of init_Salary in both branches that add the
                    // salary page, so the salary setup runs with this dialog's connection already
                    // assigned.
                    sSearchLookUpTxt.dbconn_setting = Dbconn;
                    Tabcontrol.TabPages.Add(Page_salary);
                    init_Salary();
                }
                else
                {
                    Tabcontrol.TabPages.Add(Page_Office);
                }
            }
            else
            {
                // Any mode other than 1, 2 or 10 lands here, including 0 and negative values.
                Tabcontrol.TabPages.Add(Page_basic);
                Tabcontrol.TabPages.Add(Page_tran);
                Tabcontrol.TabPages.Add(Page_sms);
                Tabcontrol.TabPages.Add(Page_print);
                Tabcontrol.TabPages.Add(Page_etc);
                sSearchLookUpTxt.dbconn_setting = Dbconn;
                Tabcontrol.TabPages.Add(Page_salary);
                init_Salary();
            }

            // The chained assignment hides both the checkbox and its group in one statement. Any
            // nonzero u_num, positive or negative, hides them.
            if (u_num != 0)
            {
                Checkbox_secu_on.Visible = groupBox7.Visible = false;
            }


            // Mode 5 falls in the general branch, so Page_sms is present when it is selected. Any
            // other mode opens on index 0, which is the first page added above: Page_Office,
            // Page_salary or Page_basic.
            if (types == 5)
            {
                Tabcontrol.SelectedTabPage = Page_sms;
            }
            else
            {
                Tabcontrol.SelectedTabPageIndex = 0;
            }

            // Both defaults are set before xml_loading, so whatever that call assigns afterwards
            // takes precedence.
            Combo_tform.SelectedIndex = 0;
            Combobox_etc_lang.SelectedIndex = 0;
            xml_loading();

            // This check runs after xml_loading, so it sees whatever text the box holds once that
            // call returns. An empty box skips the remote lookup.
            if (Textbox_office_web_id.Text != "")
            {
                LoadSendNumberList();
            }
        }
        
        /// <summary>
        /// Asks CallApiService for the sender numbers registered to the trimmed web ID and loads
        /// them into tb_sms_sender. The existing items stay in place unless a non-null result comes
        /// back.
        /// </summary>
        private void LoadSendNumberList()
        {

            // Whitespace-only IDs count as empty, so the service is never called with a blank ID.
            if (this.Textbox_office_web_id.Text.Trim() == "") return;
            PhoneList[] pl = CallApiService.LoadSendNumberList(this.Textbox_office_web_id.Text.Trim());
            // A null result leaves the current sender list unchanged.
            if (pl == null) return;
            // Clearing happens only after a usable result arrives. This keeps numbers from an
            // earlier call from mixing with the new ones.
            if (this.tb_sms_sender.Items.Count > 0)
            {
                this.tb_sms_sender.Items.Clear();
            }

            // Entries are added in the order the service returns them. Duplicate call numbers are
            // added as they come.
            foreach (PhoneList p in pl)
            {
                this.tb_sms_sender.Items.Add(p.call_no);
            }
            // An empty array leaves the list cleared with nothing selected. Otherwise the first
            // returned number becomes the selection. Example: three numbers returned gives three
            // items with index 0 selected.
            if (pl.Length > 0) this.tb_sms_sender.SelectedIndex = 0;
        }

        /// <summary>
        /// Releases the container's components when called with disposing true, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form whose container was never created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 스타일
        /// <summary>
        /// Depth-first walk over the child controls of parent. Only WinForms Button and Label
        /// instances, including subclasses, get FlatStyle.System, which lets the operating system
        /// draw them. Other control types are passed through so their children are still visited.
        /// </summary>
        private void style(Control parent)
        {
            try
            {
                foreach (Control child in parent.Controls)
                {
                    // Both casts use as, so a control that is neither type yields two nulls and is
                    // only recursed into.
                    System.Windows.Forms.Button btn = child as Button;
                    System.Windows.Forms.Label lbl = child as Label;
                    if (btn != null)
                    {
                        btn.FlatStyle = FlatStyle.System;
                    }
                    else if (lbl != null)
                    {
                        lbl.FlatStyle = FlatStyle.System;
                    }
                    // Recursion runs for every child, not just the restyled ones, so labels inside
                    // group boxes and tab pages are reached.
                    style(child);
                }
            }
            catch (Exception e) { exception(e.ToString()); }
        }

        #endregion
        #region button_click
        /// <summary>
        /// Imports the Win32 GetDriveType function from kernel32 under the same name. It is public
        /// and static, so other code can call it without an instance of this form.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
        public static extern long GetDriveType(string driveLetter);
        private string m_CdromChildPath;
        #endregion
        #region 검색 키워드
        /// <summary>
        /// Starts true for each new dialog instance.
        /// </summary>
        bool first = true;
        /// <summary>
        /// These search flags hold the text "True" rather than bool values, so any code that reads
        /// them has to compare or parse strings. The inline comments note which search field each
        /// flag covers.
        /// </summary>
        string search_pcode = "True"; //품목코드
        string search_pname = "True"; //품목명
        string search_pbacode = "True";
        string search_standard = "True"; //규격1
        string search_dstandard = "True"; //규격2

        /// <summary>
        /// Starts true for each new dialog instance and is not changed by the code shown here.
        /// </summary>
        bool chkMessage = true;
        #endregion


    }
}
