/*
 * These tests open a fresh shop and build the INPUTCONFIG settings dialog on it, then check what
 * the dialog shows and does. A test first edits the shop's probe.xml with Probe, then constructs
 * the dialog with a type number that decides which tab pages it keeps. It then reads the dialog's
 * private controls through reflection with F and asserts on them. Shown shows the dialog and pumps
 * messages before a test checks focus, and Dialogs.Answer catches the message boxes the dialog
 * raises. The sender-number test serves a local HttpListener and runs the dialog through
 * Shop.WithApiAt, which takes the listener's address.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using selvalin;
using Xunit;

/// <summary>
/// The settings dialog (INPUTCONFIG), constructed behind the licence check on a fresh shop.
/// </summary>
public class SettingsDialogTests
{
    /// <summary>
    /// The six page names in order, expected whenever the type number is not 1, 2 or 10.
    /// </summary>
    static readonly string[] All = { "Page_basic", "Page_tran", "Page_sms", "Page_print", "Page_etc", "Page_salary" };

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt field fails here with a
    /// NullReferenceException; a wrong T fails with an InvalidCastException.
    /// </summary>
    static T F<T>(INPUTCONFIG d, string name)
    {
        return (T)typeof(INPUTCONFIG).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(d);
    }

    static void Probe(string from, string to)
    {
        string path = Shop.PathOf("probe.xml");
        string xml = File.ReadAllText(path);
        // Asserting first makes a missing fragment fail the test instead of leaving the file
        // silently unchanged; Replace then rewrites every occurrence, not only the first.
        Assert.Contains(from, xml);
        File.WriteAllText(path, xml.Replace(from, to));
    }

    static string[] Items(ComboBox c) { return c.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

    static INPUTCONFIG Shown(DBCONN db, int types)
    {
        // The last two constructor arguments are always 0 and null here.
        INPUTCONFIG d = new INPUTCONFIG(db, types, 0, null);
        d.Show();
        // DoEvents lets the Load and focus handling run before the caller reads ActiveControl.
        Application.DoEvents();
        return d;
    }

    [Theory]
    [InlineData(1, 0, "Page_Office")]
    [InlineData(2, 0, "Page_Office")]
    [InlineData(10, 0, "Page_salary")]
    [InlineData(0, 0, "Page_basic")]
    [InlineData(5, 0, "Page_sms")]
    [InlineData(7, 3, "Page_basic")]
    public void PagesFollowTheType(int types, int u_num, string selected)
    {
        // For example, types 5 keeps all six pages with Page_sms selected, while types 10 leaves
        // only Page_salary.
        using (INPUTCONFIG d = new INPUTCONFIG(Shop.Open(), types, u_num, null))
        {
            d.Show();
            var tabs = F<DevExpress.XtraTab.XtraTabControl>(d, "Tabcontrol");
            string[] pages = tabs.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
            Assert.Equal(types == 1 || types == 2 || types == 10 ? new[] { selected } : All, pages);
            Assert.Equal(selected, tabs.SelectedTabPage.Name);
            // A one-page dialog has no Page_basic to switch to, so the visibility checks apply
            // only to six-page dialogs.
            if (pages.Length == 1) return;
            // Control.Visible is false while a parent is hidden, so the basic page is selected
            // first to make the next checks reflect each control's own flag.
            tabs.SelectedTabPage = F<DevExpress.XtraTab.XtraTabPage>(d, "Page_basic");
            // The security checkbox and groupBox7 show only when u_num is 0, so the (7, 3) case
            // expects both hidden.
            Assert.Equal(u_num == 0, F<CheckBox>(d, "Checkbox_secu_on").Visible);
            Assert.Equal(u_num == 0, F<Control>(d, "groupBox7").Visible);
        }
    }

    [Fact]
    public void SettingsAreLoadedFromProbeAndAdmin()
    {
        DBCONN db = Shop.Open();
        Probe("<taxdefault>0</taxdefault>", "<taxdefault>2</taxdefault>");
        Probe("<search_lang>0</search_lang>", "<search_lang>1</search_lang>");
        // Adds a tranform element of 2 just ahead of taxitem.
        Probe("<taxitem>", "<tranform>2</tranform><taxitem>");
        using (INPUTCONFIG d = new INPUTCONFIG(db, 2, 0, null))
        {
            Assert.Equal("이지판매상회", d.Textbox_office_names.Text);
            string[] boxes = { "name", "part", "item", "tel", "fax", "mail", "address1", "web_id" };
            Assert.Equal(new[] { "홍길동", "도소매", "잡화", "02-123-4567", "02-123-4568", "sample@example.com", "서울시 중구", "easypanme" },
                boxes.Select(b => F<TextBox>(d, "Textbox_office_" + b).Text));
            // Each stored number becomes the combo's SelectedIndex directly: taxdefault 2 gives
            // index 2, tranform 2 gives 2, and search_lang 1 gives 1.
            Assert.Equal(2, F<ComboBox>(d, "Combo_tax").SelectedIndex);
            Assert.Equal(2, F<ComboBox>(d, "Combo_tform").SelectedIndex);
            Assert.Equal(1, F<ComboBox>(d, "Combobox_etc_lang").SelectedIndex);
        }
    }

    [Theory]
    [InlineData("<taxdefault>0</taxdefault>", "<taxdefault>9</taxdefault>", "Combo_tax", -1)]
    [InlineData("<search_lang>0</search_lang>", "<search_lang>x</search_lang>", "Combobox_etc_lang", 0)]
    public void UnusableSettingsKeepTheChoice(string from, string to, string combo, int index)
    {
        DBCONN db = Shop.Open();
        Probe(from, to);
        using (INPUTCONFIG d = new INPUTCONFIG(db, 0, 0, null))
            Assert.Equal(index, F<ComboBox>(d, combo).SelectedIndex);
    }

    [Fact]
    public void BasicListsFollowTheSettings()
    {
        DBCONN db = Shop.Open();
        Probe("<search_standard>True", "<search_standard>False");
        Probe("<trantax>True", "<trantax>False");
        Probe("<taxtool>True", "<taxtool>False");
        using (INPUTCONFIG d = new INPUTCONFIG(db, 0, 0, null))
        {
            foreach (string name in new[] { "Combo_sselect", "Combo_bselect" })
            {
                Assert.Equal(new[] { "품목코드", "품목명", "바코드", "규격2" }, Items(F<ComboBox>(d, name)));
                Assert.Equal(0, F<ComboBox>(d, name).SelectedIndex);
            }
            // Gives the names of the items left unchecked in the named list view.
            Func<string, string[]> unchecked_ = n => F<ListView>(d, n).Items.Cast<ListViewItem>().Where(i => !i.Checked).Select(i => i.Name).ToArray();
            Assert.Equal(10, F<ListView>(d, "Listview_tran").Items.Count);
            // Only the trantax flag set to False above leaves its item unchecked among the ten, so
            // every other transaction item is checked with the shipped settings.
            Assert.Equal(new[] { "trantax" }, unchecked_("Listview_tran"));
            Assert.Equal(new[] { "taxtool" }, unchecked_("Listview_tax"));
            Assert.Equal(new[] { "부가세별도", "부가세포함", "면세율적용", "영세율적용", "부가세없음" }, Items(F<ComboBox>(d, "Combo_tax")));
            Assert.Equal(new[] { "'이지판매재고관리' 양식", "'스피드경영' 양식", "'얼마에요' 양식" }, Items(F<ComboBox>(d, "Combo_tform")));
        }
    }

    [Fact]
    public void SenderNumbersComeFromTheWebApi()
    {
        // Port 0 makes the system pick a free port; the listener is stopped again at once so the
        // HttpListener can take that address.
        TcpListener port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        List<string> asked = new List<string>();
        HttpListener http = new HttpListener();
        http.Prefixes.Add(address);
        http.Start();
        // The loop serves requests until http.Close makes GetContext throw, which the empty catch
        // turns into the end of the task.
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = http.GetContext();
                    asked.Add(c.Request.Url.PathAndQuery);
                    byte[] body = Encoding.UTF8.GetBytes("[{\"call_no\":\"031-111-2222\"},{\"call_no\":\"02-333-4444\"}]");
                    // Each reply carries the same two numbers, but only the first gets status 200,
                    // so the second load sees a server failure.
                    c.Response.StatusCode = asked.Count == 1 ? 200 : 500;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }
            catch { }
        });
        // CallApiService reads the address from the config file, so the dialog runs in a domain whose config names the listener.
        try
        {
            // Worked through: the first construction lists both numbers with index 0, the failed
            // reload keeps that list and index, and the empty and blank web ids give no items and
            // index -1.
            Assert.Equal("031-111-2222 02-333-4444 @0|031-111-2222 02-333-4444 @0| @-1| @-1", (string)Shop.WithApiAt(address, SenderLists));
            // Only two requests reach the server, so an empty or blank web id makes no request at
            // all.
            Assert.Equal(new[] { "/sendnumbers?webid=easypanme", "/sendnumbers?webid=easypanme" }, asked);
        }
        finally
        {
            // Closing in finally ends the serving loop even when an assertion fails.
            http.Close();
        }
    }

    /// <summary>
    /// The sender list after construction with the shipped web id, after a second load the server fails, and
    /// after construction with an empty and a blank web id.
    /// </summary>
    static void SenderLists()
    {
        DBCONN db = Shop.Open();
        List<string> lists = new List<string>();
        // Formats a dialog's sender list as its items joined by spaces, then " @" and the selected
        // index.
        Func<INPUTCONFIG, string> list = d => string.Join(" ", Items(F<ComboBox>(d, "tb_sms_sender"))) + " @" + F<ComboBox>(d, "tb_sms_sender").SelectedIndex;
        using (INPUTCONFIG d = new INPUTCONFIG(db, 5, 0, null))
        {
            lists.Add(list(d));
            // LoadSendNumberList is private, so it is invoked by reflection to make the second
            // request.
            typeof(INPUTCONFIG).GetMethod("LoadSendNumberList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, null);
            lists.Add(list(d));
        }
        foreach (string none in new[] { "", "  " })
        {
            db.Db_admin_input_web_id(none);
            using (INPUTCONFIG d = new INPUTCONFIG(db, 5, 0, null))
                lists.Add(list(d));
        }
        // The joined lists go back as the domain data named result, which is the string the
        // calling test compares.
        AppDomain.CurrentDomain.SetData("result", string.Join("|", lists));
    }

    [Fact]
    public void DataBackupServiceAsksForAWebIdAndOpensItsPage()
    {
        DBCONN db = Shop.Open();
        // A single space is stored as the web id, and the call's true result confirms the write.
        Assert.True(db.Db_admin_input_web_id(" "));
        string log = Path.GetFullPath("explorer-settings.log");
        File.Delete(log);
        // The test expects the address of any page the dialog opens to appear as a line in the
        // file named by EXPLORER_LOG.
        Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
        using (INPUTCONFIG d = Shown(db, 2))
        {
            CheckBox box = F<CheckBox>(d, "ChkDataSaveInfo");
            // Checking the box with a blank web id raises exactly one message and moves focus to
            // the web id box, while unchecking raises none.
            List<string> seen = Dialogs.Answer(() => box.Checked = true);
            Assert.Single(seen);
            Assert.StartsWith("웹아이디를 입력해 주세요|", seen[0]);
            Assert.Same(F<Control>(d, "Textbox_office_web_id"), d.ActiveControl);
            Assert.Empty(Dialogs.Answer(() => box.Checked = false));
            Dialogs.Raise(F<Control>(d, "btnDataSaveInfo"), "OnClick", EventArgs.Empty);
        }
        // Opening the page does not finish within the click, so the log is polled for up to five
        // seconds; the extra pause lets any later line land before the file is read.
        for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
        Thread.Sleep(200);
        Assert.Equal(new[] { "https://www.backup-service.example/html/03/05_back.php" }, File.ReadAllLines(log));
    }

    /// <summary>
    /// An id without a stored period gets one offer, which is answered Yes and opens the page once;
    /// an id that has one gets no offer and opens nothing.
    /// </summary>
    [Theory]
    [InlineData("nobody", 1)]
    [InlineData("hong01", 0)]
    public void DataBackupServiceOffersSignUpOnlyToAnIdWithoutAPeriod(string webId, int offers)
    {
        DBCONN db = Shop.Open();
        db.Db_admin_input_web_id(webId);
        string log = Path.GetFullPath("explorer-signup.log");
        File.Delete(log);
        Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
        using (INPUTCONFIG d = Shown(db, 2))
        {
            List<string> seen = Dialogs.Answer(() => F<CheckBox>(d, "ChkDataSaveInfo").Checked = true,
                f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
            Assert.Equal(offers, seen.Count);
        }
        // The wait runs only when a page is expected, so the case without an offer does not sit
        // out the full three seconds.
        for (int i = 0; i < 30 && offers == 1 && !File.Exists(log); i++) Thread.Sleep(100);
        Assert.Equal(offers == 1 ? new[] { "https://www.backup-service.example/html/03/05_back.php" } : new string[0], File.Exists(log) ? File.ReadAllLines(log) : new string[0]);
    }

    [Fact]
    public void PayrollPageShowsItsSettingsAndAddsTaxFreeItems()
    {
        DBCONN db = Shop.Open();
        // The salary section goes just before the closing probe tag; pension_B is left out, so its
        // box stays empty.
        Probe("</probe>", "<salary><salary_date>25</salary_date><pension_A>4.5</pension_A><employ2_A>0.25</employ2_A><accident_B>0.7</accident_B></salary></probe>");
        Assert.Equal(1, db.Db_insertEmpAttr("식대", "tax", 0, '1', 200000));
        // The dialog is not in a using block because it is shown modally below and disposed at the
        // end.
        INPUTCONFIG d = new INPUTCONFIG(db, 10, 0, null);
        Assert.Equal(new[] { "25", "4.5", "", "0.25", "0.7" },
            new[] { "salary_date", "pension_A", "pension_B", "employ2_A", "accident_B" }.Select(n => F<TextBox>(d, "txt_" + n).Text));
        // Reads the attr_name column of the table bound to gridSalary.
        Func<string[]> items = () => ((DataTable)F<DevExpress.XtraGrid.GridControl>(d, "gridSalary").DataSource).Rows.Cast<DataRow>().Select(r => r["attr_name"].ToString()).ToArray();
        Assert.Equal(new[] { "식대" }, items());
        DialogResult result = DialogResult.None;
        Dialogs.Answer(() => result = d.ShowDialog(), f =>
        {
            F<TextBox>(d, "txt_taxfree_name").Text = "자가운전보조금";
            F<Button>(d, "btn_taxfree_add").PerformClick();
            f.Close();
        });
        // Adding an item makes the result OK even though the form is closed with Close.
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(new[] { "식대", "자가운전보조금" }, items());
        Assert.Equal(2, db.Db_EmpAttrListinEmpAttr("tax").Rows.Count);
        d.Dispose();
    }

    [Theory]
    [InlineData("")]
    [InlineData("식대")]
    public void ClosingWithoutAnAdditionKeepsTheResult(string name)
    {
        DBCONN db = Shop.Open();
        Assert.Equal(1, db.Db_insertEmpAttr("식대", "tax", 0, '1', 0));
        using (INPUTCONFIG d = new INPUTCONFIG(db, 10, 0, null))
        {
            DialogResult result = DialogResult.None;
            List<string> seen = Dialogs.Answer(() => result = d.ShowDialog(), f =>
            {
                // Any other form here is the message the dialog raises for the duplicate name; it
                // is closed, and Answer still counts it in seen.
                if (f != d) { f.Close(); return; }
                F<TextBox>(d, "txt_taxfree_name").Text = name;
                F<Button>(d, "btn_taxfree_add").PerformClick();
                f.Close();
            });
            Assert.Equal(DialogResult.Cancel, result);
            // An empty name raises no message, so only the dialog itself is seen; the duplicate
            // name adds one message, and in both cases the table keeps one row and the result
            // stays Cancel.
            Assert.Equal(name == "" ? 1 : 2, seen.Count);
            Assert.Equal(1, db.Db_EmpAttrListinEmpAttr("tax").Rows.Count);
        }
    }

    [Theory]
    [InlineData("txt_pension_B", "txt_health_A")]
    [InlineData("txt_health_B", "txt_employ_A")]
    [InlineData("txt_long_B", "txt_accident_A")]
    [InlineData("txt_accident_A", "btn_taxfree_add")]
    [InlineData("txt_accident_B", "btn_taxfree_add")]
    [InlineData("txt_employ_B", "txt_employ_B")]
    public void EnterMovesAlongTheInsuranceFields(string from, string to)
    {
        using (INPUTCONFIG d = Shown(Shop.Open(), 10))
        {
            Control field = F<Control>(d, from);
            field.Focus();
            // Enter moves focus from each row's second field to the next row's first, from either
            // accident field to the add button, and leaves employ_B where it is; the following 'a'
            // must not move focus again.
            Dialogs.Raise(field, "OnKeyPress", new KeyPressEventArgs('\r'));
            Dialogs.Raise(field, "OnKeyPress", new KeyPressEventArgs('a'));
            Assert.Same(F<Control>(d, to), d.ActiveControl);
        }
    }

    [Fact]
    public void SwitchingToThePayrollPageFocusesTheSalaryDate()
    {
        using (INPUTCONFIG d = Shown(Shop.Open(), 0))
        {
            var tabs = F<DevExpress.XtraTab.XtraTabControl>(d, "Tabcontrol");
            tabs.SelectedTabPage = F<DevExpress.XtraTab.XtraTabPage>(d, "Page_salary");
            Assert.Same(F<Control>(d, "txt_salary_date"), d.ActiveControl);
        }
    }
}
