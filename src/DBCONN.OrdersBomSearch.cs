/*
 * Reads and writes an OLE DB database for order lists, order deletion, BOM stock entries, stock
 * restoration, autocomplete lookups and monthly salary lists. Every method drives the shared
 * Oledbcomm command and gets results through Oledbreader or Oledbadapter. Parameters are cleared
 * before new ones are added, because OLE DB binds them by position rather than by name. Several
 * methods reassign the shared dt field, and the BOM methods read the keyindex member, so keyindex
 * must be set before they run. Most methods pass errors to exception and then return whatever they
 * had built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace selvalin
{
    public partial class DBCONN
    {
        // 거래내역 조회
        public DataTable ord_load_list(string s_date, string e_date, int type, string o_num)
        {
            // Reassigns the shared dt field. The columns are created without a type, so every
            // value is stored as text and filled by hand below.
            dt = new DataTable("list");
            dt.Columns.Add("num");
            dt.Columns.Add("date");
            dt.Columns.Add("office");
            dt.Columns.Add("title");
            dt.Columns.Add("price");
            dt.Columns.Add("state");
            string atype = "";
            // A type of 1 keeps Appear_ord rows with a_type 2 or 4. Any other value, including 0,
            // keeps a_type 1 or 3.
            if (type == 1)
            {
                atype = " and a_type in (2,4)";
            }
            else
            {
                atype = " and a_type in (1,3)";
            }
            try
            {
                // Appear_ord is joined to Orders on num = keyindex, and Orders to Office on o_num.
                // An Appear_ord row with no matching order still comes back, with null office,
                // title, price and state.
                Oledbcomm.CommandText = "SELECT T.num,a_date,o_name AS office, S2.ti AS Title, ";
                Oledbcomm.CommandText += "S2.price AS Price,state FROM Appear_ord AS T ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN";
                Oledbcomm.CommandText += "(SELECT S2.keyindex,S2.o_num,O.name AS o_name,otitle AS ti, total_price AS price,state  ";
                Oledbcomm.CommandText += "FROM Orders AS S2 LEFT OUTER JOIN (SELECT O.num, onames AS name FROM Office AS O ";
                Oledbcomm.CommandText += " ) AS O ON(S2.o_num=O.num) ";
                Oledbcomm.CommandText += ")  AS S2 ON(T.num = S2.keyindex) ";
                // Parameters are added in the order their placeholders appear in the text:
                // @s_date, @e_date, then @o_num. This matters because OLE DB binds by position.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@s_date", s_date);
                Oledbcomm.Parameters.AddWithValue("@e_date", e_date);
                // cdate turns the date strings into Access dates before comparing. Both bounds are
                // inclusive.
                Oledbcomm.CommandText += "where a_date>=cdate(@s_date) and a_date<=cdate(@e_date)" + atype;
                // An empty o_num leaves all offices in. Otherwise o_num must parse as a whole
                // number; a FormatException jumps to the outer catch, and the table is returned
                // with columns but no rows.
                if (o_num != "")
                {
                    Oledbcomm.Parameters.AddWithValue("@o_num", Convert.ToInt64(o_num));
                    Oledbcomm.CommandText += " and S2.o_num=@o_num";
                }
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    // A failure in one row is reported and only that row is skipped. The loop goes
                    // on with the rows after it.
                    try
                    {
                        DataRow drow = dt.NewRow();
                        drow["num"] = Oledbreader["num"];
                        // The universal sortable format begins with yyyy-MM-dd, so the first 10
                        // characters are the date without the time. A null a_date makes
                        // GetDateTime throw, which drops that row.
                        drow["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        drow["office"] = Oledbreader["office"];
                        drow["title"] = Oledbreader["Title"];
                        drow["price"] = com_clong(Oledbreader["Price"].ToString(), true);
                        // Only a state of exactly "1" shows as O. Null, 0 and every other value
                        // show as X.
                        if (Oledbreader["state"].ToString() == "1")
                        {
                            drow["state"] = "O";
                        }
                        else
                        {
                            drow["state"] = "X";
                        }
                        dt.Rows.Add(drow);
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                // Closing the reader frees the shared command for the next query made through it.
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            // After a failure the caller still gets the table, holding the rows added before the
            // error.
            return dt;
        }

        // 거래내역 조회
        public DataTable ord_load_list_new(string s_date, string e_date, int type, string o_num)
        {
            // Builds the same list as ord_load_list, plus the office e-mail and the mail status
            // columns, a checks column, and rows sorted by num.
            dt = new DataTable("list");
            dt.Columns.Add("checks");
            dt.Columns.Add("num");
            dt.Columns.Add("date");
            dt.Columns.Add("office");
            dt.Columns.Add("oemail");
            dt.Columns.Add("title");
            dt.Columns.Add("price");
            dt.Columns.Add("state");
            dt.Columns.Add("mail_num");
            dt.Columns.Add("mail_snd_stat");
            dt.Columns.Add("mail_rcv_yn");

            // The _2 mail columns exist only for type 1. The same condition must guard the table
            // columns, the outer select list, the inner select list and the row copy, or the
            // reader lookups fail and every row is skipped.
            if (type == 1)
            {
                dt.Columns.Add("mail_num_2");
                dt.Columns.Add("mail_snd_stat_2");
                dt.Columns.Add("mail_rcv_yn_2");
            }


            string atype = "";
            if (type == 1)
            {
                atype = " and a_type in (2,4)";
            }
            else
            {
                atype = " and a_type in (1,3)";
            }
            try
            {
                // C is the Orders–Office subquery. Office, e-mail and mail fields are therefore
                // null for Appear_ord rows that have no order.
                Oledbcomm.CommandText = "SELECT A.num,A.a_date,C.o_name AS office, C.oemail, C.ti AS Title, C.price AS Price,  C.state";
                Oledbcomm.CommandText += ", C.mail_num, C.mail_snd_stat, C.mail_rcv_yn ";
                if (type == 1)
                {
                    Oledbcomm.CommandText += ", C.mail_num_2,  C.mail_snd_stat_2, C.mail_rcv_yn_2 ";
                }
                Oledbcomm.CommandText += "FROM Appear_ord AS A ";
                Oledbcomm.CommandText += "LEFT OUTER JOIN(SELECT B.keyindex,B.o_num,O.name AS o_name,O.oemail,otitle AS ti, total_price AS price,state";       
                Oledbcomm.CommandText += ", B.mail_num, B.mail_snd_stat, B.mail_rcv_yn ";
                if (type == 1)
                {
                    Oledbcomm.CommandText += ", B.mail_num_2,  B.mail_snd_stat_2, B.mail_rcv_yn_2 ";
                }
                Oledbcomm.CommandText += "FROM Orders AS B LEFT OUTER JOIN (SELECT O.num, onames AS name, O.oemail FROM Office AS O ";
                Oledbcomm.CommandText += " ) AS O ON(B.o_num=O.num) ";
                Oledbcomm.CommandText += ")  AS C ON(A.num = C.keyindex) ";
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@s_date", s_date);
                Oledbcomm.Parameters.AddWithValue("@e_date", e_date);
                Oledbcomm.CommandText += "where a_date>=cdate(@s_date) and a_date<=cdate(@e_date)" + atype;

                // With an office filter, rows without an order drop out, because their C.o_num is
                // null.
                if (o_num != "")
                {
                    Oledbcomm.Parameters.AddWithValue("@o_num", Convert.ToInt64(o_num));
                    Oledbcomm.CommandText += " and C.o_num=@o_num";
                }
                // Sorting by A.num gives a stable order that ord_load_list does not have.
                Oledbcomm.CommandText += " ORDER BY A.num ";
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        DataRow drow = dt.NewRow();
                        drow["num"] = Oledbreader["num"];
                        drow["date"] = Oledbreader.GetDateTime(1).ToString("u").Substring(0, 10);
                        drow["office"] = Oledbreader["office"];
                        drow["title"] = Oledbreader["Title"];
                        drow["price"] = com_clong(Oledbreader["Price"].ToString(), true);
                        if (Oledbreader["state"].ToString() == "1")
                        {
                            drow["state"] = "O";
                        }
                        else
                        {
                            drow["state"] = "X";
                        }
                        // checks starts as the text "0" for every row, since the column has no
                        // type.
                        drow["checks"] = "0";
                        drow["oemail"] = Oledbreader["oemail"];

                        drow["mail_num"] = Oledbreader["mail_num"];
                        drow["mail_snd_stat"] = Oledbreader["mail_snd_stat"];
                        drow["mail_rcv_yn"] = Oledbreader["mail_rcv_yn"];

                        if (type == 1)
                        {
                            drow["mail_num_2"] = Oledbreader["mail_num_2"];
                            drow["mail_snd_stat_2"] = Oledbreader["mail_snd_stat_2"];
                            drow["mail_rcv_yn_2"] = Oledbreader["mail_rcv_yn_2"];
                        }


                        dt.Rows.Add(drow);
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }


        // 거래내역 제품 정보 삭제
        public void ord_product_del(Int64 num)
        {
            try
            {
                Oledbcomm.CommandText = "delete from Orders_products";
                // num 0 leaves the WHERE clause off and deletes every Orders_products row. Any
                // other value deletes only rows with that keyindex.
                if (num != 0)
                {
                    Oledbcomm.CommandText += " where keyindex=" + num;
                }
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        //거래내역 삭제(출고까지 포함)
        public void ord_list_del(Int64 num)
        {
            try
            {
                // With num 0, both Appear_ord and Orders are emptied. Otherwise Appear_ord is
                // matched on num and Orders on keyindex, the same value that links them in the
                // list queries.
                Oledbcomm.CommandText = "delete from Appear_ord";
                if (num != 0)
                {
                    Oledbcomm.CommandText = "delete from Appear_ord where num=" + num;
                }
                // If this first delete throws, the catch also skips the Orders delete.
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = "delete from Orders";
                if (num != 0)
                {
                    Oledbcomm.CommandText = "delete from Orders where keyindex=" + num;
                }
                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Deletes one order's list rows and then its product rows, or all of them when num is 0.
        /// ord_list_del catches its own errors, so ord_product_del still runs when the first step
        /// fails.
        /// </summary>
        public void ord_del(Int64 num)
        {
            ord_list_del(num);
            ord_product_del(num);
        }

        public String[] Db_load_bomform()
        {
            // Element 0 receives the date as yyyy-MM-dd and element 1 the memo. Both stay empty
            // when nothing is found.
            string[] date_memo = { "", "" };
            try
            {
                Oledbcomm.CommandText = "SELECT adate,addinfo FROM BuySell where keyindex=" + keyindex;
                Oledbreader = Oledbcomm.ExecuteReader();
                // If several BuySell rows share keyindex, the last one read wins.
                while (Oledbreader.Read())
                {
                    try
                    {
                        date_memo[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        date_memo[1] = Oledbreader["addinfo"].ToString();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                // The reader is closed before the fallback query, because that query runs on the
                // same command.
                Oledbreader.Close();

                // An empty date means no BuySell row was read, or its date could not be read. The
                // date then comes from Appear, and the memo stays empty.
                if (date_memo[0] == "")
                {
                    Oledbcomm.CommandText = "SELECT adate FROM appear where keyindex=" + keyindex;
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {

                            date_memo[0] = Oledbreader.GetDateTime(0).ToString("u").Substring(0, 10);
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return date_memo;
        }



        public DataTable Db_load_buysell_products_bom()
        {
            // Reassigns the shared dt field.
            dt = new DataTable("product");
            try
            {
                // Lists the current keyindex's product rows (sub_type 21) with name, standard and
                // unit from Products. Its pnum and unit columns are the ones
                // Db_buysell_product_input_bom reads from its table.
                Oledbcomm.CommandText = "SELECT p_num AS pnum,pname,pstandard,punit,unit FROM BuySell_products AS bp LEFT OUTER JOIN (SELECT pr.num,pname,pstandard,punit FROM Products AS pr)  AS pr ON(bp.p_num = pr.num) where keyindex=" + keyindex + " and sub_type=21";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }


        /// <summary>
        /// With is_update false, this only inserts a BuySell row with atype 7. With true, it first
        /// moves the Appear date and then updates or inserts the BuySell row. That atype 7 row is
        /// the one Db_buysell_product_input_bom later fills with total_price.
        /// </summary>
        public void Db_buysell_input_bom(string date, string memo, bool is_update, Int64 keyindex_now)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                if (is_update)
                {
                    Oledbcomm.Parameters.AddWithValue("@adate", date);
                    Oledbcomm.CommandText = "update Appear set adate=@adate where keyindex=" + keyindex_now;
                    Oledbcomm.ExecuteNonQuery();
                    // Clears the parameters so the Appear update's @adate is not left first in the
                    // list when the new parameters are added.
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.CommandText = "select count(*) FROM BuySell where keyindex=" + keyindex_now;
                    // Exactly one existing row is updated. A count of 0, or of more than 1, leads
                    // to an insert.
                    if (Oledbcomm.ExecuteScalar().ToString() == "1")
                    {
                        Oledbcomm.CommandText = "update BuySell set atype=7, adate=@adate, addinfo=@addinfo where keyindex=" + keyindex_now;

                    }
                    else
                    {
                        Oledbcomm.CommandText = "insert into BuySell(keyindex,adate,atype,addinfo) values(" + keyindex_now + ",@adate,7,@addinfo)";
                    }
                    // Added after the text is chosen, in the order @adate then @addinfo that both
                    // the update and the insert texts use.
                    Oledbcomm.Parameters.AddWithValue("@adate", date);
                    Oledbcomm.Parameters.AddWithValue("@addinfo", memo);
                    Oledbcomm.ExecuteNonQuery();

                }
                else
                {
                    Oledbcomm.Parameters.AddWithValue("@adate", date);
                    Oledbcomm.Parameters.AddWithValue("@addinfo", memo);
                    Oledbcomm.CommandText = "insert into BuySell(keyindex,adate,atype,addinfo) values(" + keyindex_now + ",@adate,7,@addinfo)";
                    Oledbcomm.ExecuteNonQuery();

                } 
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }


        /// <summary>
        /// For each row of dtb, expands the product's BOM into part rows (atype 6, sub_type 20)
        /// priced by stack_price. It then writes one product row (atype 7, sub_type 21) whose price
        /// is the sp_unit-weighted sum of the part prices. Finally it stores the grand total in the
        /// BuySell row of keyindex, which must already exist for that update to change anything.
        /// </summary>
        public void Db_buysell_product_input_bom(string date, DataTable dtb)
        {
            double price = 0;
            double relative_price = 0;
            double total_price = 0;
            // Adding this column throws if dtb already has one, and the call is outside any try.
            // The same table therefore cannot be passed in twice.
            dtb.Columns.Add("stock_price");

            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                // Reset for each product, so each product's price covers only its own parts.
                relative_price = 0;
                DataTable bom_parts = new DataTable("source");
                try
                {
                    // Bom gives the parts (sp_num) and per-unit quantities (sp_unit) of product
                    // pnum. A product with no Bom rows gets a relative_price of 0.
                    Oledbcomm.CommandText = "select sp_num,sp_unit from Bom where p_num=" + dtb.Rows[i]["pnum"].ToString();
                    Oledbadapter.SelectCommand = Oledbcomm;
                    Oledbadapter.Fill(bom_parts);
                }
                catch (Exception e)
                {
                    exception(e.ToString());
                }

                for (int k = 0; k < bom_parts.Rows.Count; k++)
                {
                    try
                    {
                        // Example: a product row with unit 3 and a part with sp_unit 2 asks
                        // stack_price for 6. If that returns 500, relative_price grows by 500 × 2
                        // = 1000, and the part row is stored with unit 6.
                        price = stack_price(bom_parts.Rows[k]["sp_num"].ToString(), Convert.ToDouble(bom_parts.Rows[k]["sp_unit"].ToString()) * Convert.ToDouble(dtb.Rows[i]["unit"].ToString()), true);
                        relative_price = relative_price + (price * Convert.ToDouble(bom_parts.Rows[k]["sp_unit"]));
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.AddWithValue("@bsdate", date);
                        Oledbcomm.CommandText = "insert into BuySell_products(keyindex,atype,sub_type,list_num,p_num,stock_price,unit,bsdate) ";
                        // list_num is i + 1, so the part rows and the product row written below
                        // for the same input row share one list_num.
                        Oledbcomm.CommandText += "values(" + keyindex + ",6,20," + (i + 1) + "," + bom_parts.Rows[k]["sp_num"].ToString() + "," + price + "," + Convert.ToDouble(bom_parts.Rows[k]["sp_unit"].ToString()) * Convert.ToDouble(dtb.Rows[i]["unit"].ToString()) + ",@bsdate)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                try
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("@bsdate", date);
                    Oledbcomm.CommandText = "insert into BuySell_products(keyindex,atype,sub_type,list_num,p_num,unit_price,stock_price,unit,remain_unit,bsdate) ";
                    // unit_price and stock_price both take relative_price. remain_unit starts
                    // equal to unit, which is the value delete_products_part_bom raises rows back
                    // toward.
                    Oledbcomm.CommandText += "values(" + keyindex + ",7,21," + (i + 1) + "," + dtb.Rows[i]["pnum"].ToString() + "," + relative_price + "," + relative_price + "," + dtb.Rows[i]["unit"].ToString() + "," + dtb.Rows[i]["unit"].ToString() + ",@bsdate)";
                    Oledbcomm.ExecuteNonQuery();
                    // Continuing the example, a relative_price of 1000 with unit 3 adds 3000 to
                    // total_price. A failed insert adds nothing.
                    total_price = total_price + (relative_price * Convert.ToDouble(dtb.Rows[i]["unit"].ToString()));
                }
                catch (Exception e)
                {
                    exception(e.ToString());
                }
            }
            try
            {
                // Only the atype 7 row of keyindex is updated, which is the row
                // Db_buysell_input_bom writes.
                Oledbcomm.CommandText = "update BuySell set total_price=" + total_price + " where atype=7 and keyindex=" + keyindex;
                Oledbcomm.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Deletes every BuySell_products row of keyindex. For each deleted part row (sub_type 20),
        /// it gives the quantity back to rows of the same product by raising their remain_unit
        /// toward unit. Returns false only when an exception occurs, and true even when there was
        /// nothing to delete.
        /// </summary>
        public bool delete_products_part_bom()
        {
            dt = new DataTable("products");
            try
            {
                // Rows are read before the delete, since the quantities to give back are gone
                // afterwards.
                Oledbcomm.CommandText = "select unit,p_num,sub_type from BuySell_products where keyindex=" + keyindex + " order by num desc";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

                Oledbcomm.CommandText = "delete from BuySell_products where keyindex=" + keyindex;     // 삭제...
                // The restoring pass runs only when the delete removed at least one row.
                if (Oledbcomm.ExecuteNonQuery() != 0)
                {
                    Int64 need_count, count;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        count = 0;
                        if (dt.Rows[i]["sub_type"].ToString() == "20")
                        {
                            DataTable remain_list = new DataTable("rest");

                            need_count = ConvertInt64(dt.Rows[i]["unit"].ToString());

                            // Candidates are rows of the same product with sub_type 7 to 12 or 21,
                            // earliest bsdate first. This keyindex's own sub_type 21 rows are
                            // already deleted, so they are not among them.
                            Oledbcomm.CommandText = "select remain_unit,unit,num,unit_price from BuySell_products where p_num=" + dt.Rows[i]["p_num"].ToString() + " and sub_type in (7,8,9,10,11,12,21) order by bsdate,num desc";
                            Oledbadapter.SelectCommand = Oledbcomm;
                            Oledbadapter.Fill(remain_list);

                            int j;
                            for (j = 0; j < remain_list.Rows.Count; j++)
                            {
                                // count is how much this row can take back: unit minus
                                // remain_unit.
                                count = ConvertInt64(remain_list.Rows[j]["unit"]) - ConvertInt64(remain_list.Rows[j]["remain_unit"]);

                                // Checked after count is computed but before the row changes, so j
                                // stops at the first row left untouched. If the loop ends without
                                // a break, j equals the row count.
                                if (need_count == 0) break;

                                // Example with need_count 5: a row with unit 10 and remain_unit 7
                                // has count 3, so it is filled to 10 and need_count becomes 2. The
                                // next row, unit 4 and remain_unit 1, has count 3 > 2, so
                                // remain_unit becomes 3 and need_count 0.
                                if (count > need_count)
                                {
                                    remain_list.Rows[j]["remain_unit"] = ConvertInt64(remain_list.Rows[j]["remain_unit"]) + need_count;
                                    need_count = 0;
                                }
                                else if (count == need_count)
                                {
                                    remain_list.Rows[j]["remain_unit"] = remain_list.Rows[j]["unit"];
                                    need_count = 0;
                                }
                                else if (count < need_count)
                                {
                                    remain_list.Rows[j]["remain_unit"] = remain_list.Rows[j]["unit"];

                                    need_count = need_count - count;
                                }
                            }
                            // Writes back only rows 0 to j-1, the ones the loop visited. Rows it
                            // never reached keep their stored values.
                            for (int k = 0; k < j; k++)
                            {
                                Oledbcomm.CommandText = "update BuySell_products set remain_unit=" + remain_list.Rows[k]["remain_unit"].ToString() + " where num=" + remain_list.Rows[k]["num"].ToString();
                                Oledbcomm.ExecuteNonQuery();
                            }
                            remain_list.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
                return false;
            }
            return true;
        }

        // 자동 검색-거래처
        public DataTable quick_search_office(string oname, string otype, int use_type=0)
        {            
            // A use_type of 2 turns the use_type filter off. Any other value, including the
            // default 0, keeps only offices with that exact use_type.
            string usetype = "";
            // A local table that hides the dt field, so the shared field is left as it was.
            DataTable dt = new DataTable("office");
            try
            {
                if (use_type != 2)
                {
                    usetype = " and use_type='" + use_type + "' ";
                }

                Oledbcomm.Parameters.Clear();
                // The name is matched anywhere in onames through LIKE with % on both sides. An
                // empty string matches every non-null name.
                Oledbcomm.Parameters.AddWithValue("@oname", oname);
                // "매출" and "견적" limit results to otype 2, 3 or 4. "매입" and "발주" limit them to
                // otype 1 or 3. Any other otype searches every office.
                if (otype == "매출" || otype=="견적")
                {
                    Oledbcomm.CommandText = "select num,onames AS name, ocode AS code from Office where otype in (2,3,4) " + usetype + " and onames like '%'+@oname+'%' order by onames";
                }
                else if (otype == "매입" || otype == "발주")
                {
                    Oledbcomm.CommandText = "select num,onames AS name, ocode AS code from Office where otype in (1,3) " + usetype + " and onames like '%'+@oname+'%' order by onames";
                }
                else
                {
                    Oledbcomm.CommandText = "select num,onames AS name, ocode AS code from Office where onames like '%'+@oname+'%' " + usetype + " order by onames";
                }
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 입출금 처리구분
        public DataTable quick_search_inout(string name)
        {
            DataTable dt = new DataTable("inout");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@iuname", name);
                // Matches item names by substring, sorted by name.
                Oledbcomm.CommandText = "select num,iuname AS name from Item where iuname like '%'+@iuname+'%' order by iuname";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 카드 
        public DataTable quick_search_card(string cname)
        {
            DataTable dt = new DataTable("cards");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@cname", cname);
                // No ORDER BY is given, so the row order is left to the database.
                Oledbcomm.CommandText = "select num, baname AS name,bacode AS code,baamount from Card where baname like '%'+@cname+'%'";

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 은행 
        public DataTable quick_search_bank(string bname)
        {
            DataTable dt = new DataTable("bank");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@bname", bname);
                // Matches against the bank name and account number joined by a comma, so part of
                // either finds the account. The same joined text comes back as name.
                Oledbcomm.CommandText = "select num,bacode AS code,baname+','+banumber AS name,banumber from Bank where baname+','+banumber like '%'+@bname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 관리 항목
        public DataTable quick_search_iuname(string name)
        {
            DataTable dt = new DataTable("iuname");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@iuname", name);
                // num>5 leaves out Item rows numbered up to 5, and the results come in num order.
                Oledbcomm.CommandText = "select num,icode,iuname AS name,irelative,iuact,igname from Item where num>5 and iuname like '%'+@iuname+'%' order by num";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

                dt.Columns.Add("relative");
                dt.Columns.Add("uact");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // irelative codes 1 to 5 become labels. Any other value leaves relative empty.
                    switch (dt.Rows[i]["irelative"].ToString())
                    {
                        case "1":
                            dt.Rows[i]["relative"] = "없음";
                            break;
                        case "2":
                            dt.Rows[i]["relative"] = "거래처";
                            break;
                        case "3":
                            dt.Rows[i]["relative"] = "사원";
                            break;
                        case "4":
                            dt.Rows[i]["relative"] = "신용카드";
                            break;
                        case "5":
                            dt.Rows[i]["relative"] = "어음";
                            break;
                        default:
                            break;
                    }

                    // Only iuact "1" gets "출금". Everything else, null included, gets "입금".
                    if (dt.Rows[i]["iuact"].ToString() == "1")
                    {
                        dt.Rows[i]["uact"] = "출금";
                    }
                    else
                    {
                        dt.Rows[i]["uact"] = "입금";
                    }
                }
                // The raw code columns are removed after mapping, so callers see only the labels.
                dt.Columns.Remove("irelative");
                dt.Columns.Remove("iuact");

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 단위
        public DataTable quick_search_punit()
        {
            DataTable dt = new DataTable("punit");
            try
            {
                // Rows come highest num first; the default units added below go at the end.
                Oledbcomm.CommandText = "select punit_name from Products_punit order by num DESC";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }

            // Each flag starts true and turns false when a trimmed row matches exactly. The
            // comparison is case-sensitive.
            bool ea_check = true, kae_check = true;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["punit_name"].ToString().Trim() == "ea")
                    ea_check = false;
                if (dt.Rows[i]["punit_name"].ToString().Trim() == "kae")
                    kae_check = false;
            }

            // The "EA" row is added when no "ea" row exists. The "개" row is added when no "kae"
            // row exists.
            if (ea_check)
            {
                DataRow drow1 = dt.NewRow();
                drow1["punit_name"] = "EA";
                dt.Rows.Add(drow1);
            }

            if (kae_check)
            {
                DataRow drow1 = dt.NewRow();
                drow1["punit_name"] = "개";
                dt.Rows.Add(drow1);
            }

            return dt;
        }

        // 자동 검색 - 어음 정보
        public DataTable quick_search_bill(string str, string type)
        {
            // Reassigns the shared dt field. The check column marks bills found in use and is
            // removed before returning.
            dt = new DataTable("bill");
            dt.Columns.Add("num");
            dt.Columns.Add("bnumber");
            dt.Columns.Add("bprice");
            dt.Columns.Add("bedate");
            dt.Columns.Add("check");
            try
            {
                Oledbcomm.Parameters.Clear();                
                Oledbcomm.Parameters.AddWithValue("@str1", str);
                DataRow drow;
                // Only "수취" (call_type 21) and "발행" (call_type 22) run a query. Any other type
                // returns an empty table with num, bnumber, bprice and bedate.
                if (type == "수취")
                {
                    // An empty str lists every bill of that call_type. Otherwise out_num must
                    // contain str.
                    if (str != "")
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=21 and out_num like '%'+@str1+'%'";
                    else
                    {
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=21";
                    }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            drow = dt.NewRow();
                            drow["bnumber"] = Oledbreader["out_num"];
                            drow["bprice"] = Oledbreader["call_price"];
                            drow["bedate"] = Oledbreader["call_option"];
                            drow["num"] = Oledbreader["num"];
                            drow["check"] = "false";
                            dt.Rows.Add(drow);
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                }
                else if (type == "발행")
                {
                    if (str != "")
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=22 and out_num like '%'+@str1+'%'";
                    else
                    {
                        Oledbcomm.CommandText = "select out_num,call_price,call_option,num from Call where call_type=22";
                    }
                    Oledbreader = Oledbcomm.ExecuteReader();
                    while (Oledbreader.Read())
                    {
                        try
                        {
                            drow = dt.NewRow();
                            drow["bnumber"] = Oledbreader["out_num"];
                            drow["bprice"] = Oledbreader["call_price"];
                            drow["bedate"] = Oledbreader["call_option"];
                            drow["num"] = Oledbreader["num"];
                            drow["check"] = "false";
                            dt.Rows.Add(drow);
                        }
                        catch (Exception e)
                        {
                            exception(e.ToString());
                        }
                    }
                    Oledbreader.Close();

                }
                // A bill counts as used when a call_type 23 row has its num as in_num, or when an
                // Inout row points at it with iuact 3 or 5.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("@str", str);
                    // @str is reused for each bill num.
                    Oledbcomm.Parameters["@str"].Value = dt.Rows[i]["num"].ToString();
                    // in_num is compared with the bill's num, passed in as text.
                    Oledbcomm.CommandText = "select count(*) from Call where call_type=23 and in_num=@str";
                    if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0)
                    {
                        dt.Rows[i]["check"] = "true";
                    }
                    else
                    {
                        dt.Rows[i]["check"] = "false";
                        // Runs only when no call_type 23 row was found, so one hit is enough to
                        // mark the bill.
                        Oledbcomm.CommandText = "select count(*) from Inout where ref_num=" + dt.Rows[i]["num"].ToString() + " and (iuact=3 or iuact=5)";
                        if (Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString()) > 0)
                        {
                            dt.Rows[i]["check"] = "true";
                        }
                        else
                        {
                            dt.Rows[i]["check"] = "false";
                        }
                    }                    
                }
                // Removing from the end keeps the indexes of the rows not yet visited unchanged.
                for (int i = dt.Rows.Count - 1; -1 < i; i--)
                {
                    if (dt.Rows[i]["check"].ToString() == "true")
                    {
                        dt.Rows.RemoveAt(i);
                    }
                }
                dt.Columns.Remove("check");
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 품목
        public DataTable quick_search_product(string pname)
        {
            DataTable dt = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@pname", pname);

                // Matches on pname only. quick_search_product_1 searches name and both standards
                // together and returns pcode as code.
                Oledbcomm.CommandText = "select num,pcode,pname AS name,pstandard,pdstandard,punit from Products where pname like '%'+@pname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        public DataTable quick_search_product_1(string pname)
        {
            DataTable dt = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@pname", pname);
                // Joining with + yields null in Access when any of the three fields is null, so
                // such products do not match.
                Oledbcomm.CommandText = "select num,pcode AS code,pname AS name,pstandard,pdstandard,punit from Products where pname+','+pstandard+','+pdstandard like '%'+@pname+'%'";
                
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 품목 (Bom)
        public DataTable quick_search_bom(string pname)
        {
            DataTable dt = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@pname", pname);
                // Only products with box=1 are returned.
                Oledbcomm.CommandText = "select num,pcode,pname AS name,pstandard,pdstandard,punit from Products where box=1 AND pname like '%'+@pname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 사용자
        public DataTable quick_search_user(string uname)
        {
            DataTable dt = new DataTable("products");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@uname", uname);
                Oledbcomm.CommandText = "select num,uname AS name, ucode AS code from Users where uname like '%'+@uname+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 그룹명
        public DataTable quick_search_igname(string str)
        {
            DataTable dt = new DataTable("igname");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@str", str);
                // DISTINCT returns each group name once, however many items share it.
                Oledbcomm.CommandText = "select DISTINCT igname AS name from Item where igname like '%'+@str+'%'";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }

        // 자동 검색 - 그룹명
        public DataTable quick_search_expense(string str, int choice)
        {
            DataTable dt = new DataTable("expense");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@str", str);
                // choice 0 searches groups of items with iuact 1. Any other choice uses iuact 7.
                if (choice == 0)
                {
                    Oledbcomm.CommandText = "select DISTINCT igname AS name from Item where (iuact=1) and igname like '%'+@str+'%'";
                }
                else
                {
                    Oledbcomm.CommandText = "select DISTINCT igname AS name from Item where (iuact=7) and igname like '%'+@str+'%'";
                }
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        
            return dt;
        }

        #region 급여관리
        // 0. 매월 급여
        public void AddSalaryLIst(string strYear, string strMonth)
        {
            try
            {
                
                // Convert.ToDateTime accepts a month of "2" or "02" and gives the first day of the
                // month. enddate is one month later minus a day, so month 2 of a leap year ends on
                // the 29th.
                DateTime selectedDate = Convert.ToDateTime(strYear + "-" + strMonth + "-01");
                DateTime enddate = selectedDate.AddMonths(1).AddDays(-1);

                // The count takes users with udate on or before the first day of the month whose odate
                // is on or after the start of the month. The second range already covers the first.
                Oledbcomm.CommandText = string.Format("SELECT count(*) From Users WHERE  Users.udate <= #{2}# and ((Users.odate >= '{0}' and Users.odate <= '{1}') or (Users.odate >= '{1}'))", selectedDate.ToString("yyyy-MM-dd"), enddate.ToString("yyyy-MM-dd"), selectedDate.ToString("MM/dd/yyyy").Replace('-', '/'));
                // Convert.ToInt64 turns the scalar count into the number stored in user_count.
                Int64 user_count = Convert.ToInt64(Oledbcomm.ExecuteScalar());

                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@yy", strYear);
                Oledbcomm.Parameters.AddWithValue("@mm", strMonth);
                // yy and mm are passed as parameters in placeholder order. user_count and today's
                // date are formatted into the text. price_total and the other counts are not set
                // here.
                Oledbcomm.CommandText = String.Format("INSERT into EmpSalaryList(yy, mm, edate, user_count) VALUES(@yy, @mm, '{1}', {0})", user_count, DateTime.Now.ToString("yyyy-MM-dd"));

                Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Returns true when no EmpSalaryList row exists for the year and month. Returns false when
        /// one does or the query fails. AddSalaryLIst inserts without making this check itself.
        /// </summary>
        public bool Check_salary(string strYear, string strMonth)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@yy", strYear);
                Oledbcomm.Parameters.AddWithValue("@mm", strMonth);
                Oledbcomm.CommandText = "SELECT count(*) FROM EmpSalaryList WHERE yy=@yy and mm = @mm";
                // ExecuteScalar returns the count, compared here as text against "0".
                return (Oledbcomm.ExecuteScalar().ToString() == "0");
            }
            catch
            {
                return false;
            }

        }
        public DataTable Db_EmpSalaryList(DateTime startdate, DateTime enddate)
        {
            try
            {
                dt = new DataTable("user");
                // price_total is declared Int64 before Fill, so the adapter fills this typed
                // column and infers the rest.
                dt.Columns.Add("price_total", typeof(Int64));
                // edate is compared as yyyy-MM-dd text, both bounds inclusive. The mm column in
                // the result is yy and mm joined by a dash.
                Oledbcomm.CommandText = string.Format("SELECT num, EmpSalaryList.yy+'-'+EmpSalaryList.mm AS mm, price_total, user_count, user_nrecv, user_plan, user_nplan, user_recv,notice FROM EmpSalaryList WHERE edate >= '{0}' and edate <= '{1}' Order by MM DESC", startdate.ToString("yyyy-MM-dd"), enddate.ToString("yyyy-MM-dd"));

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        #endregion

    }
}
