/*
 * Builds report DataTables from an OLE DB database that uses Jet/Access SQL functions such as
 * cdate, cstr, IIf and IsNull. It works through the Oledbcomm command, Oledbreader reader and dt
 * table fields that all methods of the partial class DBCONN2 share. The two statement methods list
 * Call rows in date and keyindex order, joined to related tables, and insert tagged day, month and
 * cumulative subtotal rows as the date changes. The present method builds one balance row per
 * office from grouped BuySell and Supply sums, then adds a closing total row. The three private
 * helpers each return one summed amount for one office, so each method overwrites the shared
 * command and reader, and one call must finish before another starts.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Linq;
using selvalin;

namespace selvalin
{
    public partial class DBCONN2
    {
        /// <summary>
        /// Lists atype 2 and 3 Call entries for a date range, an office range and a user range, one
        /// table row per Call row. It adds a day-total row whenever a new keyindex starts on a
        /// different date from the previous row. It adds a month-total row when the year-month
        /// changes. After the last row it adds closing day, month and cumulative rows. Subtotal
        /// rows carry their label in oname and their amount in price, and are tagged through
        /// RowError.
        /// </summary>
        public DataTable Db_collect_statement(string date_start, string date_end, string office1, string office2, string user1, string user2)
        {
            // xml_load runs before anything else, so whatever it sets up is in place before the
            // shared command is used.
            xml_load();
            Application.DoEvents();
            // These conversions sit outside the try block, so an unparsable date string throws to
            // the caller instead of being reported through exception().
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            // The two bounds are swapped when they come in reversed. For example, a start of the
            // 20th and an end of the 10th become a start of the 10th and an end of the 20th, so
            // the range filter always gets its low bound first.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }
            string mysql = "";
            string tmp_keyindex = "";
            string tmp_date = "";
            string tmp_month = "";
            string atype = "";
            string call_type = "";
            Int64 call_price = 0;
            // The totals cascade: each row's price goes into day_total, each finished day goes
            // into month_total, and each finished month goes into running_total.
            Int64 running_total = 0;
            Int64 day_total = 0;
            Int64 month_total = 0;
            DataRow newrow;
            DataRow newrow2;

            // The office and user filters compare against a code and a name joined by a comma, so
            // their bounds are text in that same combined form.
            string[] names = { "cdate", "ocode+','+onames", "ucode+','+uname" };
            string[] values = { s_date.ToString(), e_date.ToString(), office1, office2, user1, user2 };
            try
            {
                // Jet SQL needs each extra join wrapped in parentheses, so the count of opening
                // parentheses has to match the number of joins that follow.
                mysql = "SELECT * FROM (((((((Call AS ca ";
                mysql += "LEFT OUTER JOIN Supply AS su ON ca.keyindex=su.keyindex) ";
                mysql += "LEFT OUTER JOIN BuySell AS bs ON ca.keyindex=bs.keyindex) ";
                mysql += "LEFT OUTER JOIN inout AS io ON ca.num=io.call_num) ";
                mysql += "LEFT OUTER JOIN Office AS os ON ca.o_num=os.num) ";
                mysql += "LEFT OUTER JOIN Users AS us ON ca.u_num=us.num) ";
                // cstr turns the numeric Bank key into text so it can be compared with the in_num
                // and out_num columns of Call.
                mysql += "LEFT OUTER JOIN Bank AS in_bk ON ca.in_num=cstr(in_bk.num)) ";
                // Bank is joined twice under two aliases, so one row carries both the incoming and
                // the outgoing bank name as in_bk.baname and out_bk.baname.
                mysql += "LEFT OUTER JOIN Bank AS out_bk ON ca.out_num=cstr(out_bk.num)) ";
                mysql += "LEFT OUTER JOIN Card AS cd ON ca.out_num=cstr(cd.num) ";
                // Diagram_where_pra builds the range filter from the column expressions in names
                // and the low/high pairs in values. Each column takes two consecutive entries of
                // values, so both arrays must stay aligned. Only atype 2 and 3 entries are listed.
                mysql += "WHERE " + Diagram_where_pra(names, values, true) + " AND ca.atype in (2,3) AND not ca.call_type in (11,12,15) ";
                // The subtotal logic depends on this order: dates must ascend, and all rows of one
                // keyindex must be adjacent.
                mysql += "order by ca.cdate,ca.keyindex";
                
                Oledbcomm.CommandText = mysql;

                // dt is a shared field that gets replaced on every call. Columns added without a
                // type hold strings, so price stores the text that com_clong returns.
                dt = new DataTable("collect");
                dt.Columns.Add("cdate");
                dt.Columns.Add("oname");
                dt.Columns.Add("uname");
                dt.Columns.Add("price");
                dt.Columns.Add("call_type");
                dt.Columns.Add("note");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");
                
                // If the query cannot run, the method returns the empty table with its columns and
                // reports nothing.
                try { Oledbreader = Oledbcomm.ExecuteReader(); }
                catch { return dt; }
                while (Oledbreader.Read())
                {
                    try
                    {
                        // Columns that exist in more than one joined table are read by their
                        // alias-qualified names, such as ca.atype, ca.keyindex and bs.addinfo.
                        // Unique columns are read by their bare names.
                        atype = Oledbreader["ca.atype"].ToString();
                        call_type = Oledbreader["call_type"].ToString();
                        call_price = ConvertInt64(Oledbreader["call_price"].ToString());
                        newrow = dt.NewRow();
                        // Column position 13 of the SELECT * result is read as the row date. The
                        // "u" format starts with yyyy-MM-dd, so the first 10 characters give the
                        // day.
                        newrow["cdate"] = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);
                        // Only the first row of each keyindex gets office, user and keyindex.
                        // Later rows with the same keyindex get a blank date. Subtotals are only
                        // checked when the keyindex changes.
                        if (tmp_keyindex != Oledbreader["ca.keyindex"].ToString())
                        {
                            newrow["oname"] = Oledbreader["onames"];
                            newrow["uname"] = Oledbreader["uname"];
                            newrow["keyindex"] = Oledbreader["ca.keyindex"];
                            tmp_keyindex = newrow["keyindex"].ToString();
                            // tmp_date is empty only before the first data row, so no subtotal row
                            // comes before it.
                            if (tmp_date != "" && tmp_date != newrow["cdate"].ToString())
                            {
                                // The finished day is folded into month_total before the month
                                // check below, so a month-total row includes the day that closes
                                // it.
                                month_total += day_total;
                                newrow2 = dt.NewRow();   //  일계와 누계
                                newrow2["oname"] = "(일계:" + tmp_date + ")";
                                newrow2["price"] = com_clong(day_total.ToString(), true);
                                // RowError marks this as a subtotal row for whatever shows the
                                // table. Setting it also makes the row's HasErrors true.
                                newrow2.RowError = "일계";
                                dt.Rows.Add(newrow2);
                                day_total = 0;
                            }
                            // Here only the yyyy-MM prefix is compared, so a new day in the same
                            // month adds no month row.
                            if (tmp_month != "" && tmp_month != newrow["cdate"].ToString().Substring(0, 7))
                            {
                                running_total += month_total;
                                newrow2 = dt.NewRow();   //  일계와 누계
                                // The label uses the previous row's month, because the new row
                                // belongs to the next month.
                                newrow2["oname"] = "(월계:" + (tmp_date.Substring(0, 7)) + ")";
                                newrow2["price"] = com_clong(month_total.ToString(), true);
                                newrow2.RowError = "월계";
                                dt.Rows.Add(newrow2);
                                month_total = 0;
                            }
                        }
                        else
                        {
                            newrow["cdate"] = "";
                        }

                        newrow["price"] = com_clong(call_price.ToString(), true);
                        // Convert_call_type turns the numeric call_type into its display text. The
                        // raw value stays in call_type for the branches below.
                        newrow["call_type"] = Convert_call_type(Oledbreader["call_type"].ToString());
                        // The note depends on call_type. The 1x types show a bank name and a
                        // number. Types 21 to 23 show out_num and call_option under their Korean
                        // labels. Types 31 and 32 show the card's baname. Any other type leaves
                        // note empty.
                        if (call_type == "11")
                        {
                            newrow["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];
                        }
                        else if (call_type == "12")
                        {
                            newrow["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];
                        }
                        else if (call_type == "13")
                        {
                            newrow["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];
                        }
                        else if (call_type == "14")
                        {
                            newrow["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];
                        }
                        else if (call_type == "15")
                        {
                            newrow["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];
                        }
                        else if (call_type == "21")
                        {
                            newrow["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "22")
                        {
                            newrow["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "23")
                        {
                            newrow["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "31" || call_type =="32")
                        {
                            newrow["note"] = Oledbreader["cd.baname"];
                        }
                        
                        // The memo comes from BuySell for atype 2 and from Supply for every other
                        // atype. Line breaks become spaces so the memo stays on one line.
                        if (atype == "2")
                        {
                            newrow["memo"] = Oledbreader["bs.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else
                        {
                            newrow["memo"] = Oledbreader["su.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        dt.Rows.Add(newrow);
                        // The previous date is read from the reader, not from newrow, because
                        // newrow's cdate was blanked for a repeated keyindex.
                        tmp_date = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);   //  이전 인덱스
                        tmp_month = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 7);
                        // Types 11, 12 and 15 are never added to the day total; the WHERE clause
                        // already leaves them out.
                        if (!(call_type == "11" || call_type == "12" || call_type == "15")) day_total += call_price;   //  차변
                    }
                    catch (Exception e)
                    {
                        // An error on one row is reported, and reading carries on with the next
                        // row. Any subtotal rows added for that row stay in the table.
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                Application.DoEvents();
                // Rows.Count is zero only when no data row was added, so the closing rows appear
                // only if there is data.
                if (dt.Rows.Count != 0)
                {
                    // The closing sequence mirrors the in-loop rollover. For example, rows of 100
                    // and 50 on one day and 30 on the next day of the same month give day rows of
                    // 150 and 30, a month row of 180 and a cumulative row of 180.
                    month_total += day_total;
                    newrow2 = dt.NewRow();   //  일계와 월계와 누계
                    newrow2["oname"] = "(일계:" + tmp_date + ")";
                    newrow2["price"] = com_clong(day_total.ToString(), true);
                    newrow2.RowError = "일계";
                    dt.Rows.Add(newrow2);
                    running_total += month_total;
                    newrow2 = dt.NewRow();   //  일계와 월계와 누계
                    newrow2["oname"] = "(월계:" + (tmp_date.Substring(0, 7)) + ")";
                    newrow2["price"] = com_clong(month_total.ToString(), true);
                    newrow2.RowError = "월계";
                    dt.Rows.Add(newrow2);
                    newrow2 = dt.NewRow();
                    newrow2["oname"] = "(누계)";
                    newrow2["price"] = com_clong(running_total.ToString(), true);
                    newrow2.RowError = "누계";
                    dt.Rows.Add(newrow2);
                }
            }
            catch (Exception e)
            {
                // A failure outside the row loop is reported and dt is returned as it stands. If
                // the failure happens before the new table is created, that is whatever the field
                // held before.
                exception(e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Does the same as Db_collect_statement for atype 1 and 4 entries, filtered by date and
        /// office only. The table has no uname column, and Card is joined on in_num instead of
        /// out_num.
        /// </summary>
        public DataTable Db_payment_statement(string date_start, string date_end, string office1, string office2)
        {
            
            xml_load();
            Application.DoEvents();
            
            //  문자로 계산한 것을 날짜로 바꾸는 과정
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            // Reversed bounds are swapped here as well, so the range filter below always gets the
            // earlier date first.
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }
            string mysql = "";
            string tmp_keyindex = "";
            string tmp_date = "";
            string tmp_month = "";
            string atype = "";
            string call_type = "";
            Int64 call_price = 0;
            Int64 running_total = 0;
            Int64 day_total = 0;
            Int64 month_total = 0;
            DataRow newrow;
            DataRow newrow2;

            // The values array holds one low and high pair for each entry in names: dates first,
            // then offices.
            string[] names = { "cdate", "ocode+','+onames" };
            string[] values = { s_date.ToString(), e_date.ToString(), office1, office2 };
            try
            {
                mysql = "SELECT * FROM ((((((Call AS ca ";
                mysql += "LEFT OUTER JOIN Supply AS su ON ca.keyindex=su.keyindex) ";
                mysql += "LEFT OUTER JOIN BuySell AS bs ON ca.keyindex=bs.keyindex) ";
                mysql += "LEFT OUTER JOIN inout AS io ON ca.num=io.call_num) ";
                mysql += "LEFT OUTER JOIN Office AS os ON ca.o_num=os.num) ";
                mysql += "LEFT OUTER JOIN Bank AS in_bk ON ca.in_num=cstr(in_bk.num)) ";
                mysql += "LEFT OUTER JOIN Bank AS out_bk ON ca.out_num=cstr(out_bk.num)) ";
                // Here the card name is looked up through in_num. The collect statement joins Card
                // through out_num.
                mysql += "LEFT OUTER JOIN Card AS cd ON ca.in_num=cstr(cd.num) ";
                mysql += "WHERE " + Diagram_where_pra(names, values, true) + " AND  ca.atype in (1,4) AND not ca.call_type in (11,12,15)";
                mysql += "order by ca.cdate,ca.keyindex";
                
                Oledbcomm.CommandText = mysql;
                dt = new DataTable("collect");
                dt.Columns.Add("cdate");
                dt.Columns.Add("oname");
                dt.Columns.Add("price");
                dt.Columns.Add("call_type");
                dt.Columns.Add("note");
                dt.Columns.Add("memo");
                dt.Columns.Add("keyindex");
                
                try { Oledbreader = Oledbcomm.ExecuteReader(); }
                catch { return dt; }
                while (Oledbreader.Read())
                {
                    try
                    {
                        atype = Oledbreader["ca.atype"].ToString();
                        call_type = Oledbreader["call_type"].ToString();
                        call_price = ConvertInt64(Oledbreader["call_price"].ToString());
                        newrow = dt.NewRow();
                        newrow["cdate"] = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);
                        // This keyindex and date rollover works the same as in the collect
                        // statement, but without the user column.
                        if (tmp_keyindex != Oledbreader["ca.keyindex"].ToString())
                        {
                            newrow["oname"] = Oledbreader["onames"];
                            newrow["keyindex"] = Oledbreader["ca.keyindex"];
                            tmp_keyindex = newrow["keyindex"].ToString();
                            if (tmp_date != "" && tmp_date != newrow["cdate"].ToString())
                            {
                                month_total += day_total;
                                newrow2 = dt.NewRow();   //  일계와 누계
                                newrow2["oname"] = "(일계:" + tmp_date + ")";
                                newrow2["price"] = com_clong(day_total.ToString(), true);
                                newrow2.RowError = "일계";
                                dt.Rows.Add(newrow2);
                                day_total = 0;
                            }
                            if (tmp_month != "" && tmp_month != newrow["cdate"].ToString().Substring(0, 7))
                            {
                                running_total += month_total;
                                newrow2 = dt.NewRow();   //  일계와 누계
                                // This month-total label is built from tmp_date as it stands,
                                // where the collect statement uses only its first seven
                                // characters.
                                newrow2["oname"] = "(월계:" + tmp_date + ")";
                                newrow2["price"] = com_clong(month_total.ToString(), true);
                                newrow2.RowError = "월계";
                                dt.Rows.Add(newrow2);
                                month_total = 0;
                            }
                        }
                        else
                        {
                            newrow["cdate"] = "";
                        }
                        newrow["price"] = com_clong(call_price.ToString(), true);
                        newrow["call_type"] = Convert_call_type(Oledbreader["call_type"].ToString());
                        if (call_type == "11")
                        {
                            newrow["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];
                        }
                        else if (call_type == "12")
                        {
                            newrow["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];
                        }
                        else if (call_type == "13")
                        {
                            newrow["note"] = Oledbreader["in_bk.baname"] + "," + Oledbreader["in_number"];
                        }
                        else if (call_type == "14")
                        {
                            newrow["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];
                        }
                        else if (call_type == "15")
                        {
                            newrow["note"] = Oledbreader["out_bk.baname"] + "," + Oledbreader["out_number"];
                        }
                        else if (call_type == "21")
                        {
                            newrow["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "22")
                        {
                            newrow["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "23")
                        {
                            newrow["note"] = "어음번호:" + Oledbreader["out_num"] + ", 만기일:" + Oledbreader["call_option"];
                        }
                        else if (call_type == "31")
                        {
                            newrow["note"] = Oledbreader["cd.baname"];
                        }
                        else if (call_type == "32")
                        {
                            newrow["note"] = Oledbreader["cd.baname"];
                        }
                        // The memo comes from BuySell for atype 1 and from Supply for every other
                        // atype, with line breaks turned into spaces.
                        if (atype == "1")
                        {
                            newrow["memo"] = Oledbreader["bs.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        else
                        {
                            newrow["memo"] = Oledbreader["su.addinfo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                        }
                        // DoEvents runs once for every row, so the window keeps handling messages
                        // during a long read.
                        Application.DoEvents();
                        dt.Rows.Add(newrow);
                        tmp_date = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 10);   //  이전 인덱스
                        tmp_month = Oledbreader.GetDateTime(13).ToString("u").Substring(0, 7);
                        // Only prices that pass this check count toward the day total. Rows whose
                        // type is excluded by the WHERE clause never reach it.
                        if (!(call_type == "11" || call_type == "12" || call_type == "15")) day_total += call_price;   //  차변
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                // The closing day, month and cumulative rows are added only when at least one data
                // row was read.
                if (dt.Rows.Count != 0)
                {
                    month_total += day_total;
                    newrow2 = dt.NewRow();   //  일계와 월계와 누계
                    newrow2["oname"] = "(일계:" + tmp_date + ")";
                    newrow2["price"] = com_clong(day_total.ToString(), true );
                    newrow2.RowError = "일계";
                    dt.Rows.Add(newrow2);
                    running_total += month_total;
                    newrow2 = dt.NewRow();   //  일계와 월계와 누계
                    newrow2["oname"] = "(월계:" + tmp_date + ")";
                    newrow2["price"] = com_clong(month_total.ToString(), true);
                    newrow2.RowError = "월계";
                    dt.Rows.Add(newrow2);
                    newrow2 = dt.NewRow();
                    newrow2["oname"] = "(누계)";
                    newrow2["price"] = com_clong(running_total.ToString(), true);
                    newrow2.RowError = "누계";
                    dt.Rows.Add(newrow2);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Builds one row per office showing an opening balance before the start date, in-range
        /// amounts, and the resulting balance. s_num chooses which offices are kept, and a
        /// cumulative row closes the table.
        /// </summary>
        public DataTable Db_collect_payment_present(string date_start, string date_end, string office1, string office2, int s_num)
        {
            
            xml_load();
            Application.DoEvents();
            string mysql = "";
            string[] strdate = { "", "" };
            DateTime s_date = Convert.ToDateTime(date_start);
            DateTime e_date = Convert.ToDateTime(date_end);
            if (Convert.ToDateTime(date_start) > Convert.ToDateTime(date_end))
            {
                s_date = Convert.ToDateTime(date_end);
                e_date = Convert.ToDateTime(date_start);
            }
            // strdate[0] limits a subquery to dates before the start day, for the opening figures.
            // strdate[1] limits it to the start through end range, with bounds from make_start and
            // make_end.
            strdate[0] = "and (adate<cdate('" + make_start(s_date, "day").ToString("u").Substring(0, 10) + "'))";
            strdate[1] = "and (adate between cdate('" + make_start(s_date, "day") + "') and cdate('" + make_end(e_date, "day") + "'))";

            mysql = "SELECT os.num,os.ocode,onames,ophone, ";
            // Each balance expression is b_total minus s_sale, minus s_total plus rights, plus
            // b_pass. IIf and IsNull turn the NULLs that a LEFT JOIN gives for offices with no
            // rows into 0. b_nright1 and s_nright1 use the before-start subqueries, and b_nright2
            // and s_nright2 use the in-range ones.
            mysql += "((IIf(IsNull(B1.b_total),0,B1.b_total) - IIf(IsNull(S1.s_sale),0,S1.s_sale)) - (IIf(IsNull(S1.s_total),0,S1.s_total)  + IIf(IsNull(B1.rights),0,B1.rights)) + IIf(IsNull(B1.b_pass),0,B1.b_pass)) AS b_nright1, ";
            mysql += "((IIf(IsNull(B2.b_total),0,B2.b_total) - IIf(IsNull(S2.s_sale),0,S2.s_sale)) - (IIf(IsNull(S2.s_total),0,S2.s_total)  + IIf(IsNull(B2.rights),0,B2.rights)) + IIf(IsNull(B2.b_pass),0,B2.b_pass)) AS s_nright1, ";
            mysql += "((IIf(IsNull(B3.b_total),0,B3.b_total) - IIf(IsNull(S3.s_sale),0,S3.s_sale)) - (IIf(IsNull(S3.s_total),0,S3.s_total)  + IIf(IsNull(B3.rights),0,B3.rights)) + IIf(IsNull(B3.b_pass),0,B3.b_pass)) AS b_nright2, ";
            mysql += "((IIf(IsNull(B4.b_total),0,B4.b_total) - IIf(IsNull(S4.s_sale),0,S4.s_sale)) - (IIf(IsNull(S4.s_total),0,S4.s_total)  + IIf(IsNull(B4.rights),0,B4.rights)) + IIf(IsNull(B4.b_pass),0,B4.b_pass)) AS s_nright2  ";
            // Each derived table sums one office's rows grouped by o_num. The BuySell ones split
            // total_price into b_total and b_pass by atype and sum right_price as rights. The
            // Supply ones sum total_price and sale_price.
            mysql += "FROM (((((((Office AS os LEFT JOIN (SELECT B1.o_num, SUM(IIF((atype=1),B1.total_price,0)) AS b_total, SUM(IIF((atype=91),B1.total_price,0)) AS b_pass,  SUM(B1.right_price) AS rights FROM BuySell AS B1 ";
            mysql += "WHERE atype in (1,91) " + strdate[0] + " GROUP BY o_num) AS B1 ON os.num = B1.o_num)  ";
            mysql += "LEFT JOIN (SELECT S1.o_num, SUM(S1.total_price) AS s_total, SUM(S1.sale_price) AS s_sale FROM  Supply AS S1 ";
            mysql += "WHERE atype=4 " + strdate[0] + " GROUP BY o_num) AS S1 ON os.num = S1.o_num) ";
            mysql += "LEFT JOIN (SELECT B2.o_num, SUM(IIF((atype=2),B2.total_price,0)) AS b_total, SUM(IIF((atype=92),B2.total_price,0)) AS b_pass,  SUM(B2.right_price) AS rights FROM BuySell AS B2 ";
            mysql += "WHERE  atype in (2,92) " + strdate[0] + " GROUP BY o_num) AS B2 ON os.num = B2.o_num) ";
            mysql += "LEFT JOIN (SELECT S2.o_num, SUM(S2.total_price) AS s_total, SUM(S2.sale_price) AS s_sale FROM  Supply AS S2 ";
            mysql += "WHERE atype=3 " + strdate[0] + " GROUP BY o_num) AS S2 ON os.num = S2.o_num) ";
            mysql += "LEFT JOIN (SELECT B3.o_num, SUM(IIF((atype=1),B3.total_price,0)) AS b_total, SUM(IIF((atype=91),B3.total_price,0)) AS b_pass,  SUM(B3.right_price) AS rights FROM BuySell AS B3 ";
            mysql += "WHERE atype in (1,91) " + strdate[1] + " GROUP BY o_num) AS B3 ON os.num = B3.o_num)  ";
            mysql += "LEFT JOIN (SELECT S3.o_num, SUM(S3.total_price) AS s_total, SUM(S3.sale_price) AS s_sale FROM  Supply AS S3 ";
            mysql += "WHERE atype=4 " + strdate[1] + " GROUP BY o_num) AS S3 ON os.num = S3.o_num) ";
            mysql += "LEFT JOIN (SELECT B4.o_num, SUM(IIF((atype=2),B4.total_price,0)) AS b_total, SUM(IIF((atype=92),B4.total_price,0)) AS b_pass, SUM(B4.right_price) AS rights FROM BuySell AS B4 ";
            mysql += "WHERE  atype in (2,92) " + strdate[1] + " GROUP BY o_num) AS B4 ON os.num = B4.o_num) ";
            mysql += "LEFT JOIN (SELECT S4.o_num, SUM(S4.total_price) AS s_total, SUM(S4.sale_price) AS s_sale FROM  Supply AS S4 ";
            mysql += "WHERE atype=3 " + strdate[1] + " GROUP BY o_num) AS S4 ON os.num = S4.o_num ";
            // The office filter is added only when office1 is not empty. Without it, every office
            // is listed.
            if (office1 != "")
            {
                // Clear removes parameters left on the shared command by earlier calls. OLE DB
                // binds parameters by position, so p1 and p2 must be added in the order they
                // appear in the text.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@p1", office1);
                Oledbcomm.Parameters.AddWithValue("@p2", office2);
                mysql += "where ocode+','+onames between @p1 AND @p2 ";
            }
            mysql += " ORDER BY ocode,onames";
            DataRow newrow;
            // If execution fails, the error is reported but the method goes on. Any error while
            // reading is then caught by the outer try below.
            try { Oledbcomm.CommandText = mysql; Oledbreader = Oledbcomm.ExecuteReader(); }
            catch (Exception e) { exception(e.ToString()); }
            Application.DoEvents();

            dt = new DataTable("collector");
            dt.Columns.Add("ocode");
            dt.Columns.Add("onames");
            dt.Columns.Add("ophone");
            dt.Columns.Add("pre");
            dt.Columns.Add("nsale");
            dt.Columns.Add("nbuy");
            dt.Columns.Add("price");
            dt.Columns.Add("type");
            Int64 col_total = 0;
            Int64 sale_total = 0;
            Int64 buy_total = 0;
            Int64 total_total = 0;
            try
            {
                while (Oledbreader.Read())
                {
                    Int64 nbuy = 0;
                    Int64 nsale = 0;
                    Int64 ptotal = 0;
                    Int64 total = 0;

                    newrow = dt.NewRow();
                    try
                    {
                        newrow["ocode"] = Oledbreader["ocode"];
                        newrow["onames"] = Oledbreader["onames"];
                        newrow["ophone"] = Oledbreader["ophone"];
                        // ptotal is the opening balance: s_nright1 minus b_nright1. For example,
                        // 500 and 200 give 300. With nsale 100 and nbuy 50, total becomes 300 +
                        // 100 - 50 = 350.
                        ptotal = ConvertInt64(Oledbreader["s_nright1"].ToString()) - ConvertInt64(Oledbreader["b_nright1"].ToString());
                        nsale = ConvertInt64(Oledbreader["s_nright2"].ToString());
                        nbuy = ConvertInt64(Oledbreader["b_nright2"].ToString());
                        total = ptotal + nsale - nbuy;
                        // With s_num 1, only offices whose total is zero are kept. With 2, only
                        // nonzero totals. With 3, only offices with in-range nsale. With 4, only
                        // offices with in-range nbuy. Any other value keeps every office. The
                        // continue skips the row before it is added or counted.
                        switch (s_num)
                        {
                            case 1:
                                if (total != 0) continue;
                                break;
                            case 2:
                                if (total == 0) continue;
                                break;
                            case 3:
                                if (nsale == 0) continue;
                                break;
                            case 4:
                                if (nbuy == 0) continue;
                                break;

                        }
                        newrow["pre"] = com_clong(ptotal.ToString(), true);
                        newrow["nsale"] = com_clong(nsale.ToString(), true);
                        newrow["nbuy"] = com_clong(nbuy.ToString(), true);
                        newrow["price"] = com_clong(total.ToString(), true);
                        // A positive total is labelled 미수 and a negative one 미지급. A zero total
                        // leaves type empty.
                        if (total > 0) newrow["type"] = "(미수)";
                        else if (total < 0) newrow["type"] = "(미지급)";
                        // The grand totals add up only the rows that passed the s_num filter, so
                        // the closing row matches the listed rows.
                        col_total += ptotal;
                        sale_total += nsale;
                        buy_total += nbuy;
                        total_total += total;
                        dt.Rows.Add(newrow);
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();
                // The cumulative row is tagged through RowError in the same way as the statement
                // methods' subtotal rows.
                if (dt.Rows.Count != 0)
                {
                    newrow = dt.NewRow();
                    newrow.RowError = "누계";
                    newrow["onames"] = "(누계)";
                    newrow["pre"] = com_clong(col_total.ToString(), true);
                    newrow["nsale"] = com_clong(sale_total.ToString(), true);
                    newrow["nbuy"] = com_clong(buy_total.ToString(), true);
                    newrow["price"] = com_clong(total_total.ToString(), true);
                    dt.Rows.Add(newrow);
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Returns the sum of Supply.sale_price for one office: atype 3 for "sale" and atype 4 for
        /// "buy". When the two dates differ, the range is inclusive. When they are equal,
        /// everything strictly before that date is summed. No matching rows give 0.
        /// </summary>
        private long sale_price(string o_num, DateTime date1, DateTime date2, string type)
        {
            string start_str = date1.ToString("u").Substring(0, 10);
            string end_str = date2.ToString("u").Substring(0, 10);
            string mysql = "";
            Int64 tmp = 0;
            try
            {
                // Int64.Parse normalises the office number to its integer text, so "007" becomes
                // "7". A non-numeric value throws, is caught below, and the method returns 0.
                o_num = Int64.Parse(o_num).ToString();
                if (type == "sale")
                {
                    // Passing the same date twice is how a caller asks for the opening amount
                    // before that date, not a one-day range.
                    if (date1 != date2)
                    {
                        mysql = "select sum(sale_price) from Supply where atype=3 and adate between cdate('" + start_str + "') and cdate('" + end_str + "') and o_num=" + o_num;
                    }
                    else
                    {
                        mysql = "select sum(sale_price) from Supply where atype=3 and adate < cdate('" + start_str + "') and o_num=" + o_num;
                    }
                }
                else if (type == "buy")
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(sale_price) from Supply where atype=4 and adate between cdate('" + start_str + "') and cdate('" + end_str + "') and o_num=" + o_num;
                    }
                    else
                    {
                        mysql = "select sum(sale_price) from Supply where atype=4 and adate < cdate('" + start_str + "') and o_num=" + o_num;
                    }
                }

                // With any type other than "sale" or "buy", the statement stays empty, execution
                // fails, and the catch leaves the result at 0.
                Oledbcomm.CommandText = mysql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // SUM over no rows gives NULL, which reads as an empty string, so tmp
                        // stays 0 in that case.
                        if (Oledbreader[0].ToString() != "")
                            tmp = ConvertInt64(Oledbreader[0].ToString());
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
            return tmp;
        }
        /// <summary>
        /// Uses the same date rule and return convention as sale_price, but sums
        /// BuySell.total_price: atype 92 for "sale" and atype 91 for "buy".
        /// </summary>
        private long carry_price(string o_num, DateTime date1, DateTime date2, string type)   //  이월금액
        {
            string start_str = date1.ToString("u").Substring(0, 10);
            string end_str = date2.ToString("u").Substring(0, 10);
            Int64 tmp = 0;
            string mysql = "";
            try
            {
                o_num = Int64.Parse(o_num).ToString();
                if (type == "sale")  //  이월 매출
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(total_price) as price from BuySell where atype=92 and adate between cdate('" + start_str + "') and cdate('" + end_str + "') and o_num=" + o_num;
                    }
                    else
                    {
                        mysql = "select sum(total_price) as price from BuySell where atype=92 and adate < cdate('" + start_str + "') and o_num=" + o_num;
                    }
                }
                else if (type == "buy")  //  이월 매입
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(total_price) as price from BuySell where atype=91 and adate between cdate('" + start_str + "') and cdate('" + end_str + "') and o_num=" + o_num;
                    }
                    else
                    {
                        mysql = "select sum(total_price) as price from BuySell where atype=91 and adate < cdate('" + start_str + "') and o_num=" + o_num;
                    }
                }
                Oledbcomm.CommandText = mysql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // The aggregate is read through its price alias. An empty value, from a
                        // SUM over no rows, leaves the result at 0.
                        if (Oledbreader["price"].ToString() != "")
                            tmp = ConvertInt64(Oledbreader["price"].ToString());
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
            return tmp;
        }

        /// <summary>
        /// Computes one office's balance in three steps that share tmp. It starts with the BuySell
        /// total for atype 1 ("buy") or 2 ("sale"), subtracts one set of Call amounts, then adds
        /// another. For example, 1000 - 300 + 50 = 750. Equal dates mean everything before that
        /// date, and different dates mean the inclusive range.
        /// </summary>
        private long collect_payment_total_nright1(string o_num, DateTime date1, DateTime date2, string type)  //  전체 총미수 구하는거
        {
            string start_str = date1.ToString("u").Substring(0, 10);
            string end_str = date2.ToString("u").Substring(0, 10);
            Int64 tmp = 0;
            string mysql = "";
            try
            {
                o_num = Int64.Parse(o_num).ToString();
                if (type == "buy")
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(total_price) as total_nright from BuySell where (atype=1) and o_num=" + o_num + " and adate between cdate('" + start_str + "') and cdate('" + end_str + "')";
                    }
                    else
                    {
                        mysql = "select sum(total_price) as total_nright from BuySell where (atype=1) and o_num=" + o_num + " and adate < cdate('" + start_str + "')";
                    }
                }
                else if (type == "sale")
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(total_price) as total_nright from BuySell where (atype=2) and o_num=" + o_num + " and adate between cdate('" + start_str + "') and cdate('" + end_str + "')";
                    }
                    else
                    {
                        mysql = "select sum(total_price) as total_nright from BuySell where (atype=2) and o_num=" + o_num + " and adate < cdate('" + start_str + "')";
                    }
                }
                // The first query sets tmp outright, and an empty sum resets it to 0. The two Call
                // queries below only add to it or subtract from it.
                Oledbcomm.CommandText = mysql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_nright"].ToString() != "")
                            tmp = ConvertInt64(Oledbreader["total_nright"].ToString());
                        else
                            tmp = 0;
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // The Call queries filter on the Call table's own cdate column, which is compared
                // against values built with the cdate() conversion function.
                if (type == "buy")
                {
                    if (date1 != date2)
                    {
                        // For "buy", Call rows of types 2, 13, 22, 23 and 31 are subtracted. For
                        // "sale", types 1, 13, 21 and 31 are subtracted.
                        mysql = "select sum(call_price) as total_nright from Call where atype=1 and o_num=" + o_num + " and cdate between cdate('" + start_str + "') and cdate('" + end_str + "') and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                    else
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=1 and o_num=" + o_num + " and cdate < cdate('" + start_str + "') and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                }
                else if (type == "sale")
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=2 and o_num=" + o_num + " and cdate between cdate('" + start_str + "') and cdate('" + end_str + "') and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=2 and o_num=" + o_num + " and cdate < cdate('" + start_str + "') and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                }
                Oledbcomm.CommandText = mysql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        if (Oledbreader["total_nright"].ToString() != "")
                            tmp -= ConvertInt64(Oledbreader["total_nright"].ToString());
                    }
                    catch (Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // This third query uses the opposite type sets from the one above. Types 13 and 31
                // appear in both sets, so their amounts cancel in the result.
                if (type == "buy")
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=1 and o_num=" + o_num + " and cdate between cdate('" + start_str + "') and cdate('" + end_str + "') and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                    else
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=1 and o_num=" + o_num + " and cdate < cdate('" + start_str + "') and (call_type=1 or call_type=13 or call_type=21 or call_type=31)";
                    }
                }
                else if (type == "sale")
                {
                    if (date1 != date2)
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=2 and o_num=" + o_num + " and cdate between cdate('" + start_str + "') and cdate('" + end_str + "') and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                    else
                    {
                        mysql = "select sum(call_price) as total_nright from Call where atype=2 and o_num=" + o_num + " and cdate < cdate('" + start_str + "') and (call_type=2 or call_type=13 or call_type=22 or call_type=23 or call_type=31)";
                    }
                }
                Oledbcomm.CommandText = mysql;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        // An empty sum leaves tmp unchanged. Otherwise the amount is added to the
                        // running value from the two steps above.
                        if (Oledbreader["total_nright"].ToString() != "")
                            tmp += ConvertInt64(Oledbreader["total_nright"].ToString());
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
                // An error anywhere, including an unparsable o_num, is reported. The method then
                // returns tmp as it stood after the last completed step.
                exception(e.ToString());
            }
            return tmp;
        }
    }
}
