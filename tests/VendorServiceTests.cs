// Needs the servers stubs/start-services.sh starts: MariaDB holding stubs/vendor-db.sql, stubs/vendor-api.py at
// ApiBaseAddress, the FTP stand-in on port 2100 serving /tmp/selvalin-ftp (upload.example, fax.example -> 127.0.0.1).
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using selvalin;
using selvalin.CLASS;
using Xunit;

public class VendorServiceTests
{
    /// <summary>
    /// Loopback port 9. Requests there are expected to fail with a connection error, which the
    /// sender-number test finds as WebException in err.log.
    /// </summary>
    const string NoServer = "http://127.0.0.1:9/";
    const string FtpRoot = "/tmp/selvalin-ftp";

    static JArray Kept(string name)
    {
        // The stub API's list at ApiBaseAddress plus name, such as "email" or "webid", is read as
        // UTF-8 so Korean fields compare exactly.
        using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            return JArray.Parse(client.DownloadString(ConfigurationManager.AppSettings["ApiBaseAddress"] + name));
    }

    /// <summary>
    /// Runs call in an app domain whose config file sends ApiBaseAddress to a port nobody listens on (call captures
    /// nothing); gives its result as text.
    /// </summary>
    static string WithNoServer(Func<object> call)
    {
        // The outer lambda reads call from domain data instead of capturing it, so DoCallBack gets
        // a delegate with no closure object. "" + turns a null result into an empty string.
        return (string)Shop.WithApiAt(NoServer, () => AppDomain.CurrentDomain.SetData("result", "" + ((Func<object>)AppDomain.CurrentDomain.GetData("data"))()), call);
    }

    static void NewOrder(long keyindex)
    {
        // Inserts an order with this keyindex, then sets the static order key, date and WebID. The
        // tests expect these values in the mail request the server keeps.
        Assert.True(Shop.Open().ExcuteNonQuery("insert into Orders (keyindex, otitle) values (" + keyindex + ", '견적')"));
        DB_Orders.ORD_KEYINDEX = keyindex;
        DB_Orders.ORD_ADATE = "2024-05-02";
        SelvaLin_Common.WebID = "hong01";
    }

    [Fact]
    public void SenderNumbersAreTheServersForTheWebId()
    {
        Shop.Open();
        Assert.Equal(new[] { "02-123-4567", "010-1111-2222" }, CallApiService.LoadSendNumberList("hong01").Select(p => p.call_no));
        Assert.Equal(new[] { "031-765-4321" }, CallApiService.LoadSendNumberList("kim02").Select(p => p.call_no));
        // An unknown web id gives an empty list. Only an unreachable server gives null, and its
        // exception is logged.
        Assert.Empty(CallApiService.LoadSendNumberList("nobody"));
        Assert.Equal("null", WithNoServer(() => CallApiService.LoadSendNumberList("hong01") ?? (object)"null"));
        Assert.Contains("WebException", Shop.ErrLog);
    }

    [Theory]
    [InlineData("견적서", 1, "mail_snd_stat", "mail_rcv_yn", "mail_snd_stat_2")]
    [InlineData("발주서", 2, "mail_snd_stat", "mail_rcv_yn", "mail_snd_stat_2")]
    [InlineData("납품서", 3, "mail_snd_stat_2", "mail_rcv_yn_2", "mail_snd_stat")]
    [InlineData("급여명세서", 4, "mail_snd_stat_2", "mail_rcv_yn_2", "mail_snd_stat")]
    public void MailRequestIsKeptByTheServerAndMarksTheOrder(string kind, int sndGb, string stat, string rcv, string untouched)
    {
        NewOrder(7);
        // The generated file name picks this test's request out of everything the stub server
        // keeps.
        string file = clsEasyFax.Ret_Fax_FileName("hong01", "pdf");
        // For example, the third row sends snd_gb 3, marks mail_snd_stat_2 "03" and mail_rcv_yn_2
        // "N", and leaves mail_snd_stat null. The first two kinds mark the unsuffixed columns
        // instead.
        Assert.True(clsEasyFax.DB_Mail_Send(kind, "이지판매상회", "샘플매출처", "sample@example.com", "sale@example.com", file));
        JToken sent = Kept("email").Single(e => (string)e["file_name"] == file);
        Assert.Equal(new object[] { sndGb, 7L, "2024-05-02", "hong01", "이지판매상회", "sale@example.com" },
            new object[] { (int)sent["snd_gb"], (long)sent["ord_keyindex"], (string)sent["ord_adate"], (string)sent["webid"], (string)sent["snd_nm"], (string)sent["res_mail"] });
        DataRow order = DB_Orders.Get_Data(7).Rows[0];
        Assert.Equal(new object[] { "03", "N", DBNull.Value, "견적" }, new[] { order[stat], order[rcv], order[untouched], order["otitle"] });
    }

