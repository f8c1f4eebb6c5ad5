/*
 * Tests start-up and the main window: the database connection, the serial dialog of a separately
 * launched program, the installer markers that SYSCHECK.check_version reads, the folder prompt for
 * a missing database, and the main window's title, status bar, step panel, exit dialog, login and
 * first-run dialogs. Each test instance calls Unlicensed when it is built and again when it is
 * disposed. Most tests then set a marker with regi_insert and build MAIN through Start, which
 * answers every dialog through Dialogs.Answer. Tests that build MAIN call Shop.Open first, so
 * DBCONN_Helper.mdbconn points at a fresh copy of the shipped database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selvalin;
using Xunit;

/// <summary>
/// Start-up and the main window. The registry holds no licence; the main window is reached only through
/// the installer's markers that SYSCHECK.check_version itself reads.
/// </summary>
public class StartTests : IDisposable
{
    /// <summary>
    /// Marker values for Marker. The InstallerMarkers theory shows what check_version returns for
    /// each and what marker it leaves behind.
    /// </summary>
    const string Trial = "www.vendor-home.example", AfterSetup = "www.partner-shop.example", Demo = "www.naver.com";

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so this call and the
    /// one in Dispose keep a marker from leaking into the next test.
    /// </summary>
    public StartTests() { Unlicensed(); }

    public void Dispose() { Unlicensed(); }

    static void Unlicensed()
    {
        // Any exception from check is swallowed, so a failing reset cannot fail the constructor or
        // Dispose.
        try { new SYSCHECK().check(); } catch { }
    }

    /// <summary>
    /// regi_insert gets the marker as the first of two entries. regi_value()[0] reads that first
    /// entry back.
    /// </summary>
    static void Marker(string keys) { new SYSCHECK().regi_insert(new[] { keys, "" }); }

    /// <summary>
    /// The search covers all descendants, and Single throws when the name is missing or appears
    /// twice, so a renamed control fails the test here.
    /// </summary>
    static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true).Single(); }

    static MAIN Start(Action<Form> answer = null)
    {
        MAIN main = null;
        // MAIN is built inside Answer, so the modal dialogs its constructor shows are answered. By
        // default they are closed. The closure assigns main.
        Dialogs.Answer(() => main = new MAIN(true, false, null, null), answer);
        return main;
    }

    [Fact]
    public void ProgramStartReachesTheShippedDatabase()
    {
        DBCONN db = Shop.Open();
        Assert.False(db.login);
        Assert.EndsWith("office.mdb", db.mdbpoint);
        // Reset deleted probe.xml, so finding it now shows that opening the database wrote it.
        Assert.True(File.Exists(Shop.PathOf("probe.xml")));
        Assert.Equal(1, db.GetAdminData().Rows.Count);
    }

    [Fact]
    public void ProgramStartsToTheSerialDialogAndCancelEndsIt()
    {
        // selvalin.exe and Data/shipped.mdb are looked up beside the test assembly, and the
        // program is run from there.
        string dir = Path.GetDirectoryName(new Uri(typeof(MAIN).Assembly.CodeBase).LocalPath);
        Directory.CreateDirectory(Path.Combine(dir, "Data"));
        File.Copy(Path.Combine(dir, "Data", "shipped.mdb"), Path.Combine(dir, "Data", "office.mdb"), true);
        // The program runs as its own mono process, so its real entry point and real windows are
        // exercised.
        Process program = Process.Start(new ProcessStartInfo("mono", "selvalin.exe") { WorkingDirectory = dir, UseShellExecute = false });
        try
        {
            string window = null;
            // Polls up to 60 times at 500 ms, about 30 seconds, for a visible window with the
            // serial dialog's title.
            for (int i = 0; i < 60 && window == null; i++)
            {
                System.Threading.Thread.Sleep(500);
                // xdotool search prints one window id per line, and each id's name is fetched and
                // compared.
                window = Xdotool("search --onlyvisible --name .").Split('\n').FirstOrDefault(w => w != "" && Xdotool("getwindowname " + w) == "제품 등록");
            }
            Assert.NotNull(window);
            Xdotool("windowfocus " + window);
            // Escape cancels the dialog, and the program must then exit with code 0 within 20
            // seconds.
            Xdotool("key Escape");
            Assert.True(program.WaitForExit(20000));
            Assert.Equal(0, program.ExitCode);
        }
        finally
        {
            // The process is killed if it is still running, so a failed assertion leaves no
            // process behind.
            if (!program.HasExited) program.Kill();
        }
    }

    static string Xdotool(string args)
    {
        Process xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
        // Standard output is read to the end before WaitForExit, so a full pipe buffer cannot
        // block both processes.
        string output = xdotool.StandardOutput.ReadToEnd().Trim();
        xdotool.WaitForExit();
        return output;
    }

    [Theory]
    [InlineData("BZPB1N-0000-0000", "0000-0000-0000-0000-0000")]
    [InlineData("BZP", "1")]
    public void WrongSerialIsRefusedAndTheDialogStays(string serial, string key)
    {
        INPUTSERIAL dialog = new INPUTSERIAL();
        dialog.Show();
        Find<TextBox>(dialog, "Textbox_serial").Text = serial;
        Find<TextBox>(dialog, "Textbox_key").Text = key;
        // The single entry is a form titled like the dialog whose only nonempty child text is OK.
        var seen = Dialogs.Answer(() => Find<Button>(dialog, "Button_ok").PerformClick());
        Assert.Equal(new[] { "제품 등록|OK" }, seen);
        Assert.Equal(DialogResult.None, dialog.DialogResult);
        Assert.True(dialog.Visible);
        // check_version still returns 0, the value the constructor's reset leaves, so the refused
        // serial stored nothing.
        Assert.Equal(0, new SYSCHECK().check_version());
        dialog.Close();
    }

    [Theory]
    [InlineData(AfterSetup, null, -1, Trial)]
    [InlineData(Trial, null, -2, Trial)]
    [InlineData(Demo, DialogResult.OK, -1, Trial)]
    [InlineData(Demo, DialogResult.Cancel, -3, Demo)]
    [InlineData("unknown", null, 0, "unknown")]
    public void InstallerMarkersLeadWhereTheCodeSays(string marker, DialogResult? demoAnswer, int ins, string after)
    {
        Marker(marker);
        SYSCHECK sys = new SYSCHECK();
        int result = 0;
        // The dialog answer gets demoAnswer, or Abort when no dialog is expected. Only the Demo
        // rows expect one form. For example, Demo answered with OK returns -1 and rewrites the
        // marker to Trial, while Cancel returns -3 and keeps Demo.
        var seen = Dialogs.Answer(() => result = sys.check_version(), f => f.DialogResult = demoAnswer ?? DialogResult.Abort);
        Assert.Equal(ins, result);
        Assert.Equal(demoAnswer == null ? 0 : 1, seen.Count);
        Assert.Equal(after, sys.regi_value()[0]);
    }

    [Fact]
    public void MissingDatabaseIsNamedAndAnotherFolderIsAsked()
    {
        Shop.Reset();
        // A fresh temp folder receives the database, so the expected Data/office.mdb is missing
        // when DBCONN starts.
        string folder = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Move(Shop.PathOf("Data/office.mdb"), Path.Combine(folder, "office.mdb"));
        DBCONN db = null;
        var seen = Dialogs.Answer(() => db = new DBCONN(false), f =>
        {
            // On the folder dialog's form, a private field named owner holds the
            // FolderBrowserDialog. The first form lacks that field, so it is only accepted.
            var owner = f.GetType().GetField("owner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (owner != null) ((FolderBrowserDialog)owner.GetValue(f)).SelectedPath = folder;
            f.AcceptButton.PerformClick();
        });
        Assert.Contains("office.mdb", seen[0]);
        Assert.Contains("Data", seen[0]);
        // Exactly two forms appear: the message naming the missing file, then the folder prompt.
        Assert.Equal(2, seen.Count);
        Assert.Equal(folder + "\\office.mdb", db.mdbpoint);
        // probe.xml records the chosen folder.
        Assert.Contains(folder, File.ReadAllText(Shop.PathOf("probe.xml")));
    }

    [Fact]
    public void TrialStartShowsTitleStatusFilterAndStepPanel()
    {
        DBCONN db = Shop.Open();
        Marker(Trial);
        MAIN main = Start();
        Assert.StartsWith("이지판매재고관리 10 스탠다드 체험판-", main.Text);
        Assert.Equal(DateTime.Today, main.Datetimepicker.DateTime.Date);
        ComboBox type = Find<ComboBox>(main, "Combobox_type");
        Assert.Equal(new[] { "모든 거래", "매입", "매출", "수금", "지급", "입출금 경비" }, type.Items.Cast<string>());
        Assert.Equal(0, type.SelectedIndex);
        StatusBar bar = main.Controls.OfType<StatusBar>().Single();
        Assert.Equal(main.Text, bar.Panels[0].Text);
        // The second panel is the database path followed by "(10)".
        Assert.Equal(db.mdbpoint + "(10)", bar.Panels[1].Text);
        Assert.Equal("사용자 : 관리자(매입,매출,수금,지급,입출금,조립)", bar.Panels[3].Text);
        Assert.Equal("easypanme", clsEasyFax.WebID);

        main.Show();
        string[] steps = { "lblStep1", "lblStep2", "lblStep3", "lblStep4", "lblStep5", "lblStepExit" };
        Assert.All(steps, n => Assert.True(Find<Panel>(main, n).Visible));
        string log = Path.GetTempFileName();
        // EXPLORER_LOG names the file where the opened address is expected to appear after the
        // step panel is clicked.
        Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
        Dialogs.Raise(Find<Panel>(main, "lblStep5"), "OnClick", EventArgs.Empty);
        // Polls up to 50 times at 100 ms until the log has content.
        for (int i = 0; i < 50 && File.ReadAllText(log) == ""; i++) System.Threading.Thread.Sleep(100);
        Assert.Equal("http://www.vendor-manual.example/manual05.php", File.ReadAllText(log).Trim());
        Dialogs.Raise(Find<Panel>(main, "lblStepExit"), "OnClick", EventArgs.Empty);
        // The exit step hides every step panel.
        Assert.All(steps, n => Assert.False(Find<Panel>(main, n).Visible));
        Close(main, true);
        // The one entry a good start leaves is the encoded database password, which this build holds only as a placeholder.
        Assert.Empty(Shop.ErrLog.Split(new[] { "<list>" }, StringSplitOptions.None).Skip(1).Where(e => !e.Contains("SYSCHECK.zion_runner")));
    }

    static void Close(MAIN main, bool ok)
    {
        // With ok, the test clicks the exit dialog's button whose text starts with "종". Otherwise
        // it closes the dialog. Either way exactly one dialog must appear.
        var seen = Dialogs.Answer(() => main.Close(), f => { if (ok) f.Controls.OfType<Button>().Single(b => b.Text.StartsWith("종")).PerformClick(); else f.Close(); });
        Assert.Single(seen);
    }

    [Fact]
    public void ExitDialogDecidesWhetherTheWindowCloses()
    {
        Shop.Open();
        Marker(Trial);
        MAIN main = Start();
        main.Show();
        // Closing the dialog without its button leaves the main window open. The button closes it
        // and sets Homelink_Check to "no".
        Close(main, false);
        Assert.True(main.Visible);
        Close(main, true);
        Assert.False(main.Visible);
        Assert.Equal("no", MAIN.Homelink_Check);
    }

    [Fact]
    public void LoginRefusesAWrongPasswordThenSetsTheUserAndTheRights()
    {
        DBCONN db = Shop.Open();
        // Setting login to 1 makes start-up show LOGIN. The user gets a password and a ulevel of
        // two rights.
        db.ExcuteNonQuery("update Admin set login=1");
        db.ExcuteNonQuery("update Users set upass='1234', ulevel='매입,매출' where uname='김직원'");
        Marker(Trial);
        int tries = 0;
        MAIN main = Start(f =>
        {
            // Forms other than LOGIN are closed. tries counts LOGIN showings and must end at 1, so
            // a wrong password keeps the same dialog open.
            if (!(f is LOGIN)) { f.Close(); return; }
            Find<TextBox>(f, "Textbox_id").Text = "김직원";
            Find<TextBox>(f, "Textbox_pass").Text = "wrong";
            Find<Button>(f, "Button_ok").PerformClick();
            tries++;
            Assert.Equal(DialogResult.None, f.DialogResult);
            Find<TextBox>(f, "Textbox_pass").Text = "1234";
            Find<Button>(f, "Button_ok").PerformClick();
        });
        Assert.Equal(1, tries);
        Assert.Equal("김직원", main.id);
        // user_num equals what db.Login returns for the same name and password.
        Assert.Equal(db.Login("김직원", "1234"), main.user_num);
        // The panel lists the four rights missing from ulevel, while the context menu enables only
        // the two entries whose rights are in ulevel.
        Assert.Equal("사용자 : 김직원(수금,지급,입출금,조립)", main.Controls.OfType<StatusBar>().Single().Panels[3].Text);
        var menu = main.ContextMenuStrip.Items.Cast<ToolStripItem>().ToDictionary(i => i.Text, i => i.Enabled);
        Assert.True(menu["상품구매(매입)"] && menu["상품판매(매출)"]);
        Assert.False(menu["외상대 수금"] || menu["외상대 지급"] || menu["기타 입출금"] || menu["상품조립(생산)"]);
    }

    [Fact]
    public void FirstStartAfterSetupTakesTheOfficeNameFromTheSettingsDialog()
    {
        Shop.Open();
        Marker(AfterSetup);
        MAIN main = Start(f =>
        {
            if (!(f is INPUTCONFIG)) { f.Close(); return; }
            // The settings dialog opens on the Page_Office tab. The office name typed there
            // becomes the title suffix and office_title, and the marker is rewritten to Trial.
            Assert.Equal("Page_Office", ((DevExpress.XtraTab.XtraTabControl)f.Controls.Find("Tabcontrol", true).Single()).SelectedTabPage.Name);
            Find<TextBox>(f, "Textbox_office_names").Text = "새상점";
            Find<Button>(f, "Button_ok").PerformClick();
        });
        Assert.Equal("이지판매재고관리 10 스탠다드 체험판-새상점", main.Text);
        Assert.Equal("새상점", DBCONN_Helper.mdbconn.office_title);
        Assert.Equal(Trial, new SYSCHECK().regi_value()[0]);
    }

    [Fact]
    public void WebIdAlertStoresAndSendsTheEnteredId()
    {
        DBCONN db = Shop.Open();
        // An empty web_id makes start-up show frmCertAlart exactly once.
        db.ExcuteNonQuery("update Admin set web_id=''");
        Marker(Trial);
        // A random id singles out this run's entry in the server's webid list.
        string id = "shop" + Guid.NewGuid().ToString("N").Substring(0, 8);
        int alerts = 0;
        Start(f =>
        {
            if (f is frmCertAlart)
            {
                alerts++;
                Find<TextBox>(f, "Textbox_webid").Text = id;
                Find<Button>(f, "Button_regist").PerformClick();
            }
            else f.Close();
        });
        Assert.Equal(1, alerts);
        // The entered id is stored as the second value of Db_load_admin_serial and is also sent to
        // the server.
        Assert.Equal(id, db.Db_load_admin_serial()[1]);
        Assert.Contains(id, new System.Net.WebClient().DownloadString(System.Configuration.ConfigurationManager.AppSettings["ApiBaseAddress"] + "webid"));
    }
}
