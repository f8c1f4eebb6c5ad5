/*
 * Sends documents out by FTP and through a mail API call, and looks up the Office and Admin data
 * those sends need. FtpUpload uses FtpType and the app settings to pick a server, folder and
 * credentials, wrapped in an FtpConn. It uploads the file and returns its path, or an empty string
 * on failure. Ret_Fax_FileName builds a unique upload name. DB_Mail_Send fills a ClsSendEmail from
 * the static DB_Orders state, sends it, then marks the order row's mail status. Queries and most
 * error logging go through the shared DBCONN_Helper.mdbconn, which has to be assigned before any
 * of these run.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Configuration;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;

namespace selvalin
{
    /// <summary>
    /// cytelin 이팩스 용도..
    /// 전역 함수 호출 부....
    /// </summary>
    public static class clsEasyFax
    {
        /// <summary>
        /// SelvaLin_Common.WebID reads and writes this same property instead of storing its own
        /// value.
        /// </summary>
        public static string WebID { get; set; }
        /// <summary>
        /// 퓨트 파일 업로드
        /// </summary>
        /// <param name="inputFile">파일명(경로포함)</param>
        /// <param name="ftpType">1 이멜,0 이,2 급여</param>
        public static string FtpUpload(string inputFile,FtpType ftpType)
        {
            // inputFile is both the local path read below and the name appended to the remote
            // folder URL. The Uri is built outside the try, so a malformed path throws to the
            // caller instead of returning an empty string.
            FtpConn ftpConnInfo;

            if(ftpType == FtpType.Mail)
            {
                ftpConnInfo = new FtpConn("ftp://upload.example:2100/mail_send/file/" + inputFile, ConfigurationManager.AppSettings["FtpUser"], ConfigurationManager.AppSettings["FtpPassword"]);
            }
            else if (ftpType == FtpType.Salary)
            {
                ftpConnInfo = new FtpConn("ftp://upload.example:2100/mail_send/file/salary/" + inputFile, ConfigurationManager.AppSettings["FtpUser"], ConfigurationManager.AppSettings["FtpPassword"]);
            }
            else
            {
                ftpConnInfo = new FtpConn("ftp://fax.example:2100/j_uds_all-2.0.0.6/spool/" + inputFile, ConfigurationManager.AppSettings["FaxFtpUser"], ConfigurationManager.AppSettings["FaxFtpPassword"]);
            }

            // The branches above always assign ftpConnInfo, so in practice this returns an empty
            // string only when the built URI's scheme is not ftp.
            if (ftpConnInfo == null || ftpConnInfo.FtpPath.Scheme != Uri.UriSchemeFtp)
            {
                return "";
            }
            bool bRetry = true;
            int nCnt = 0;
            try
            {
                while (bRetry)
                {
                    // A new request is created on each pass because a WebRequest can be sent only
                    // once.
                    FtpWebRequest clsRequest = (FtpWebRequest)WebRequest.Create(ftpConnInfo.FtpPath);
                    clsRequest.EnableSsl = false;
                    clsRequest.UsePassive = true;
                    clsRequest.UseBinary = true;
                    clsRequest.Method = WebRequestMethods.Ftp.UploadFile;
                    clsRequest.Credentials = new NetworkCredential(ftpConnInfo.FtpUser, ftpConnInfo.FtpPwd);
                    // 파일을 읽어 Byte형태로 변환
                    byte[] bFile = File.ReadAllBytes(inputFile);
                    clsRequest.ContentLength = bFile.Length;

                    // 파일 전송
                    using (Stream clsStream = clsRequest.GetRequestStream())
                        clsStream.Write(bFile, 0, bFile.Length);

                    // GetResponse completes the transfer; a status text containing "Transfer"
                    // counts as a finished upload and leaves the loop.
                    using (FtpWebResponse clsResponse = (FtpWebResponse)clsRequest.GetResponse())
                    {
                        if (clsResponse.StatusDescription.IndexOf("Transfer") > -1)
                        {
                            break;
                        }
                        else
                            bRetry = false;
                    }
                    nCnt += 1;
                    if (nCnt > 4)
                    {
                        MessageBox.Show(string.Format("{0} 전송 실패하였습니다.\\n\\r네트워크 방화벽, 인터넷회선이 불안합니다. \\r\\r잠시후 다시 실행해 주세요.", ftpType == FtpType.Fax ? "FAX" : "Email"));
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing local file or a WebException from the server, is
                // logged, shown to the user and reported to the caller as an empty string.
                DBCONN_Helper.mdbconn.exception(ex.ToString());
                MessageBox.Show(string.Format("{0} 전송 실패하였습니다.\\n\\r네트워크 방화벽, 인터넷회선이 불안합니다. \\r\\r잠시후 다시 실행해 주세요.", ftpType == FtpType.Fax ? "FAX" : "Email"));
                return "";
            }
            // When no exception occurred, the caller gets back the same string it passed in.
            return inputFile;
        }
        /// <summary>
        /// 이팩스 파일명...
        /// </summary>
        /// <param name="WebID"></param>
        /// <param name="extension">확장자명</param>
        /// <returns></returns>
        public static string Ret_Fax_FileName(string WebID,string extension)
        {
            // Produces WebID, an underscore, the Guid in N format (32 hex digits, no hyphens), a
            // dot only when extension lacks one, then the extension. For example, "abc" with
            // either "pdf" or ".pdf" gives "abc_" plus 32 hex digits plus ".pdf". The WebID
            // parameter, not the static property, is used. An empty or null extension throws in
            // Substring.
            return string.Format("{0}_{1:N}{3}{2}", WebID, Guid.NewGuid(),extension,extension.Substring(0,1) != "." ? "." : "");
        }

        public static bool DB_Mail_Send(string strType,string sendName,string receiveName,string sendMail,string receiveMail,string SendFileName)
        {
            // Maps the document kind to the API's send code: quotation 1, purchase order 2,
            // delivery note 3, pay slip 4. Any other text keeps the default 1.
            int send_type = 1;
            switch(strType)
            {
                case "견적서":
                    send_type = 1;
                    break;
                case "발주서":
                    send_type = 2;
                    break;
                case "납품서":
                    send_type = 3;
                    break;
                case "급여명세서":
                    send_type = 4;
                    break;
            }
            try
            {
                ClsSendEmail clsEmail = new ClsSendEmail();
                clsEmail.file_name = SendFileName;
                // The order key and date come from static DB_Orders state, so the mail describes
                // whichever order DB_Orders currently holds.
                clsEmail.ord_keyindex = DB_Orders.ORD_KEYINDEX;
                clsEmail.ord_adate = DB_Orders.ORD_ADATE;
                clsEmail.webid = SelvaLin_Common.WebID;
                clsEmail.snd_nm = sendName;
                clsEmail.res_nm = receiveName;
                clsEmail.snd_mail = sendMail;
                clsEmail.res_mail = receiveMail;
                clsEmail.snd_gb = send_type;
                clsEmail.mail_subject = "";
                clsEmail.mail_message = "";
                // The send call runs before the order row is touched, so a later failure in
                // Get_Data or Update returns false even though the send call already returned.
                CallApiService.SendEmail(clsEmail);

                DataTable dt = DB_Orders.Get_Data(DB_Orders.ORD_KEYINDEX);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow datarow = dt.Rows[0];
                    // Quotations and purchase orders keep their mail state in the first column
                    // pair. Every other kind, including pay slips and unknown types, uses the _2
                    // pair. Both cases write status "03" and receive flag "N".
                    if(strType == "견적서" || strType == "발주서")
                    {
                        datarow["mail_snd_stat"] = "03";
                        datarow["mail_rcv_yn"] = "N";
                    }
                    else
                    {
                        datarow["mail_snd_stat_2"] = "03";
                        datarow["mail_rcv_yn_2"] = "N";
                    }
                    DB_Orders.Update(datarow);
                }
            }
            catch(Exception ex)
            {
                // Errors from the send or the update are logged through the DB connection and
                // become false.
                DBCONN_Helper.mdbconn.exception(ex.ToString());
                return false;
            }
            return true; 
        }
        /// <summary>
        /// Base Office query. The always-true "1 = 1" lets every filter append with a plain AND,
        /// and the trailing line break keeps the appended text separated from "where 1 = 1".
        /// </summary>
        static string strOfficeFrom = @"
                    select 
                        num 
                        ,ocode AS 거래처코드 
                        ,onames AS 거래처명
                        ,ophone AS 전화번호
                        ,oname AS 이름
                        ,ofax  AS 팩스번호
                        ,oemail AS 메일주소
                    from Office where 1 = 1 
                ";
        public static DataTable Get_Office(string str, string type = "",int use_type = 2)
        {
            DataTable dt = new DataTable("Office");
            try
            {
                string sql = strOfficeFrom;

                // The search text is matched anywhere in the concatenation of code, names, contact
                // name and phone. Single quotes are doubled so the text stays inside the SQL
                // literal. A null str passes this test but becomes an empty pattern, which matches
                // every row.
                if (str != "")
                {
                    sql += " AND ocode+onames+onames+oname+ophone like '%" + (str ?? "").Replace("'", "''") + "%' ";
                }

                // 매입 (purchase) keeps otype 1 and 3, and 매출 (sales) keeps 2, 3 and 4. Any other
                // type adds no otype filter.
                if (type == "매입")
                {
                    sql += " AND otype in (1,3) ";
                }
                else if (type == "매출")
                {
                    sql += " AND otype in (2,3,4) ";
                }

                // The default 2 means no use_type filter; for example, use_type 1 appends
                // use_type='1'.
                if (use_type != 2)
                {
                    sql += " AND use_type='" + use_type + "' ";
                }

                sql += " Order by ocode,onames";

                dt = DBCONN_Helper.mdbconn.ExcuteQuery(sql);
            }
            catch (Exception ex)
            {
                DBCONN_Helper.mdbconn.exception(ex.ToString());
            }
            // On a query error the exception is logged and the empty table named Office created
            // above is returned.
            return dt;
        }
        public static DataTable Get_Office(long num)
        {
            // This overload has no error handling, so a query failure propagates to the caller.
            string sql = strOfficeFrom + "AND num = " + num;
            return DBCONN_Helper.mdbconn.ExcuteQuery(sql);
        }

        public static string Get_Admin_Fax()
        {
            try
            {
                // If the query or the ToString call throws, the error is logged and an empty
                // string is returned.
                return DBCONN_Helper.mdbconn.ExcuteScalar("select fax from Admin").ToString();
            }
            catch (Exception ex)
            {
                DBCONN_Helper.mdbconn.exception(ex.ToString());
            }
            return "";
        }
        public static DataTable Get_Admin_Mail()
        {
            string sql = @"
                    select 
                        company_name AS 사업장명
                        , email AS 메일주소
                    from Admin
                ";
            // The aliases give the columns Korean captions for business name and mail address;
            // errors are not caught here.
            return DBCONN_Helper.mdbconn.ExcuteQuery(sql);
        }

        public static long File_Length(string fileName)
        {
            long length = 0;
            // The size is read from an opened stream, so a missing or locked file throws to the
            // caller.
            using (FileStream fs = File.OpenRead(fileName))
            {
                length = fs.Length;
            }
            return length;
        }

        public static bool IsValidEmail(string email)
        {
            return Regex.IsMatch(email, @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?", RegexOptions.IgnoreCase);
        }

        public static bool File_Del(string fileName)
        {
            FileInfo f = new FileInfo(fileName);
            // Deletes the path as given, then also a file of that name under the application
            // folder, so a relative name present in both places is removed from both. Only
            // IOException is caught and logged as false; other exceptions reach the caller.
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch(IOException ex)
                {
                    SelvaLin_Common.exception(ex.ToString());
                    return false;
                }
            }

            f = new FileInfo(Application.StartupPath + "\\" + fileName);
            if (f.Exists)
            {
                try 
                {
                    f.Delete();
                }
                catch(IOException ex)
                {
                    SelvaLin_Common.exception(ex.ToString());
                    return false;
                }
            }

            // Also true when neither file existed.
            return true;
        }
    }

    public class FtpConn
    {
        /// <summary>
        /// The Uri is built immediately, so a malformed path throws here, before any connection is
        /// attempted.
        /// </summary>
        public FtpConn(string strPath, string strUser, string strPwd)
        {
            FtpPath = new Uri(strPath);
            FtpUser = strUser;
            FtpPwd = strPwd;
        }

        public Uri FtpPath { get; }
        public string FtpUser { get; }
        public string FtpPwd { get; }
    }

    /// <summary>
    /// 이멜 전송용
    /// </summary>
    public class ClsSendEmail
    {
        public long ord_keyindex { get; set; }
        public string ord_adate { get; set; }
        public string webid { get; set; }
        public string snd_nm { get; set; }
        public string snd_mail { get; set; }
        public string res_nm { get; set; }
        public string res_mail { get; set; }
        public string file_name { get; set; }
        /// <summary>
        /// Carries the 1 to 4 send code chosen in DB_Mail_Send; mail_subject and mail_message are
        /// sent empty there.
        /// </summary>
        public Int32 snd_gb { get; set; }
        public string mail_subject { get; set; }
        public string mail_message { get; set; }
    }

    /// <summary>
    /// Which FTP server and folder FtpUpload sends to; anything but Mail and Salary goes to the fax spool.
    /// </summary>
    public enum FtpType
    {
        Mail,
        Salary,
        Fax
    }
}
