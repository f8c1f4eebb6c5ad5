using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selvalin;
using Xunit;

// The program keeps its files beside its executable (Application.StartupPath), which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's folder as the tests find it, and a fresh shop in it.
/// </summary>
static class Shop
{
    public static string Dir { get { return Application.StartupPath; } }

    public static string PathOf(string name) { return Path.Combine(Dir, name); }

    /// <summary>
    /// Puts a copy of the shipped database in Data/office.mdb beside the program, without probe.xml,
    /// config.xml or err.log, and opens it as the main window does.
    /// </summary>
    public static DBCONN Open()
    {
        Reset();
        DBCONN db = new DBCONN(false);
        DBCONN_Helper.mdbconn = db;
        return db;
    }

    public static void Reset()
    {
        foreach (string name in new[] { "probe.xml", "config.xml", "err.log" })
            File.Delete(PathOf(name));
        Directory.CreateDirectory(PathOf("Data"));
        File.Delete(PathOf("Data/office.mdb"));
        string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Shop).Assembly.CodeBase).LocalPath), "Data", "shipped.mdb");
        File.Copy(shipped, PathOf("Data/office.mdb"));
    }

    public static string ErrLog { get { return File.Exists(PathOf("err.log")) ? File.ReadAllText(PathOf("err.log")) : ""; } }

    // The program's OLE DB command type (this project also sees the framework's type of that name).
    static T New<T>(T like) where T : new() { return new T(); }

    /// <summary>
    /// Runs sql on the shop's connection with values bound in order, for rows the program has no call to write.
    /// </summary>
    public static void Sql(DBCONN db, string sql, params object[] values)
    {
        var command = New(db.public_adapter.SelectCommand);
        command.Connection = db.Oledbconn;
        command.CommandText = sql;
        foreach (object v in values) command.Parameters.AddWithValue("?", v);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Runs call in an app domain whose config file sends ApiBaseAddress (or the setting key) to address; gives back
    /// what call left there under "result". data is handed in under "data".
    /// </summary>
    public static object WithApiAt(string address, CrossAppDomainDelegate call, object data = null, string key = "ApiBaseAddress")
    {
        string config = Path.GetTempFileName();
        File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
            .Replace(ConfigurationManager.AppSettings[key], address));
        AppDomain domain = AppDomain.CreateDomain("api", null,
            new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
        try
        {
            domain.SetData("data", data);
            domain.DoCallBack(call);
            return domain.GetData("result");
        }
        finally
        {
            AppDomain.Unload(domain);
            File.Delete(config);
        }
    }
}

/// <summary>
/// Runs code that may show modal dialogs (message boxes, forms) and answers each one as it appears.
/// </summary>
static class Dialogs
{
    /// <summary>
    /// Runs action on this thread; every form that opens meanwhile is handed to answer (default: close
    /// it). Returns the text of each form that appeared, with its labels' text.
    /// </summary>
    public static List<string> Answer(Action action, Action<Form> answer = null)
    {
        List<string> seen = new List<string>();
        HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        HashSet<Form> handled = new HashSet<Form>();
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (before.Contains(f) || handled.Contains(f) || !f.Visible) continue;
                handled.Add(f);
                seen.Add(f.Text + "|" + string.Join("|", Texts(f)));
                // Answered from the message loop, not inside the tick, so a dialog the answer opens is answered too.
                f.BeginInvoke((Action)(() => { if (answer != null) answer(f); else f.Close(); }));
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    /// <summary>
    /// Raises a control's event through its protected On... method, as a user's action would.
    /// </summary>
    public static void Raise(Control control, string method, EventArgs e)
    {
        control.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { e });
    }

    static IEnumerable<string> Texts(Control c)
    {
        foreach (Control child in c.Controls)
        {
            if (child.Text != "") yield return child.Text;
            foreach (string t in Texts(child)) yield return t;
        }
    }
}
