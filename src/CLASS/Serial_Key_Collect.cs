using System.Data;

namespace selvalin.CLASS
{
    /// <summary>
    /// Whether the serial of this shop is tied to a web id, from the Admin data, and the registration
    /// of one with the maker.
    /// </summary>
    public class Serial_Key_Collect
    {
        private string serial = "";
        private string webId = "";

        /// <summary>
        /// True when the Admin data holds no web id, so the alert asks for one.
        /// </summary>
        public bool isShowWebId;

        public Serial_Key_Collect(DataTable admin)
        {
            if (admin.Rows.Count > 0)
            {
                serial = admin.Rows[0]["serial"].ToString();
                webId = admin.Rows[0]["web_id"].ToString().Trim();
            }
            isShowWebId = webId == "";
        }

        /// <summary>
        /// True when the shop's serial already has its user: a web id is stored with it.
        /// </summary>
        public bool checkCdKeyUserDB()
        {
            return webId != "";
        }

        public void collect_webid_update(string webId)
        {
            CallApiService.UpdateWebId(serial, webId);
        }
    }
}
