/*
 * These tests cover the shared static helpers and SYSCHECK. The helpers store window positions in
 * config.xml, append dated entries to err.log, load form icons, convert lists to tables, build
 * tooltips and read offices and fax data. SYSCHECK's registry, text-number and base-36
 * conversions, browser emulation and framework checks are tested too. Tests that change registry
 * keys take a snapshot with Keep first and run the returned action in finally. Open and Log work
 * as a pair: Open deletes err.log after opening, so Log returns only the entries a test itself
 * causes. Press checks grid key handling under X by giving the form input focus through Xlib.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Microsoft.Win32;
using selvalin;
using Xunit;

/// <summary>The shared helpers and SYSCHECK's checks; registry keys a test touches are given back as they were.</summary>
public class SharedHelperTests
{
    static string Place(FormWindowState state, string name, int x, int y, int w, int h, bool save = true)
    {
        // The manual start position keeps SetBounds from being moved by the system's default
        // placement.
        using (XtraForm f = new XtraForm { StartPosition = FormStartPosition.Manual, WindowState = state })
        {
            f.SetBounds(x, y, w, h);
            if (save) SelvaLin_Common.Form_Location_Save(f, name);
            else SelvaLin_Common.Form_Location_Load(f, name);
            // For example, Normal at 40, 30 and 320 by 240 gives "Normal
            // {X=40,Y=30,Width=320,Height=240}".
            return f.WindowState + " " + f.Bounds;
        }
    }

    /// <summary>
    /// Loading starts from Normal at 0, 0 and 200 by 150, so an unchanged result means no stored
    /// entry was applied.
    /// </summary>
    static string Load(string name) { return Place(FormWindowState.Normal, name, 0, 0, 200, 150, false); }

    static DataTable Xml(string file, string table)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(Shop.PathOf(file));
        // The indexer returns null when the file has no such table.
        return ds.Tables[table];
    }

    static string[] Log()
    {
        // Each log row's list column holds one entry; a missing file counts as no entries.
        return File.Exists(Shop.PathOf("err.log")) ? Xml("err.log", "log").Rows.Cast<DataRow>().Select(r => r["list"].ToString()).ToArray() : new string[0];
    }

    /// <summary>The returned action gives back path's values, or removes the keys made since.</summary>
    static Action Keep(RegistryKey root, string path)
    {
        string[] parts = path.Split('\\');
        // Finds the shortest prefix of path that does not exist: for A\B\C where only A exists,
        // missing is A\B, and the undo deletes that whole tree.
        string missing = Enumerable.Range(1, parts.Length).Select(i => string.Join("\\", parts.Take(i)))
            .FirstOrDefault(p => { using (RegistryKey k = root.OpenSubKey(p)) return k == null; });
        Dictionary<string, object> values = null;
        if (missing == null)
            using (RegistryKey k = root.OpenSubKey(path)) values = k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n));
        return () =>
        {
            if (missing != null) { root.DeleteSubKeyTree(missing, false); return; }
            using (RegistryKey k = root.CreateSubKey(path))
            {
                // Clearing every value before rewriting drops any value a test added.
                foreach (string n in k.GetValueNames()) k.DeleteValue(n);
                foreach (var v in values) k.SetValue(v.Key, v.Value);
            }
        };
    }

    /// <summary>The shipped shop, without the entry its opening logs (the stored password text).</summary>
    static DBCONN Open()
    {
        DBCONN db = Shop.Open();
        File.Delete(Shop.PathOf("err.log"));
        return db;
    }

    [Theory]
    [InlineData(FormWindowState.Normal, "Normal")]
    [InlineData(FormWindowState.Maximized, "Max")]
    [InlineData(FormWindowState.Minimized, "Mini")]
    public void FormLocationSaveThenLoadGivesTheSameWindow(FormWindowState state, string saved)
    {
        Shop.Reset();
        // Saving and then loading under the same name returns the same state and bounds, while
        // config.xml records the state as Normal, Max or Mini.
        Assert.Equal(state + " {X=40,Y=30,Width=320,Height=240}", Place(state, "INPUTCONFIG", 40, 30, 320, 240));
        Assert.Equal(state + " {X=40,Y=30,Width=320,Height=240}", Load("INPUTCONFIG"));
        Assert.Equal(saved, Xml("config.xml", "form").Rows[0]["state"]);
    }

    [Fact]
    public void FormLocationKeepsTheConfigLayoutAndTellsWhenItIsMissing()
    {
        DBCONN db = Open();
        // Loading before any entry exists raises one message recorded as "|OK", and the config
        // version check fails until a position is saved.
        Assert.Equal(new[] { "|OK" }, Dialogs.Answer(() => Load("MAIN")));
        Assert.False(db.Check_config_version());
        Place(FormWindowState.Normal, "MAIN", 1, 2, 300, 200);
        Place(FormWindowState.Maximized, "INPUTCONFIG", 5, 6, 400, 300);
        // Saving MAIN again updates its row in place, so the file keeps two rows in first-save
        // order, and MAIN loads with the latest bounds.
        Place(FormWindowState.Normal, "MAIN", 7, 8, 500, 350);
        Assert.True(db.Check_config_version());
        Assert.Equal(new[] { "MAIN", "INPUTCONFIG" }, Xml("config.xml", "form").Rows.Cast<DataRow>().Select(r => r["name"].ToString()));
        Assert.Equal("Normal {X=7,Y=8,Width=500,Height=350}", Load("MAIN"));
        Assert.Equal("Maximized {X=5,Y=6,Width=400,Height=300}", Load("INPUTCONFIG"));
        // SALE has no entry, so it loads unchanged.
        Assert.Equal("Normal {X=0,Y=0,Width=200,Height=150}", Load("SALE"));
        Assert.Empty(Log());
    }

    [Fact]
    public void ExceptionAppendsDatedEntriesToErrLog()
    {
        Shop.Reset();
        SelvaLin_Common.exception("first");
        // zion_runner gives an empty string for text that is not numbers and logs the
        // FormatException as a second entry.
        Assert.Equal("", new SYSCHECK().zion_runner("not numbers"));
        string[] log = Log();
        Assert.Equal(2, log.Length);
        // Each entry is a date line, a newline, and then the message.
        Assert.EndsWith("\nfirst", log[0]);
        Assert.Contains("FormatException", log[1]);
        Assert.True(DateTime.Now - DateTime.Parse(log[0].Split('\n')[0]) < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void FormIconIsTheEmbeddedOneAndAMissingOneIsLogged()
    {
        Shop.Reset();
        using (frmEND form = new frmEND())
        {
            // The picture box made in the designer holds a 1 by 1 image.
            Assert.Equal(new Size(1, 1), form.Controls.OfType<PictureBox>().Single().Image.Size);
            Icon designed = form.Icon;
            SelvaLin_Common.Set_Form_Icon(form, "frmEND");
            Icon loaded = form.Icon;
            // Loading by form name replaces the designed icon with a new 16 by 16 one, while an
            // unknown name leaves the icon as it was and logs one entry.
            Assert.NotSame(designed, loaded);
            Assert.Equal(new Size(16, 16), loaded.ToBitmap().Size);
            Assert.Empty(Log());
            SelvaLin_Common.Set_Form_Icon(form, "NOFORM");
            Assert.Same(loaded, form.Icon);
            Assert.Single(Log());
        }
    }

    public class Line { public string Name { get; set; } public int? Units { get; set; } public decimal Price { get; set; } }

    [Fact]
    public void ConvertToDataTableGivesATypedColumnPerProperty()
    {
        // ConvertToDataTable names the table after the element type and makes one column per
        // property, with int? becoming Int32; a null Units becomes DBNull, and an unset Price
        // stays 0m.
        DataTable t = new List<Line> { new Line { Name = "A", Units = 2, Price = 1.5m }, new Line { Name = "B" } }.ConvertToDataTable();
        Assert.Equal("Line", t.TableName);
        Assert.Equal(new[] { "Name String", "Units Int32", "Price Decimal" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName + " " + c.DataType.Name));
        Assert.Equal(new object[] { "A", 2, 1.5m }, t.Rows[0].ItemArray);
        Assert.Equal(new object[] { "B", DBNull.Value, 0m }, t.Rows[1].ItemArray);
        // An empty list still gives a table, with no rows.
        Assert.Empty(new Line[0].ConvertToDataTable().Rows);
    }

    [Fact]
    public void EndEditEndsTheEditOfTheBoundRow()
    {
        DataTable t = new DataTable();
        t.Columns.Add("name");
        t.Rows.Add("before").AcceptChanges();
        using (Form f = new Form())
        {
            GridControl grid = new GridControl();
            f.Controls.Add(grid);
            // EndEdit is called first with no data source bound, so the test also fails if that
            // call throws.
            grid.EndEdit();
            grid.DataSource = t;
            DataRowView row = (DataRowView)((CurrencyManager)f.BindingContext[t]).Current;
            row.BeginEdit();
            row["name"] = "after";
            grid.EndEdit();
            // EndEdit commits the pending edit: no proposed version is left, the new value is
            // stored, and the row accepted earlier is now Modified.
            Assert.False(t.Rows[0].HasVersion(DataRowVersion.Proposed));
            Assert.Equal("after", t.Rows[0]["name"]);
            Assert.Equal(DataRowState.Modified, t.Rows[0].RowState);
        }
    }

    [Fact]
    public void SettingsTipsAreForTheSettingsDialogOnly()
    {
        // The static list is cleared before Init_ToolTip so it holds only what this call adds.
        clsToolTip.tip_ctl.Clear();
        clsToolTip.Init_ToolTip();
        List<ToolTip> tips = clsToolTip.Get_ToolTip("INPUTCONFIG");
        // The settings dialog gets nine numbered tips followed by one page title, all tagged
        // Page_basic; another form name gets none.
        Assert.Equal(Enumerable.Range(1, 9).Select(i => i + ".").Concat(new[] { "환경설정 - 기본설정" }), tips.Select(t => t.ToolTipTitle));
        Assert.All(tips, t => Assert.Equal("Page_basic", t.Tag));
        Assert.StartsWith("1. 선입선출법", clsToolTip.tip_ctl.Last().kor_msg);
        Assert.Empty(clsToolTip.Get_ToolTip("MAIN"));
    }

    [Theory]
    [InlineData("선입선출법", true)]
    [InlineData("", false)]
    public void TipTextIsDrawn(string text, bool inked)
    {
        using (Bitmap bitmap = new Bitmap(120, 30))
        using (Graphics g = Graphics.FromImage(bitmap))
        using (Form f = new Form())
        {
            clsToolTip.toolTip1_Draw(null, new DrawToolTipEventArgs(g, f, f, new Rectangle(0, 0, 120, 30), text, Color.White, Color.Black, f.Font));
            // The draw handler must leave some pixel darker than half brightness inside a 3-pixel
            // margin for text, and none for empty text.
            Assert.Equal(inked, Enumerable.Range(3, 114).Any(x => Enumerable.Range(3, 24).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5)));
        }
    }

    /// <summary>
    /// Xlib calls used only to hand the shown form the X input focus.
    /// </summary>
    [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
    [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>Presses key in the first cell on a shown form that has the X input focus (no window manager gives
    /// it under Xvfb): the cell moved to, and whether the vertical bar shows.</summary>
    static string Press(DataGrid grid, int key, int rows)
    {
        DataTable t = new DataTable();
        t.Columns.Add("a");
        t.Columns.Add("b");
        for (int i = 0; i < rows; i++) t.Rows.Add(i, i);
        string seen = null;
        using (Form f = new Form { ClientSize = new Size(200, 100) })
        {
            grid.Dock = DockStyle.Fill;
            grid.DataSource = t;
            f.Controls.Add(grid);
            f.Shown += (s, e) =>
            {
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                // A revertTo of 2 is RevertToParent in Xlib.
                XSetInputFocus(display, f.Handle, 2, IntPtr.Zero);
                XCloseDisplay(display);
                grid.Focus();
                grid.CurrentCell = new DataGridCell(0, 0);
                // 0x100 is WM_KEYDOWN, and key carries the virtual key code, 13 for Enter or 9 for
                // Tab.
                Message m = Message.Create(grid.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
                grid.PreProcessMessage(ref m);
                // The result is read 300 ms later, after the message loop has handled the key, and
                // the form is then closed so ShowDialog returns.
                Timer timer = new Timer { Interval = 300 };
                timer.Tick += (s2, e2) =>
                {
                    timer.Stop();
                    seen = grid.CurrentCell.RowNumber + "," + grid.CurrentCell.ColumnNumber + " " + grid.Controls.OfType<VScrollBar>().Single().Visible;
                    f.Close();
                };
                timer.Start();
            };
            f.ShowDialog();
        }
        return seen;
    }

    [Fact]
    public void MyDataGridMovesOnEnterAsOnTabAndKeepsItsBarsHidden()
    {
        // MyDataGrid moves to the next column on Enter as it does on Tab and hides its vertical
        // bar even with 100 rows; a plain DataGrid stays put on Enter and shows the bar.
        Assert.Equal("0,1 False", Press(new MyDataGrid(), 13, 100));
        Assert.Equal("0,1 False", Press(new MyDataGrid(), 9, 3));
        Assert.Equal("0,0 True", Press(new DataGrid(), 13, 100));
    }

    [Theory]
    [InlineData("", "", 2, "A001,A002,B001,C001")]
    [InlineData("", "매입", 2, "A001,B001")]
    [InlineData("", "매출", 2, "A002,B001,C001")]
    [InlineData("", "", 1, "B001")]
    [InlineData("상회", "매출", 0, "C001")]
    [InlineData("김매입", "", 2, "A001")]
    [InlineData("333-3333", "", 2, "B001")]
    [InlineData("B00", "", 2, "B001")]
    [InlineData("O'Neil", "", 2, "")]
    public void OfficesAreFoundByTextTypeAndUse(string text, string type, int use, string codes)
    {
        DBCONN db = Open();
        string insert = "insert into Office (ocode, onames, oname, ophone, ofax, oemail, otype, use_type) values (?, ?, ?, ?, '', '', ?, ?)";
        // Together with the shipped A001 and A002, B001 has otype 3 and use 1, and C001 has otype
        // 4 and use 0.
        Shop.Sql(db, insert, "B001", "양쪽상회", "박양쪽", "031-333-3333", 3, 1);
        Shop.Sql(db, insert, "C001", "카드상회", "최카드", "010-444-4444", 4, 0);
        // Use 2 applies no use filter, while 1 and 0 pick B001 and C001 alone; B001's otype 3
        // matches both type words; text is matched against code, names and phone.
        Assert.Equal(codes, string.Join(",", clsEasyFax.Get_Office(text, type, use).Rows.Cast<DataRow>().Select(r => r["거래처코드"])));
        // A quote in the search text gives no rows and logs nothing.
        Assert.Empty(Log());
    }

    [Fact]
    public void OfficeByNumberAndAdminFaxAndMailAreRead()
    {
        DBCONN db = Open();
        DataTable office = clsEasyFax.Get_Office(2);
        Assert.Equal(new[] { "num", "거래처코드", "거래처명", "전화번호", "이름", "팩스번호", "메일주소" }, office.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        // Skip(1) passes over the num column.
        Assert.Equal(new object[] { "A002", "샘플매출처", "02-222-2222", "이매출", "02-222-2223", "sale@example.com" }, office.Rows[0].ItemArray.Skip(1));
        Assert.Empty(clsEasyFax.Get_Office(99).Rows);
        Assert.Equal("02-123-4568", clsEasyFax.Get_Admin_Fax());
        Assert.Equal(new object[] { "이지판매상회", "sample@example.com" }, clsEasyFax.Get_Admin_Mail().Rows[0].ItemArray);
        // Reads after the update return the new values, so the admin fax and mail are read from
        // the database on every call.
        Shop.Sql(db, "update Admin set fax = ?, email = ?", "031-555-5555", "shop@example.com");
        Assert.Equal("031-555-5555", clsEasyFax.Get_Admin_Fax());
        Assert.Equal("shop@example.com", clsEasyFax.Get_Admin_Mail().Rows[0]["메일주소"]);
    }

    [Theory]
    [InlineData("buy@example.com", true)]
    [InlineData("Kim.S+fax@Shop.CO.KR", true)]
    [InlineData("buy@", false)]
    [InlineData("buy.example.com", false)]
    [InlineData("", false)]
    public void EmailAddressesAreChecked(string address, bool valid)
    {
        Assert.Equal(valid, clsEasyFax.IsValidEmail(address));
    }

    [Fact]
    public void FaxFilesAreNamedMeasuredAndDeletedBesideTheProgramOrByPath()
    {
        // A name is the prefix, an underscore, 32 hex digits and the extension, a leading dot
        // being dropped; each call gives a different name.
        Assert.Matches("^easypanme_[0-9a-f]{32}\\.pdf$", clsEasyFax.Ret_Fax_FileName("easypanme", "pdf"));
        Assert.Matches("^web_[0-9a-f]{32}\\.tif$", clsEasyFax.Ret_Fax_FileName("web", ".tif"));
        Assert.NotEqual(clsEasyFax.Ret_Fax_FileName("web", "tif"), clsEasyFax.Ret_Fax_FileName("web", "tif"));
        string here = Environment.CurrentDirectory, bare = "fax_" + Guid.NewGuid().ToString("N") + ".tif", full = Path.Combine(Path.GetTempPath(), bare + ".pdf");
        File.WriteAllBytes(Shop.PathOf(bare), new byte[5]);
        File.WriteAllBytes(full, new byte[0]);
        Assert.Equal(5, clsEasyFax.File_Length(Shop.PathOf(bare)));
        Assert.Equal(0, clsEasyFax.File_Length(full));
        // A missing file throws instead of returning a length.
        Assert.Throws<FileNotFoundException>(() => clsEasyFax.File_Length(full + ".none"));
        // With the current directory moved to temp, deleting the bare name must still find the
        // file beside the program; a second delete of the now missing file still returns true.
        Environment.CurrentDirectory = Path.GetTempPath();
        try
        {
            Assert.True(clsEasyFax.File_Del(bare));
            Assert.True(clsEasyFax.File_Del(full));
            Assert.True(clsEasyFax.File_Del(bare));
        }
        finally { Environment.CurrentDirectory = here; }
        Assert.False(File.Exists(Shop.PathOf(bare)));
        Assert.False(File.Exists(full));
    }

    [Fact]
    public void S5GivesFortyDigitsOfTheTextsHash()
    {
        SYSCHECK sys = new SYSCHECK();
        string a = sys.S5("easypanme"), b = sys.S5("이지판매상회");
        // S5 gives 40 digits for each text, the same digits for the same text on a new instance,
        // and an empty string for empty or null.
        Assert.All(new[] { a, b }, h => Assert.Matches("^[0-9]{40}$", h));
        Assert.NotEqual(a, b);
        Assert.Equal(a, new SYSCHECK().S5("easypanme"));
        Assert.Equal("", sys.S5(""));
        Assert.Equal("", sys.S5(null));
    }

    [Fact]
    public void RegistryValuesRoundTripAndServerCheckNeedsAStoredKey()
    {
        Shop.Reset();
        const string path = @"SOFTWARE\EasyPanme2015Standard";
        Action undo = Keep(Registry.CurrentUser, path);
        SYSCHECK sys = new SYSCHECK();
        try
        {
            Registry.CurrentUser.DeleteSubKeyTree(path, false);
            // With the key gone, regi_value gives two empty strings.
            Assert.Equal(new[] { "", "" }, sys.regi_value());
            Assert.True(sys.regi_insert(new[] { "test-keys", "test-count" }));
            // A new instance reads back the stored pair, yet the server check still fails with
            // these values and logs nothing.
            Assert.Equal(new[] { "test-keys", "test-count" }, new SYSCHECK().regi_value());
            Assert.False(sys.server_check());
            Assert.Empty(Log());
            // A one-element array is refused and logs one entry.
            Assert.False(sys.regi_insert(new[] { "other-keys" }));
            Assert.Single(Log());
        }
        finally { undo(); }
    }

    [Theory]
    [InlineData("easypanme")]
    [InlineData("이지판매상회 02-123-4567")]
    public void ZionRunner2ThenZionRunnerGivesTheTextBack(string text)
    {
        SYSCHECK sys = new SYSCHECK();
        // zion_runner2 turns the text into space-separated numbers, and zion_runner turns those
        // back into the same text.
        string numbers = sys.zion_runner2(text);
        Assert.Matches("^[0-9]+( [0-9]+)*$", numbers);
        Assert.Equal(text, sys.zion_runner(numbers));
    }

    [Theory]
    [InlineData("35", "Z")]
    [InlineData("36", "10")]
    [InlineData("1296", "100")]
    [InlineData("123456789012", "1KPQZG2C")]
    [InlineData("", "0")]
    public void Base36RoundTrips(string number, string text)
    {
        SYSCHECK sys = new SYSCHECK();
        // con_36 writes base 36 with digits 0 to 9 then A to Z: 35 is Z, 36 is 10, 1296 (36
        // squared) is 100, and an empty input gives 0; co2 reads it back as ConvertInt64 would
        // give the input.
        Assert.Equal(text, sys.con_36(number));
        Assert.Equal(sys.ConvertInt64(number), sys.co2(text));
    }

    [Theory]
    [InlineData("2.5", 3L)]
    [InlineData("-2.5", -3L)]
    [InlineData("2.4", 2L)]
    [InlineData(12.7, 13L)]
    [InlineData("", 0L)]
    public void ConvertInt64RoundsHalvesAwayFromZero(object value, long expected)
    {
        // Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3, 2.4 gives 2, a double
        // 12.7 gives 13, and empty text gives 0.
        Assert.Equal(expected, new SYSCHECK().ConvertInt64(value));
    }

    [Theory]
    [InlineData("BZPN3N-0000-0000", "BZPB1L-0000-0000-0000")]
    [InlineData("BZPB1L-0000-0000", "0000-0000-0000-0000-0000")]
    public void CheckTrueRefusesKeysItDoesNotMake(string serial, string key)
    {
        // Both pairs mismatch the serial and the key, and each is refused.
        Assert.False(new SYSCHECK().check_true(serial, key));
    }

    [Fact]
    public void BrowserEmulationIsWrittenAndReadForThisProgram()
    {
        const string path = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", ie = @"Software\Microsoft\Internet Explorer";
        Action undo = Keep(Registry.CurrentUser, path), undoIe = Keep(Registry.LocalMachine, ie);
        SYSCHECK sys = new SYSCHECK();
        try
        {
            Registry.CurrentUser.DeleteSubKeyTree(path, false);
            Assert.True(sys.SetBrowserEmulationVersion(SYSCHECK.BrowserEmulationVersion.Version11));
            Assert.Equal(SYSCHECK.BrowserEmulationVersion.Version11, sys.GetBrowserEmulationVersion());
            Assert.True(sys.SetBrowserEmulationVersion(SYSCHECK.BrowserEmulationVersion.Version10));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                Assert.Equal(10000, key.GetValue(Path.GetFileName(Environment.GetCommandLineArgs()[0])));
            Assert.True(sys.IsBrowserEmulationSet());
            Registry.LocalMachine.DeleteSubKeyTree(ie, false);
            Assert.True(sys.SetBrowserEmulationVersion());
            // With no Internet Explorer key under LocalMachine, the automatic choice is Version7;
            // an svcVersion starting with 11 makes it Version11.
            Assert.Equal(SYSCHECK.BrowserEmulationVersion.Version7, sys.GetBrowserEmulationVersion());
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ie)) key.SetValue("svcVersion", "11.0.9600.19180");
            Assert.True(sys.SetBrowserEmulationVersion());
            Assert.Equal(SYSCHECK.BrowserEmulationVersion.Version11, sys.GetBrowserEmulationVersion());
            // Setting Default removes this program's value, so emulation no longer counts as set.
            Assert.True(sys.SetBrowserEmulationVersion(SYSCHECK.BrowserEmulationVersion.Default));
            Assert.False(sys.IsBrowserEmulationSet());
        }
        finally { undo(); undoIe(); }
    }

    [Theory]
    [InlineData(null, null, null, null, "_NONE", 0)]
    [InlineData("Windows 10 Pro", "4.8.04084", 528040, null, "Windows 10 Pro_4.8.04084_528040", 0)]
    [InlineData("Windows 7", null, null, "4.0.30319", "Windows 7_4.0.30319", 0)]
    [InlineData("Windows 7", "4.8.04084", null, null, "Windows 7_4.8.04084", 2)]
    public void FrameworkInformationNamesTheSystemAndItsFramework(string os, string full, object release, string client, string expected, int logged)
    {
        Shop.Reset();
        string[] paths = { @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4.0\Client" };
        Action[] undo = paths.Select(p => Keep(Registry.LocalMachine, p)).ToArray();
        try
        {
            foreach (string p in paths) Registry.LocalMachine.DeleteSubKeyTree(p, false);
            // Each row names a key index, a value name and a value, and null values are not
            // written; missing keys give "_NONE", the parts are joined with underscores, and the
            // client version is used when the full version is absent.
            object[][] values = { new object[] { 0, "ProductName", os }, new object[] { 1, "Version", full }, new object[] { 1, "Release", release }, new object[] { 2, "Version", client } };
            foreach (object[] v in values.Where(v => v[2] != null))
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(paths[(int)v[0]])) key.SetValue((string)v[1], v[2]);
            Assert.Equal(expected, new SYSCHECK().GetFrameWorkInformation());
            // A full version without a Release logs two entries.
            Assert.Equal(logged, Log().Length);
        }
        finally { foreach (Action a in undo) a(); }
    }
}
