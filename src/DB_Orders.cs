using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    /// <summary>
    /// The order (quote, purchase order, delivery note) being sent, and its row in the Orders table of
    /// the shop database that DBCONN_Helper holds.
    /// </summary>
    public static class DB_Orders
    {
        public static long ORD_KEYINDEX { get; set; }
        public static string ORD_ADATE { get; set; }

        public static DataTable Get_Data(long keyindex)
        {
            DataTable dt = new DataTable("Orders");
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = DBCONN_Helper.mdbconn.Oledbconn;
            comm.CommandText = "select * from Orders where keyindex=@keyindex";
            comm.Parameters.AddWithValue("@keyindex", keyindex);
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            adapter.SelectCommand = comm;
            adapter.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Writes every column of the row back to the Orders row with its keyindex.
        /// </summary>
        public static bool Update(DataRow row)
        {
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = DBCONN_Helper.mdbconn.Oledbconn;
            string set = "";
            foreach (DataColumn column in row.Table.Columns)
            {
                if (column.ColumnName == "num" || column.ColumnName == "keyindex") continue;
                set += (set == "" ? "" : ",") + "[" + column.ColumnName + "]=@" + column.ColumnName;
                comm.Parameters.AddWithValue("@" + column.ColumnName, row[column]);
            }
            comm.Parameters.AddWithValue("@keyindex", row["keyindex"]);
            comm.CommandText = "update Orders set " + set + " where keyindex=@keyindex";
            return comm.ExecuteNonQuery() > 0;
        }
    }
}
