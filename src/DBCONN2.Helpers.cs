using System;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    /// <summary>
    /// Report queries over the shop database that the given DBCONN has open; they run on a command of
    /// their own on its connection.
    /// </summary>
    public partial class DBCONN2
    {
        private DBCONN Dbconn;
        private OleDbCommand Oledbcomm;
        private OleDbDataReader Oledbreader;
        private DataTable dt;

        public DBCONN2(DBCONN dbconn)
        {
            Dbconn = dbconn;
            Oledbcomm = new OleDbCommand();
            Oledbcomm.Connection = dbconn.Oledbconn;
        }

        /// <summary>
        /// Reloads probe.xml, so the money text follows the current decimal settings.
        /// </summary>
        private void xml_load()
        {
            Dbconn.xml_setting();
        }

        /// <summary>
        /// WHERE text for ranges: names[i] lies between values[2i] and values[2i+1]; an empty value
        /// leaves that end open, so an empty pair adds nothing. When first_date is set, names[0] is a
        /// date column and its pair covers whole days. The values are bound as parameters.
        /// </summary>
        private string Diagram_where_pra(string[] names, string[] values, bool first_date)
        {
            string where = "1=1";
            Oledbcomm.Parameters.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                for (int end = 0; end < 2; end++)
                {
                    string value = values[i * 2 + end];
                    if (value == null || value == "") continue;
                    where += " AND " + names[i] + (end == 0 ? ">=" : "<=") + "?";
                    if (first_date && i == 0)
                    {
                        DateTime day = Convert.ToDateTime(value);
                        Oledbcomm.Parameters.AddWithValue("@p" + Oledbcomm.Parameters.Count, end == 0 ? make_start(day, "day") : make_end(day, "day"));
                    }
                    else
                        Oledbcomm.Parameters.AddWithValue("@p" + Oledbcomm.Parameters.Count, value);
                }
            }
            return where;
        }

        /// <summary>
        /// The first moment of the period ("day") that holds date.
        /// </summary>
        private DateTime make_start(DateTime date, string period)
        {
            return date.Date;
        }

        /// <summary>
        /// The last second of the period ("day") that holds date.
        /// </summary>
        private DateTime make_end(DateTime date, string period)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>
        /// The kind of a payment by its Call.call_type code: cash, bank, bill or card.
        /// </summary>
        private string Convert_call_type(string call_type)
        {
            switch (call_type)
            {
                case "1":
                case "2":
                    return "현금";
                case "11":
                case "12":
                case "13":
                case "14":
                case "15":
                    return "통장";
                case "21":
                case "22":
                case "23":
                    return "어음";
                case "31":
                case "32":
                    return "카드";
            }
            return "";
        }

        private long ConvertInt64(object value)
        {
            return Dbconn.ConvertInt64(value);
        }

        private string com_clong(string value, bool price)
        {
            return Dbconn.com_clong(value, price);
        }

        private void exception(string text)
        {
            Dbconn.exception(text);
        }
    }
}