    [Fact]
    public void MailRequestNotAcceptedLeavesTheOrderUnmarked()
    {
        // Runs in the no-server domain, so that domain opens its own database. The refused send
        // returns False, and the untouched DBNull status concatenates as empty, giving "False|".
        Assert.Equal("False|", WithNoServer(() =>
        {
            NewOrder(8);
            return clsEasyFax.DB_Mail_Send("견적서", "이지판매상회", "샘플매출처", "sample@example.com", "sale@example.com", "x.pdf")
                + "|" + DB_Orders.Get_Data(8).Rows[0]["mail_snd_stat"];
        }));
    }

    [Fact]
    public void WebIdRegistrationIsKeptByTheServer()
    {
        DataTable admin = Shop.Open().GetAdminData();
        // The serial is changed only in the in-memory row handed to Serial_Key_Collect. The server
        // must keep it paired with the new web id.
        admin.Rows[0]["serial"] = "shop-serial";
        string webId = "w" + Guid.NewGuid().ToString("N").Substring(0, 10);
        new Serial_Key_Collect(admin).collect_webid_update(webId);
        JToken kept = Kept("webid").Single(w => (string)w["webid"] == webId);
        Assert.Equal(new[] { "shop-serial", webId }, new[] { (string)kept["serial"], (string)kept["webid"] });
    }

    [Fact]
    public void BackupServicePeriodsComeFromTheBillingDatabase()
    {
        DBBILL_mysql bill = new DBBILL_mysql(Shop.Open());
        // Periods come from the MariaDB billing stub in order. An unknown web id gives null, not
        // an empty array.
        Assert.Equal(new[] { "2023-03-01~2024-02-29", "2024-03-01~2025-02-28" }, bill.GetDatabackupServicePeriod("hong01"));
        Assert.Null(bill.GetDatabackupServicePeriod("nobody"));
    }

    [Theory]
    [InlineData(FtpType.Mail, "upload/mail_send/file")]
    [InlineData(FtpType.Salary, "upload/mail_send/file/salary")]
    [InlineData(FtpType.Fax, "fax/j_uds_all-2.0.0.6/spool")]
    public void UploadLandsInTheFolderOfItsBranch(FtpType type, string folder)
    {
        Shop.Open();
        string name = clsEasyFax.Ret_Fax_FileName("hong01", ".pdf");
        // The file is written in the working directory with its branch name as content, so the
        // copy under FtpRoot shows which branch took it.
        File.WriteAllText(name, type.ToString());
        try
        {
            Assert.Equal(name, clsEasyFax.FtpUpload(name, type));
            Assert.Equal(type.ToString(), File.ReadAllText(Path.Combine(FtpRoot, folder, name)));
        }
        finally { File.Delete(name); }
    }

    [Fact]
    public void UploadNotAcceptedShowsTheFailureAndGivesNothing()
    {
        Shop.Open();
        // A name containing a folder is not accepted by the server. One dialog appears and the
        // call returns an empty string.
        Directory.CreateDirectory("no-such-folder");
        File.WriteAllText("no-such-folder/x.pdf", "x");
        string got = null;
        try { Assert.Single(Dialogs.Answer(() => got = clsEasyFax.FtpUpload("no-such-folder/x.pdf", FtpType.Fax))); }
        finally { Directory.Delete("no-such-folder", true); }
        Assert.Equal("", got);
        // The server's account comes from the config file: another password there is refused.
        Assert.Equal("|1", Shop.WithApiAt("not-the-password", () =>
        {
            Shop.Open();
            File.WriteAllText("x.pdf", "x");
            string sent = null;
            int shown = Dialogs.Answer(() => sent = clsEasyFax.FtpUpload("x.pdf", FtpType.Fax)).Count;
            File.Delete("x.pdf");
            AppDomain.CurrentDomain.SetData("result", sent + "|" + shown);
        }, null, "FaxFtpPassword"));
    }

    [Fact]
    public void WebPagesOpenThroughExplorer()
    {
        // Both the picture click on frmEND and its link click should log the same address.
        string log = Path.GetFullPath("explorer-vendor.log");
        File.Delete(log);
        Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
        try
        {
            Shop.Open();
            using (frmEND end = new frmEND())
            {
                Dialogs.Raise(end.Controls.Find("picbox", true)[0], "OnClick", EventArgs.Empty);
                LinkLabel link = (LinkLabel)end.Controls.Find("Link_relation", true)[0];
                Dialogs.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
            }
            string[] expected = { "https://www.vendor.example/html/04/02.php", "https://www.vendor.example/html/04/02.php" };
            // Polls up to 100 times at 100 ms until the log holds both lines. The finally block
            // clears EXPLORER_LOG so later tests start without it.
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < expected.Length); i++) Thread.Sleep(100);
            Assert.Equal(expected, File.ReadAllLines(log));
        }
        finally { Environment.SetEnvironmentVariable("EXPLORER_LOG", null); }
    }
}
