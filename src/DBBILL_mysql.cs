using System;
using System.Collections.Generic;
using System.Configuration;
using MySqlConnector;

namespace selvalin
{
    /// <summary>
    /// The maker's billing database (MySQL), reached with the DBBILL connection string of the
    /// program's config file.
    /// </summary>
    public class DBBILL_mysql
    {
        private DBCONN Dbconn;

        public DBBILL_mysql(DBCONN Dbconn)
        {
            this.Dbconn = Dbconn;
        }

        /// <summary>
        /// The data-backup service periods of the web id, oldest first, as "start~end" days; null when
        /// the id has none. A failed connection or query is logged and thrown on.
        /// </summary>
        public string[] GetDatabackupServicePeriod(string webId)
        {
            List<string> periods = new List<string>();
            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["DBBILL"].ConnectionString))
                {
                    conn.Open();
                    MySqlCommand comm = new MySqlCommand("SELECT start_date, end_date FROM backup_service WHERE web_id=@web_id ORDER BY start_date", conn);
                    comm.Parameters.AddWithValue("@web_id", webId);
                    using (MySqlDataReader reader = comm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            periods.Add(reader.GetDateTime(0).ToString("yyyy-MM-dd") + "~" + reader.GetDateTime(1).ToString("yyyy-MM-dd"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Dbconn.exception(ex.ToString());
                throw;
            }
            return periods.Count == 0 ? null : periods.ToArray();
        }
    }
}
