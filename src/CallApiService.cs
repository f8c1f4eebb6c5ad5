using System;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace selvalin
{
    /// <summary>
    /// Client of the maker's web API (sender numbers, e-mail send requests, web-id registration); the
    /// base address is the ApiBaseAddress setting of the program's config file.
    /// </summary>
    public static class CallApiService
    {
        private static WebClient Client()
        {
            WebClient client = new WebClient();
            client.BaseAddress = ConfigurationManager.AppSettings["ApiBaseAddress"];
            client.Encoding = Encoding.UTF8;
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            return client;
        }

        private static void Post(string path, object body)
        {
            using (WebClient client = Client())
            {
                client.UploadString(path, JsonConvert.SerializeObject(body));
            }
        }

        /// <summary>
        /// The sender numbers registered for the web id, in the server's order; null when the server
        /// can't be reached or answers with an error (logged).
        /// </summary>
        public static PhoneList[] LoadSendNumberList(string webId)
        {
            try
            {
                using (WebClient client = Client())
                {
                    return JsonConvert.DeserializeObject<PhoneList[]>(client.DownloadString("sendnumbers?webid=" + Uri.EscapeDataString(webId)));
                }
            }
            catch (Exception ex)
            {
                SelvaLin_Common.exception(ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Hands a mail request to the server; throws when it is not accepted.
        /// </summary>
        public static void SendEmail(ClsSendEmail email)
        {
            Post("email", email);
        }

        /// <summary>
        /// Tells the server which web id the serial of this program belongs to; throws when it is not
        /// accepted.
        /// </summary>
        public static void UpdateWebId(string serial, string webId)
        {
            Post("webid", new { serial = serial, webid = webId });
        }
    }

    public class PhoneList
    {
        public string call_no { get; set; }
    }
}
