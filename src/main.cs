/*
 * Builds the main ribbon window and runs the whole startup sequence in its constructor. The
 * constructor sets painting styles, the firewall entry and the skin. It may then hand control to
 * update.exe and exit, or swap in a newer update.exe. After that it checks the version and serial
 * through SYSCHECK and opens the database through DBCONN. It runs any setup and login dialogs and
 * fills the status bar and title. set_vs must run after Dbconn exists, because its branches call
 * into it, and it fills stitle and after_setup, which the constructor and set_title read next.
 * collect_key runs last, in its own try block, to check the serial key record against the admin
 * table.
 */
using selvalin.CLASS;
using selvalin.CLASS.DB_CLASS;
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace selvalin
{
    public partial class MAIN : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Private Fields

        /// <summary>
        /// Created once in the constructor and also stored in DBCONN_Helper.mdbconn, so other code
        /// shares this same connection object. It stays null if its constructor throws, which the
        /// later null checks and the separate collect_key try block allow for.
        /// </summary>
        private DBCONN Dbconn;
        private DBCONN_SCHEDULER Dbconn_scheduler;
        /// <summary>
        /// Holds the version and serial state in sys.ins. In set_vs, 0 leads to the serial-entry
        /// dialog, -3 ends the process, -1 is turned into -2, and -2 selects the trial title s2.
        /// Any value still negative after those steps shows the step panels.
        /// </summary>
        private SYSCHECK sys;
        private DataSet ds;
        private DataSet ds_scheduler;
        private DataTable dt;
        private DevExpress.XtraEditors.LabelControl Label_count;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.LabelControl Label_help;
        #endregion

        string serial;

        /// <summary>
        /// User name shown in the status bar. It is taken from the constructor argument, or set to
        /// "관리자" when Dbconn.login is false.
        /// </summary>
        public string id;
        /// <summary>
        /// user_num starts at -1 before login. A value of 0 after the login dialog switches
        /// Dbconn.login off. The final value is copied into Dbconn.user_num.
        /// </summary>
        public int imageindex, user_num;
        /// <summary>
        /// Both are reset to false at the start of the constructor's main try block.
        /// </summary>
        public bool close, running;
        /// <summary>
        /// Starts false and is only set true by set_vs, on the -1 path or after a serial is
        /// accepted. Dbconn is built before set_vs runs, so the DBCONN constructor receives false.
        /// The later check that opens the admin configuration dialog sees the updated value.
        /// </summary>
        private bool after_setup = false;

        public bool exit_now;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel status;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.TextEdit Textbox_quick;
        private DevExpress.XtraEditors.LabelControl label3;
        private ImageList i2;
        private System.Windows.Forms.ImageList imageList2;
        private DevExpress.XtraEditors.SimpleButton Button_reflash;
        private StatusBarPanel Bar_office;
        private StatusBarPanel Bar_user;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonMain;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem12;
        private DevExpress.XtraBars.BarButtonItem MenuItemBank;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private DevExpress.XtraTab.XtraTabControl tabMain;
        private DevExpress.XtraTab.XtraTabPage pageDaily;
        private DevExpress.XtraTab.XtraTabPage pageSearch;
        private DevExpress.XtraTab.XtraTabPage pageInternet;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private WebBrowser Browser;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.TextEdit Textbox_web;
        private DevExpress.XtraEditors.SimpleButton Button_web_home;
        private DevExpress.XtraEditors.SimpleButton Button_web_search;
        private DevExpress.XtraEditors.SimpleButton Button_web_reflash;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.SimpleButton Button_web_foward;
        private DevExpress.XtraEditors.SimpleButton Button_web_stop;
        private DevExpress.XtraEditors.SimpleButton Button_web_back;
        private DevExpress.XtraEditors.PanelControl panel2;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraGrid.GridControl gridMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gviewMain;
        private DevExpress.XtraGrid.Columns.GridColumn columnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn columnVender;
        private DevExpress.XtraGrid.Columns.GridColumn columnUser;
        private DevExpress.XtraGrid.Columns.GridColumn columnTrade;
        private DevExpress.XtraGrid.Columns.GridColumn columnPrice;
        private DevExpress.XtraGrid.Columns.GridColumn columnMemo;
        private DevExpress.XtraBars.BarButtonItem barButtonItem33;
        private DevExpress.XtraBars.BarButtonItem barButtonItem34;
        private DevExpress.XtraBars.BarButtonItem barButtonItem35;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem36;
        private DevExpress.XtraBars.BarButtonItem barButtonItem37;
        private DevExpress.XtraBars.BarButtonItem barButtonItem38;
        private DevExpress.XtraBars.BarButtonItem barButtonItem39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem40;
        private DevExpress.XtraBars.BarButtonItem barButtonItem41;
        private DevExpress.XtraBars.PopupMenu menuGrid;
        private DevExpress.XtraBars.BarButtonItem barButtonItem42;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.PanelControl panelMain;
        public DevExpress.XtraEditors.DateEdit Datetimepicker;
        private DevExpress.XtraEditors.SimpleButton Button_quick;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;
        private DevExpress.XtraEditors.ComboBoxEdit Combobox_type;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem2;
        private System.Windows.Forms.ContextMenuStrip conMenuGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 상품판매매출ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 상품구매매입ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 외상대수금ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 외상대지급ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 기타입출금ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 상품조립생산ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private DevExpress.XtraBars.BarButtonItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem barSubItem5;
        private DevExpress.XtraBars.BarButtonItem barSubItem6;
        private DevExpress.XtraBars.BarButtonItem barSubItem7;
        private DevExpress.XtraBars.BarButtonItem barSubItem8;
        private DevExpress.XtraBars.BarButtonItem barSubItem9;
        private DevExpress.XtraBars.BarButtonItem barSubItem10;
        private DevExpress.XtraBars.BarButtonItem barSubItem11;
        private DevExpress.XtraBars.BarButtonItem barSubItem12;
        private DevExpress.XtraBars.BarButtonItem barSubItem13;
        private DevExpress.XtraBars.BarButtonItem barSubItem14;
        private DevExpress.XtraBars.BarButtonItem barSubItem15;
        private DevExpress.XtraBars.BarButtonItem barSubItem16;
        private DevExpress.XtraBars.BarButtonItem barSubItem17;
        private DevExpress.XtraBars.BarButtonItem barSubItem18;
        private DevExpress.XtraBars.BarButtonItem barSubItem19;
        private DevExpress.XtraBars.BarButtonItem barSubItem20;
        private DevExpress.XtraBars.PopupMenu menuBank;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu appMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem barButtonItem15;
        private DevExpress.XtraBars.BarSubItem barItemShop;
        private DevExpress.XtraPrinting.PrintingSystem printProduct;
        private DevExpress.XtraPrinting.PrintableComponentLink printLinkProduct;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem16;
        private DevExpress.XtraTab.XtraTabPage pageDiary;
        private bool dataSave;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Show;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Delete;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Modify;
        private DevExpress.XtraEditors.SimpleButton button_Diary_Add;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraScheduler.SchedulerControl scheduler;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage1;
        private DevExpress.XtraScheduler.DateNavigator dateNavigator1;
        private ContextMenuStrip conMenuDiaryShow;
        private ToolStripMenuItem MenuItemDiaryShowMonth;
        private ToolStripMenuItem MenuItemDiaryShowWeek;
        private ToolStripMenuItem MenuItemDiaryShowDay;
        private ToolStripMenuItem MenuItemDiaryShowTime;
        private ContextMenuStrip conMenuDiary;
        private ToolStripMenuItem MenuItemDiaryAdd;
        private ToolStripMenuItem MenuItemDiaryModify;
        private ToolStripMenuItem MenuItemDiaryDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuItemDiaryGoToday;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuItemDiaryView;
        private ToolStripMenuItem MenuItemDiaryViewMonth;
        private ToolStripMenuItem MenuItemDiaryViewWeek;
        private ToolStripMenuItem MenuItemDiaryViewDay;
        private ToolStripMenuItem MenuItemDiaryViewTime;
        private System.Windows.Forms.Timer timerAlert;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup groupTotal;
        private DevExpress.XtraNavBar.NavBarItem navBarItem1;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private DevExpress.XtraNavBar.NavBarItem navBarItem3;
        private DevExpress.XtraNavBar.NavBarItem navBarItem4;
        private DevExpress.XtraNavBar.NavBarItem navBarItem5;
        private DevExpress.XtraNavBar.NavBarItem navBarItem93;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem navBarItem6;
        private DevExpress.XtraNavBar.NavBarItem navBarItem7;
        private DevExpress.XtraNavBar.NavBarItem navBarItem8;
        private DevExpress.XtraNavBar.NavBarItem navBarItem9;
        private DevExpress.XtraNavBar.NavBarItem navBarItem10;
        private DevExpress.XtraNavBar.NavBarItem navBarItem11;
        private DevExpress.XtraNavBar.NavBarItem navBarItem12;
        private DevExpress.XtraNavBar.NavBarItem navBarItem13;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private DevExpress.XtraNavBar.NavBarItem navBarItem14;
        private DevExpress.XtraNavBar.NavBarItem navBarItem15;
        private DevExpress.XtraNavBar.NavBarItem navBarItem16;
        private DevExpress.XtraNavBar.NavBarItem navBarItem17;
        private DevExpress.XtraNavBar.NavBarItem navBarItem18;
        private DevExpress.XtraNavBar.NavBarItem navBarItem19;
        private DevExpress.XtraNavBar.NavBarItem navBarItem20;
        private DevExpress.XtraNavBar.NavBarItem navBarItem21;
        private DevExpress.XtraNavBar.NavBarItem navBarItem22;
        private DevExpress.XtraNavBar.NavBarItem navBarItem23;
        private DevExpress.XtraNavBar.NavBarItem navBarItem24;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup4;
        private DevExpress.XtraNavBar.NavBarItem navBarItem25;
        private DevExpress.XtraNavBar.NavBarItem navBarItem26;
        private DevExpress.XtraNavBar.NavBarItem navBarItem27;
        private DevExpress.XtraNavBar.NavBarItem navBarItem28;
        private DevExpress.XtraNavBar.NavBarItem navBarItem29;
        private DevExpress.XtraNavBar.NavBarItem navBarItem30;
        private DevExpress.XtraNavBar.NavBarItem navBarItem31;
        private DevExpress.XtraNavBar.NavBarItem navBarItem32;
        private DevExpress.XtraNavBar.NavBarItem navBarItem33;
        private DevExpress.XtraNavBar.NavBarItem navBarItem34;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup5;
        private DevExpress.XtraNavBar.NavBarItem navBarItem35;
        private DevExpress.XtraNavBar.NavBarItem navBarItem36;
        private DevExpress.XtraNavBar.NavBarItem navBarItem37;
        private DevExpress.XtraNavBar.NavBarItem navBarItem38;
        private DevExpress.XtraNavBar.NavBarItem navBarItem39;
        private DevExpress.XtraNavBar.NavBarItem navBarItem40;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup7;
        private DevExpress.XtraNavBar.NavBarItem navBarItem41;
        private DevExpress.XtraNavBar.NavBarItem navBarItem42;
        private DevExpress.XtraNavBar.NavBarItem navBarItem43;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup8;
        private DevExpress.XtraNavBar.NavBarItem navBarItem44;
        private DevExpress.XtraNavBar.NavBarItem navBarItem45;
        private DevExpress.XtraNavBar.NavBarItem navBarItem46;
        private DevExpress.XtraNavBar.NavBarItem navBarItem47;
        private DevExpress.XtraNavBar.NavBarItem navBarItem48;
        private DevExpress.XtraNavBar.NavBarItem navBarItem49;
        private DevExpress.XtraNavBar.NavBarItem navBarItem50;
        private DevExpress.XtraNavBar.NavBarItem navBarItem51;
        private DevExpress.XtraNavBar.NavBarItem navBarItem52;
        private DevExpress.XtraNavBar.NavBarItem navBarItem53;
        private DevExpress.XtraNavBar.NavBarItem navBarItem54;
        private DevExpress.XtraNavBar.NavBarItem navBarItem55;
        private DevExpress.XtraNavBar.NavBarItem navBarItem56;
        private DevExpress.XtraNavBar.NavBarItem navBarItem57;
        private DevExpress.XtraNavBar.NavBarItem navBarItem58;
        private DevExpress.XtraNavBar.NavBarItem navBarItem59;
        private DevExpress.XtraNavBar.NavBarItem navBarItem60;
        private DevExpress.XtraNavBar.NavBarItem navBarItem61;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup15;
        private DevExpress.XtraNavBar.NavBarItem navBarItem62;
        private DevExpress.XtraNavBar.NavBarItem navBarItem63;
        private DevExpress.XtraNavBar.NavBarItem navBarItem64;
        private DevExpress.XtraNavBar.NavBarItem navBarItem65;
        private DevExpress.XtraNavBar.NavBarItem navBarItem66;
        private DevExpress.XtraNavBar.NavBarItem navBarItem67;
        private DevExpress.XtraNavBar.NavBarItem navBarItem68;
        private DevExpress.XtraNavBar.NavBarItem navBarItem90;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup16;
        private DevExpress.XtraNavBar.NavBarItem navBarItem81;
        private DevExpress.XtraNavBar.NavBarItem navBarItem70;
        private DevExpress.XtraNavBar.NavBarItem navBarItem69;
        private DevExpress.XtraNavBar.NavBarItem navBarItem74;
        private DevExpress.XtraNavBar.NavBarItem navBarItem73;
        private DevExpress.XtraNavBar.NavBarItem navBarItem72;
        private DevExpress.XtraNavBar.NavBarItem navBarItem71;
        private DevExpress.XtraNavBar.NavBarItem navBarItem75;
        private DevExpress.XtraNavBar.NavBarItem navBarItem76;
        private DevExpress.XtraNavBar.NavBarItem navBarItem77;
        private DevExpress.XtraNavBar.NavBarItem navBarItem78;
        private DevExpress.XtraNavBar.NavBarItem navBarItem79;
        private DevExpress.XtraNavBar.NavBarItem navBarItem80;
        private DevExpress.XtraNavBar.NavBarItem navBarItem83;
        private DevExpress.XtraNavBar.NavBarItem navBarItem82;
        private DevExpress.XtraNavBar.NavBarItem navBarItem84;
        private DevExpress.XtraNavBar.NavBarItem navBarItem85;
        private DevExpress.XtraNavBar.NavBarItem navBarItem86;
        private DevExpress.XtraNavBar.NavBarItem navBarItem87;
        private DevExpress.XtraNavBar.NavBarItem navBarItem88;
        private DevExpress.XtraNavBar.NavBarItem navBarItem89;
        private DevExpress.XtraNavBar.NavBarItem navBarItem91;
        private DevExpress.XtraNavBar.NavBarItem navBarItem92;
        private DevExpress.XtraBars.BarButtonItem barButtonItem17;
        private DevExpress.XtraBars.BarButtonItem barButtonItem18;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraNavBar.NavBarItem navBarItem94;
        private DevExpress.XtraBars.BarButtonItem barButtonItem19;
        private DevExpress.XtraNavBar.NavBarItem navBarItem95;
        private DevExpress.XtraNavBar.NavBarItem navBarItem96;
        private DevExpress.XtraNavBar.NavBarItem navBarItem97;
        private DevExpress.XtraNavBar.NavBarItem navBarItem98;
        private DevExpress.XtraBars.BarButtonItem barButtonItem20;
        private DevExpress.XtraNavBar.NavBarItem navBarItem99;
        private DevExpress.XtraBars.BarButtonItem barButtonItem21;
        private DevExpress.XtraEditors.CheckEdit checkNewPage;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit Textbox_help;
        private DevExpress.XtraEditors.SimpleButton Button_help_search;
        private DevExpress.XtraBars.PopupMenu menuOffice;
        private DevExpress.XtraBars.BarButtonItem barButtonItem22;
        private StatusBarPanel status_database;
        private DevExpress.XtraBars.BarButtonItem barButtonItem23;
        private DevExpress.XtraBars.BarButtonItem barButtonRegestry;
        private DevExpress.XtraBars.Ribbon.RibbonMiniToolbar ribbonMiniToolbar1;
        private DevExpress.XtraEditors.SimpleButton btnBestFit;
        private DevExpress.XtraBars.BarButtonItem barButtonItem24;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.ButtonEdit searchControl1;
        private PictureBox pop_link;
        private DevExpress.XtraNavBar.NavBarGroup navbSearch;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem25;
        private DevExpress.XtraBars.BarButtonItem barButtonItem26;
        private DevExpress.XtraBars.BarButtonItem barButtonItem27;
        private System.Windows.Forms.Button button2;
        private DevExpress.Utils.ImageCollection imgTop32;
        private DevExpress.Utils.ImageCollection imageLeft16;
        private DevExpress.XtraNavBar.NavBarItem navBarItem100;
        private DevExpress.XtraBars.BarButtonItem barButtonItem28;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private DevExpress.XtraEditors.SimpleButton btnSlipCopy;
        private bool bill = true;        DevExpress.XtraGrid.Columns.GridColumn columnTaxCreate;
        private DevExpress.XtraGrid.Columns.GridColumn columnTaxSend;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositItemChkTaxCreate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositItemChkTaxSend;
        private DevExpress.XtraGrid.Columns.GridColumn columnTranCreate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositItemChkTranCreate;
        private DevExpress.XtraGrid.Columns.GridColumn columnTranSend;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositItemChkTranSend;
        private DevExpress.XtraBars.BarSubItem barSubItem21;
        private DevExpress.XtraBars.BarButtonItem barButtonProgramFolder;
        private DevExpress.XtraBars.BarButtonItem barButtonDataFolder;
        private DevExpress.XtraBars.BarButtonItem barButtonRestore;
        private Panel lblStep4;
        private Panel lblStep5;
        private Panel lblStepExit;
        private Panel lblStep3;
        private Panel lblStep2;
        private Panel lblStep1;
        private StatusBarPanel Bar_mobile;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// P/Invoke binding to the Win32 SendMessage function in user32.dll. It sends a message to
        /// a window handle and returns the int result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr handle, uint message, int wParam, int lParam);

        /// <summary>
        /// Public list that code outside this class can read and change through the form instance.
        /// </summary>
        public ArrayList handl = new ArrayList();
        private static string homlink_chk_value;

        /// <summary>
        /// Filled by set_vs with either s1 or s2. set_title then joins it to the office title with
        /// a hyphen.
        /// </summary>
        private string stitle = "";
        /// <summary>
        /// Window title used when sys.ins is anything other than -2 at the end of set_vs.
        /// </summary>
        private string s1 = "이지판매재고관리 10 스탠다드";
        /// <summary>
        /// Window title used when sys.ins is -2, the trial case, at the end of set_vs.
        /// </summary>
        private string s2 = "이지판매재고관리 10 스탠다드 체험판";

        private string cert_version = "10.0.0.0";

        /// <summary>
        /// run asks the constructor to defer to update.exe. isOldUpdate selects the interactive
        /// LOGIN dialog instead of the passed user. strUserNum and strUserName supply the user when
        /// that dialog is skipped. strUserNum must parse as an int, or the rest of the main try
        /// block is skipped.
        /// </summary>
        public MAIN(bool run, bool isOldUpdate, string strUserNum, string strUserName)
        {
            // Double buffering with all painting in WM_PAINT and user painting reduces flicker
            // when the large ribbon form redraws.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // The firewall helper is only constructed with the startup folder. Any exception it
            // throws is swallowed so that startup goes on without it.
            try
            {
                new FireWall(Application.StartupPath);
            }
            catch { }
            // The skin is set and form skinning enabled before InitializeComponent, so the
            // controls are created with the "vs2010" look.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "vs2010";
            DevExpress.Skins.SkinManager.EnableFormSkins();
            // With run set, a missing update.exe forces the LOGIN dialog path. If update.exe is
            // present, it is launched with "ApplicationRun" and Environment.Exit ends this process
            // at once, so nothing below runs here.
            if (run)
            {
                if (!(new FileInfo(Application.StartupPath + "\\update.exe")).Exists)
                {
                    isOldUpdate = true;
                }
                else
                {
                    Process.Start(Application.StartupPath + "\\update.exe", "ApplicationRun");
                    Environment.Exit(0);
                }
            }

            // Creates all designer controls. Every later line that touches Datetimepicker,
            // Combobox_type, the status panels or barButtonRegestry depends on this call having
            // run first.
            InitializeComponent();
            #region update.exe 자가갱신 시도
            // If update1.exe exists in the startup folder, it overwrites update.exe and is then
            // deleted. The one-second pauses around the copy give time before the file operations.
            // A failed copy or delete leaves update1.exe in place, so the swap is tried again on
            // the next start.
            if (new FileInfo(Application.StartupPath + "\\update1.exe").Exists){
                try{
                    Thread.Sleep(1000);
                    File.Copy(Application.StartupPath + "\\update1.exe", Application.StartupPath + "\\update.exe", true);
                    Thread.Sleep(1000);
                    File.Delete(Application.StartupPath + "\\update1.exe");
                }
                catch (Exception ex){
                    // Dbconn is only assigned later in the constructor, so an error here is logged
                    // only when the connection object already exists.
                    if (Dbconn != null)
                    {
                        Dbconn.exception(ex.ToString());
                    }
                    }
                }
            #endregion
            // check_version fills sys.ins, which set_vs reads to decide between exiting, showing
            // the serial dialog or continuing as a trial. SetBrowserEmulationVersion is called
            // before any database work.
            sys = new SYSCHECK();
            sys.ins = sys.check_version();
            sys.SetBrowserEmulationVersion();

            try
            {
                close = false;
                running = false;
                style(this);
                imageindex = 0;
                // Opens the database with the current after_setup value, which is still false
                // here. The same instance is published to DBCONN_Helper for shared use.
                Dbconn = new DBCONN(after_setup);
                DBCONN_Helper.mdbconn = Dbconn;
                // -1 marks "no user yet". The LOGIN dialog receives this form, and the check after
                // it reads user_num again.
                user_num = -1;
                // A failed database version check only shows the version number in a message box.
                // Startup carries on afterwards.
                if (Dbconn.ChecK_db_version() == false)
                {
                    MessageBox.Show(Dbconn.version.ToString());
                }
                Dbconn.Check_config_version();

                // May end the process, show the serial dialog, or initialise or clear sample data
                // through Dbconn. It also decides stitle and can set after_setup, which the next
                // block reads.
                set_vs();

                // After a fresh setup, the admin configuration dialog opens in mode 2, 0. The
                // office title is read from its text box after it closes and before Dispose
                // releases it.
                if (after_setup)
                {
                    INPUTCONFIG config = new INPUTCONFIG(Dbconn, 2, 0, this);//관리자 설정
                    config.ShowDialog(this);
                    Dbconn.office_title = config.Textbox_office_names.Text;
                    config.Dispose();
                }
                // When Dbconn.login is on, the user comes either from the interactive LOGIN dialog
                // (isOldUpdate) or from the constructor arguments. When it is off, a fixed admin
                // user 0 is used.
                if (Dbconn.login)
                {
                    if (isOldUpdate)
                    {
                        LOGIN l = new LOGIN(this, Dbconn);
                        l.ShowDialog(this);
                        // Any result other than OK, including closing the dialog, ends the whole
                        // process.
                        if (l.DialogResult != DialogResult.OK)
                        {
                            Environment.Exit(0);
                        }

                        // A user number of 0 after login turns Dbconn.login off. CheckSHowDaily
                        // then lists all six categories next to the user name.
                        if (user_num == 0)
                        {
                            Dbconn.login = false;
                        }
                    }
                    else
                    {
                        id = strUserName;
                        // A non-numeric strUserNum throws FormatException here. The outer catch
                        // then reports it, and everything from this point to the end of the try
                        // block is skipped.
                        user_num = Convert.ToInt32(strUserNum);
                    }
                }
                else
                {
                    user_num = 0;
                    id = "관리자";
                }
                // DBCONN keeps its own copy of the user number, so it must be set after every
                // branch above has settled user_num.
                Dbconn.user_num = user_num;

                Datetimepicker.DateTime = DateTime.Now;

                // The order of these six entries fixes their indexes. Index 0, "모든 거래", is
                // selected by default.
                Combobox_type.Properties.Items.Add("모든 거래");
                Combobox_type.Properties.Items.Add("매입");
                Combobox_type.Properties.Items.Add("매출");
                Combobox_type.Properties.Items.Add("수금");
                Combobox_type.Properties.Items.Add("지급");
                Combobox_type.Properties.Items.Add("입출금 경비");
                Combobox_type.SelectedIndex = 0;
                // Runs after stitle, id and the office title are set, because it builds the window
                // title and status panels from them.
                set_title();
                // Takes element 1 of the array returned by Db_load_admin_serial as the fax
                // component's web ID. An array with fewer than two entries throws here and is
                // caught below.
                clsEasyFax.WebID = Dbconn.Db_load_admin_serial()[1];
                // Publishes this form through a shared static, so other classes can reach the main
                // window.
                SelvaLin_Common.main = this;
            }
            catch (Exception ex)
            {
                // Errors are passed to exception and the constructor returns normally. The form
                // can then open with only part of the setup done.
                exception(ex.ToString());
            }

            // Kept in a separate try block so a key-check failure never stops the form from
            // opening. If Dbconn is null, the NullReferenceException is swallowed here.
            try
            {
                collect_key(Dbconn.GetAdminData());
            }
            catch { }
        }

        /// <summary>
        /// Builds a Serial_Key_Collect over the admin table. When checkCdKeyUserDB reports false,
        /// it shows frmCertAlart. A DialogResult of Abort is the case that carries an entered web
        /// ID: the ID is saved to the database, passed to collect_webid_update and confirmed with a
        /// message. Any other dialog result changes nothing. Errors are logged through
        /// Dbconn.exception.
        /// </summary>
        private void collect_key(DataTable dtAdmin)
        {
            try
            {
                Serial_Key_Collect clsColl = new Serial_Key_Collect(dtAdmin);
                if (!clsColl.checkCdKeyUserDB())
                {
                    frmCertAlart certAlart = new frmCertAlart(clsColl.isShowWebId);
                    if (certAlart.ShowDialog() == DialogResult.Abort)
                    {
                        Dbconn.Db_admin_input_web_id(certAlart.strWebId);
                        clsColl.collect_webid_update(certAlart.strWebId);
                        MessageBox.Show("웹아이디가 등록되었습니다.");
                    }
                }
            }
            catch (Exception ex)
            {
                Dbconn.exception(ex.ToString());
            }
        }

        // 타이틀을 세팅한다.
        private void set_title()
        {
            // xml_setting is called only when a connection object exists, before the menus are set
            // up.
            if (Dbconn != null)
            {
                Dbconn.xml_setting();
            }
            menu_setting();
            // The title is stitle plus a hyphen plus the office name, for example s1 + "-" + the
            // office title. The status panel copies the same text.
            Text = stitle + "-" + Dbconn.office_title;
            status.Text = Text;
            // Shows the database location with its version in parentheses.
            status_database.Text = Dbconn.mdbpoint + "(" + Dbconn.version + ")";
            Bar_office.Text = "사업장명 : " + Dbconn.office_title;
            // Refreshes the user panel so it reflects the current login state and permissions
            // before the status bar repaints.
            CheckSHowDaily();
            statusBar1.Refresh();
        }

        /// <summary>
        /// Builds a suffix that names the transaction categories the current user cannot open and
        /// appends it to the user name in the status bar. It calls can_open once per category with
        /// empty first and second arguments. It is public so it can be called again when the user
        /// or permissions change.
        /// </summary>
        public void CheckSHowDaily()
        {
            string error_names = "";
            // Each denied category adds its name plus a trailing comma. Allowed categories add
            // nothing.
            error_names += !Dbconn.can_open("", "", "매입") ? "매입," : "";
            error_names += !Dbconn.can_open("", "", "매출") ? "매출," : "";
            error_names += !Dbconn.can_open("", "", "수금") ? "수금," : "";
            error_names += !Dbconn.can_open("", "", "지급") ? "지급," : "";
            error_names += !Dbconn.can_open("", "", "입출금") ? "입출금," : "";
            error_names += !Dbconn.can_open("", "", "조립") ? "조립," : "";
            // With login off, the checks above are replaced by the full list of all six
            // categories.
            if (Dbconn.login == false) { error_names = "매입,매출,수금,지급,입출금,조립,"; }
            // Removes the last comma and wraps the list in parentheses. For example, denied 매입 and
            // 지급 give "매입,지급," and then "(매입,지급)". An empty list leaves no suffix.
            if (error_names != "") { error_names = "(" + error_names.Substring(0, error_names.Length - 1) + ")"; }
            Bar_user.Text = "사용자 : " + id + error_names;
        }

        //버전을 체크해서 업무폼에서 시리얼키를 인식못하게 한다.
        private void set_vs()
        {
            // Any exception in the whole check shows its full text and ends the process. Startup
            // never continues with an unknown license state.
            try
            {
                if (sys.ins != 0)
                {
                    // -3 ends the process at once.
                    if (sys.ins == -3)
                    {
                        Environment.Exit(0);
                    }
                    else if (sys.ins == -1)
                    {
                        after_setup = true;
                        try
                        {
                            if (sys.isNaver)
                            {
                                Dbconn.Update_init_data();
                            }
                        }
                        catch (Exception ex)
                        {
                            exception(ex.ToString());
                        }
                        // This assignment runs even when the data update above failed, because
                        // that failure is caught and only reported.
                        sys.ins = -2;
                    }
                }
                else
                {
                    // sys.ins of 0 means no serial is stored. The serial dialog must return OK, or
                    // the process exits.
                    INPUTSERIAL sinput = new INPUTSERIAL();

                    if (sinput.ShowDialog(this) == DialogResult.OK)
                    {
                        // The value from the dialog is overwritten straight away by a fresh
                        // check_version. The result that counts is the one read back after the
                        // serial was entered.
                        sys.ins = sinput.ins;
                        after_setup = true;
                        sys.ins = sys.check_version();
                    }
                    else
                    {
                        Environment.Exit(0);
                    }
                    // After a serial is entered, a trial result of -2 loads the initial data. Any
                    // other result removes it.
                    if (sys.ins == -2)
                    {
                        Dbconn.Update_init_data();
                    }
                    else
                    {
                        Dbconn.Delete_init_data();
                    }
                }
                // -2 selects the trial title s2 and any other value selects s1. The registration
                // button is shown in both cases.
                if (sys.ins == -2)
                {
                    stitle = s2;
                    barButtonRegestry.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    stitle = s1;
                    barButtonRegestry.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                // Shows the step panels for -2 and for any other negative value still left. -3
                // never reaches this point because it has already exited.
                if ((int)sys.ins < 0)
                {
                    panelStepShow(true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Environment.Exit(0);
            }
        }
    }
}
