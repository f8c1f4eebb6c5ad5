/*
 * Wraps one shared OLE DB command, adapter and reader in helpers that run SQL text, log failures
 * and manage a one-row marker dataset. Check_init_data decides whether the database still holds
 * that marker dataset, and Update_init_data and Delete_init_data act only when it does. Every
 * helper reuses the same Oledbcomm and overwrites its CommandText, so calls must not overlap.
 * Failures in the Excute helpers go to exception(), which appends them to err.log beside the
 * executable instead of throwing.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN
    {
        #region 초기 데이터 체크

        public bool Check_init_data()
        {
            try {
                DataTable tmp = Db_load_admin();

                // True only when Admin has exactly one row whose name and web_id equal the
                // literals and whose regdate falls on the marker date. Any mismatch or exception
                // gives false. A DBNull regdate becomes "", and Convert.ToDateTime("") throws, so
                // that case also gives false.
                if (tmp != null && tmp.Rows.Count == 1) {
                    if (tmp.Rows[0]["company_name"].ToString() == "이지판매상회" && tmp.Rows[0]["web_id"].ToString() == "easypanme") {
                        string regdt = Convert.ToDateTime(tmp.Rows[0]["regdate"].ToString()).ToString("yyyy-MM-dd");
                        string checkdt = "1990-01-01";
                        if(regdt == checkdt)
                            return true;
                    }
                } 
            }
            catch {
                return false;
            }

            return false;
        }

        public void Update_init_data()
        {
            // The date is taken once, so every table gets the same day even if the run crosses
            // midnight.
            string todt = DateTime.Now.ToString("yyyy-MM-dd");
            // The check runs only once, before any update. Admin is changed first, so afterwards
            // Check_init_data is false, and a later Delete_init_data does nothing. Nothing here is
            // caught: a failing statement stops the sequence and leaves the earlier tables already
            // changed.
            if(Check_init_data() == true)
            {
                Oledbcomm.CommandText = "Update Admin set regdate = cdate('" + todt + "') where regdate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "Update Appear set adate = cdate('" + todt + "') where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "Update BuySell set adate = cdate('" + todt + "') where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                // 거래내역 수정
                Oledbcomm.CommandText = "Update BuySell_products set bsdate = cdate('" + todt + "') where bsdate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();
                

                Oledbcomm.CommandText = "Update Last_price set adate = cdate('" + todt + "') where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "Update Call set cdate = cdate('" + todt + "') where cdate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                // 수불관리 
                Oledbcomm.CommandText = "Update Inout set adate = cdate('" + todt + "') where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                // 매출
                Oledbcomm.CommandText = "Update Supply set adate = cdate('" + todt + "') where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();
            }
        }
        public void Delete_init_data()
        {
            // Admin is never deleted here, so the check stays true after this runs.
            if (Check_init_data() == true)
            {
                Oledbcomm.CommandText = "delete from Office where odate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Products where pdate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Users where udate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                // Unlike the dated tables, Bom, Bank and Card are emptied completely.
                Oledbcomm.CommandText = "delete from Bom;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Bank;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Card;";
                Oledbcomm.ExecuteNonQuery();
                
                // 수금 지출
                Oledbcomm.CommandText = "delete from Appear where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                // Buysell 
                Oledbcomm.CommandText = "delete from BuySell where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();


                // 거래내역 수정
                Oledbcomm.CommandText = "delete from BuySell_products where bsdate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();


                Oledbcomm.CommandText = "delete from Last_price where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Call where cdate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();
                
                // 수불관리 
                Oledbcomm.CommandText = "delete from Inout where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();

                // 매출
                Oledbcomm.CommandText = "delete from Supply where adate = cdate('1990-01-01') ;";
                Oledbcomm.ExecuteNonQuery();
            }
        }
        #endregion

        #region Exception Methods.

        public void exception(string text)
        {
            try {
                DataSet ds = new DataSet();
                // The log is an XML DataSet. It is reloaded and rewritten whole on every call, so
                // the file grows with each entry.
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }
                // The table and column are created if absent, which covers a missing file or one
                // written in another shape.
                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }
                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }
                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + text;
                
                ds.Tables["log"].Rows.Add(dr);
                // The catch below swallows every error, including an unreadable err.log, so
                // logging never throws to the caller.
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {
            }
        }
        #endregion 

        #region Excute 계열 함수

        public bool ExcuteNonQuery(string qry)
        {
            
            int executedResult = 0;
            try
            {
                dt = new DataTable();
                
                Oledbcomm.CommandText = qry;
                
                executedResult = Oledbcomm.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
            // executedResult stays 0 when the command throws, so both errors and statements
            // affecting zero rows return false.
            if (executedResult <= 0)
                return false;

            return true;
        }

        public DataTable ExcuteQuery(string qry)
        {   
            try
            {
                // An open reader would block the adapter from using the shared connection, so it
                // is closed first.
                if (Oledbreader != null && !Oledbreader.IsClosed) Oledbreader.Close();

                dt = new DataTable();

                Oledbcomm.Connection = Oledbconn;
                Oledbcomm.CommandText = qry;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString() + "\n\r\n\r" + qry);
                // 현재 쿼리도 같이 보내서 찾기 쉽게 함.
                // 쿼리가 틀려도 오류가 나기 때문에 로그에서 찾아서 처리해 주면 됨.
            }
            // The same field dt is returned and replaced on each call. After an error it comes
            // back empty or only partly filled, so callers cannot tell a failure apart from a
            // query that found no rows.
            return dt;
        }

        
        public object ExcuteScalar(string qry)
        {
            object scalarResult = null;
            try
            {
                Oledbcomm.CommandText = qry;
                scalarResult = Oledbcomm.ExecuteScalar();
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            // A null result, an error or a value whose text is empty all come back as the boxed
            // int 0, never null.
            if (scalarResult != null && !string.IsNullOrEmpty(scalarResult.ToString()))
                return scalarResult;

            return 0;
        }
        #endregion

        /// <summary>
        /// Not wrapped in try: errors from Fill reach the caller instead of err.log.
        /// </summary>
        public DataTable GetAdminData()
        {
            Oledbcomm.CommandText = "SELECT company_name,president,serial,cate1,cate2,phone,fax,email,zipcode,address1,address2,web_id FROM Admin";
            DataTable ds = new DataTable("data");
            Oledbadapter.SelectCommand = Oledbcomm;
            Oledbadapter.Fill(ds);
            
            return ds;
        }
    }
}
