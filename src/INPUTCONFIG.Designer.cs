using System;
using System.Windows.Forms;

namespace selvalin
{
    // TODO-GAP interim: the helper for the settings dialog replaces this file.
    public partial class INPUTCONFIG : DevExpress.XtraEditors.XtraForm
    {
        private void exception(string ee) { SelvaLin_Common.exception(ee); }
        private void barcode_set_basic() { }
        private void tran_tax_set() { }
        private void init_Salary() { }
        private void xml_loading() { }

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
            this.Combo_tax = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Combo_tform = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Combobox_etc_lang = new DevExpress.XtraEditors.ComboBoxEdit();
            this.Checkbox_secu_on = new CheckBox();
            this.groupBox7 = new DevExpress.XtraEditors.GroupControl();
            this.Textbox_office_web_id = new DevExpress.XtraEditors.TextEdit();
            this.Textbox_office_names = new DevExpress.XtraEditors.TextEdit();
            this.tb_sms_sender = new ComboBox();
            this.Controls.Add(this.Tabcontrol);
            this.Tabcontrol.Dock = DockStyle.Fill;
        }
    }
}
