/*
 * Payroll data access over a shared OleDb command and data adapter, covering salary ledgers
 * (EmpSalaryList), per-employee monthly salary rows (EmpSalary), allowance and deduction lines
 * (EmpRecv, EmpDeduct) and their attribute catalogue (EmpAttr). Each public method overwrites the
 * class-level Oledbcomm.CommandText and runs one or a few statements. It then returns either a
 * DataTable, most of them also kept in the shared dt field, or a count or flag. Most numbers and
 * dates are formatted straight into the SQL text. Free text mostly goes through positional '?'
 * parameters, which SetParameters binds and the helpers clear after each run so none carry into
 * the next statement. Exceptions inside the try blocks are passed as text to exception(...) and
 * turned into a fallback such as 0, false, -1, an empty table or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN
    {
        /// <summary>
        /// OleDb binds parameters by position, not by name, so every parameter is named '?' and the
        /// order of values must match the order of '?' markers in the current CommandText. For
        /// example, Db_insertEmpAttr passes (group, attr_name) because its VALUES list has the
        /// group marker first. Old parameters are cleared first so they cannot shift the positions,
        /// and a null value is sent as DBNull.Value.
        /// </summary>
        private void SetParameters(object[] values)
        {
            Oledbcomm.Parameters.Clear();
            foreach (object value in values)
                Oledbcomm.Parameters.AddWithValue("?", value ?? DBNull.Value);
        }

        /// <summary>
        /// Binds the values, runs the current CommandText as a non-query and returns the affected
        /// row count. The finally block clears the parameters even when execution throws, because
        /// later methods set a new CommandText on the same command without clearing it themselves;
        /// the exception itself still reaches the caller.
        /// </summary>
        private int ExecuteParameterized(params object[] values)
        {
            SetParameters(values);
            try
            {
                return Oledbcomm.ExecuteNonQuery();
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }

        /// <summary>
        /// Same bind, run and clear sequence as ExecuteParameterized, but returns the first column
        /// of the first row, which the count(*) checks convert to a number.
        /// </summary>
        private object ScalarParameterized(params object[] values)
        {
            SetParameters(values);
            try
            {
                return Oledbcomm.ExecuteScalar();
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }

        /// <summary>
        /// Fills the given table through Oledbadapter with the values bound to Oledbcomm, so the
        /// caller must already have set Oledbcomm as the adapter's SelectCommand. An empty values
        /// array leaves the command without parameters, which is how Db_EmpAttrList runs
        /// unfiltered.
        /// </summary>
        private void FillParameterized(DataTable table, params object[] values)
        {
            SetParameters(values);
            try
            {
                Oledbadapter.Fill(table);
            }
            finally
            {
                Oledbcomm.Parameters.Clear();
            }
        }

        /// <summary>
        /// Removes a salary ledger and its dependent rows, returning 1 when every statement ran and
        /// 0 after an exception. The ledger row goes first, then the EmpSalary nums pointing at it
        /// are read into dt. EmpRecv and EmpDeduct rows are keyed by the EmpSalary num in their
        /// list_num column, not by the ledger num.
        /// </summary>
        public Int64 Db_deleteEmpSalaryList(Int64 num)
        {
            try
            {
                Oledbcomm.CommandText = String.Format("DELETE FROM EmpSalaryList where num={0}", num);
                Oledbcomm.ExecuteNonQuery();

                Oledbcomm.CommandText = String.Format("SELECT num FROM EmpSalary where list_num={0}", num);
                dt = new DataTable();
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
                // The loop walks rows already read into dt, so deleting EmpSalary rows inside it
                // does not change the iteration. With three salary rows the EmpSalary delete runs
                // three times, with only the first removing anything, and the EmpRecv/EmpDeduct
                // deletes run once per salary num.
                foreach (DataRow dr in dt.Rows)
                {
                    Int64 empsalary_num = 0;
                    // If a num cannot be converted, the error is reported and the child deletes
                    // below run with 0 as the key.
                    try
                    {
                        empsalary_num = Convert.ToInt64(dr["num"]);
                    }
                    catch (Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    //급여대장과 연결된 사원별 급여 모두 삭제
                    Oledbcomm.CommandText = String.Format("DELETE FROM EmpSalary where list_num={0}", num);
                    Oledbcomm.ExecuteNonQuery();

                    //사원별 급여와 연결된 수당/공제 항목들도 모두 삭제
                    Oledbcomm.CommandText = String.Format("DELETE FROM EmpRecv where list_num={0}", empsalary_num);
                    Oledbcomm.ExecuteNonQuery();
                    Oledbcomm.CommandText = String.Format("DELETE FROM EmpDeduct where list_num={0}", empsalary_num);
                    Oledbcomm.ExecuteNonQuery();
                }
                return 1;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Returns true when at least one ledger row was updated, and false both for a missing row
        /// and for an exception. The notice text is bound as the single '?' parameter, while num is
        /// formatted into the SQL.
        /// </summary>
        public bool Db_updateEmpSalaryNotice(Int64 num, string content)
        {
            Oledbcomm.CommandText = String.Format("UPDATE `EmpSalaryList` SET  `notice` =  ? WHERE  `EmpSalaryList`.`num` ={0}", num);
            try
            {
                Int64 n = ExecuteParameterized(content);
                if (n == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// Lists employees with the department name joined from Part, which is null when part_num
        /// has no match. An empty str returns everyone ordered by Users.num. Any other value is
        /// matched anywhere in uname through a LIKE parameter (str 'kim' binds '%kim%'), and that
        /// branch has no ORDER BY.
        /// </summary>
        public DataTable Db_salary_user(string str)
        {
            dt = new DataTable("user");
            try
            {
                if (str == "")
                {
                    Oledbcomm.CommandText = "select Users.num,ucode,uname,uresno,zipcode,uaddress1,uaddress2,uphone,ucellphone, cstr(udate) as u_date ,part_name, ustatus,umemo from Users LEFT OUTER JOIN Part ON Part.num=Users.part_num order by Users.num";
                }
                else
                {
                    Oledbcomm.CommandText = "select Users.num,ucode,uname,uresno,zipcode,uaddress1,uaddress2,uphone,ucellphone, cstr(udate) as u_date ,part_name, ustatus,umemo from Users LEFT OUTER JOIN Part ON Part.num=Users.part_num where uname like ?";
                }

                Oledbadapter.SelectCommand = Oledbcomm;
                if (str == "")
                    Oledbadapter.Fill(dt);
                else
                    FillParameterized(dt, "%" + str + "%");
                for (int i = 0; i < dt.Rows.Count; ++i)
                {
                    // u_date is selected as text via cstr, so it can take back the reformatted
                    // value. It is parsed to DateTime, written with the 'u' pattern (yyyy-MM-dd
                    // HH:mm:ssZ) and cut to its first 10 characters, the yyyy-MM-dd date. The next
                    // line turns line breaks in umemo into spaces so each memo is one line of
                    // text.
                    dt.Rows[i]["u_date"] = Convert.ToDateTime(dt.Rows[i]["u_date"]).ToString("u").Substring(0, 10);
                    dt.Rows[i]["umemo"] = dt.Rows[i]["umemo"].ToString().Replace('\n', ' ').Replace('\r', ' ');
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Reads one ledger row by num. price_total is declared as Int64 before Fill, so the
        /// adapter reuses that column and converts the stored total into it; the other columns take
        /// the provider's types.
        /// </summary>
        public DataTable Db_salary(Int64 num)
        {
            dt = new DataTable("EmpSalaryList");
            try
            {
                dt.Columns.Add("price_total", typeof(Int64));
                Oledbcomm.CommandText = String.Format("SELECT num, yy, mm, edate, notice, price_total, user_count, user_nplan, user_plan, user_nrecv, user_recv FROM EmpSalaryList WHERE num ={0}", num);
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Recomputes the head counts and pay total for ledger salary_list_num from the salary rows
        /// of firstdate's month and writes them back into that ledger row. Returns 'Success',
        /// 'failed' when the UPDATE throws, or 'DontGatherData' when the summary query throws or
        /// yields no row, so callers must compare these exact strings.
        /// </summary>
        public string Db_mtotalEmpSalaryList(Int64 salary_list_num, DateTime firstdate)
        {
            dt = new DataTable("EmpSalaryList");

            try
            {
                //이번달 최고 인원과 최고 금액, 이달의 정기급여 요청건수, 요청완료/예약건수
                dt.Columns.Add("price_total", typeof(Int64));
                // {0} and {1} are the year and two-digit month matched against EmpSalary.yy/mm,
                // {2} is firstdate inside a #...# date literal, and {3} is firstdate as yyyy-MM-dd
                // text compared with the text columns complete_recv and odate. The '/' in a custom
                // format becomes the culture's date separator, hence the Replace back to '/'.
                // Count(*) counts every active user, Count(EmpSalary.user_num) counts only those
                // with a salary row, and recv is 1 when complete_recv sorts after {3}.
                Oledbcomm.CommandText = String.Format(
                @"SELECT Count(*) as user_count,  Count(EmpSalary.user_num) as planned, IIF(isnull(sum(EmpSalary.recv)), 0, sum(EmpSalary.recv)) as user_recv, 
IIF(isnull(sum(EmpSalary.price_basic + EmpSalary.price_benefit)), 0, sum(EmpSalary.price_basic + EmpSalary.price_benefit)) as price_total 
  FROM (Users left join 
(SELECT user_num, yy, mm, IIF(complete_recv > '{3}', 1, 0) as recv ,  price_basic, price_benefit FROM EmpSalary where yy='{0}' and mm='{1}' ) as EmpSalary ON (Users.num = EmpSalary.user_num))
WHERE Users.udate <= #{2}# and Users.odate >= '{3}'",
firstdate.ToString("yyyy"), firstdate.ToString("MM"), firstdate.ToString("MM/dd/yyyy").Replace('-', '/'), firstdate.ToString("yyyy-MM-dd"));

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                return "DontGatherData";
            }

            // Worked example with 10 active users, 7 of them with a salary row and 4 received:
            // user_nplan = 10 − 7 = 3, user_plan = 7 − 4 = 3, user_nrecv = 10 − 4 = 6, user_recv =
            // 4. An aggregate query without GROUP BY returns one row even when nothing matches,
            // and IIF turns null sums into 0.
            if (dt.Rows.Count >= 1)
            {
                DataRow row = dt.Rows[0];
                Int64 price_total = Convert.ToInt64(row["price_total"]);
                Int64 user_count = Convert.ToInt64(row["user_count"]);
                Int64 user_nplan = user_count - Convert.ToInt64(row["planned"]);
                Int64 user_recv = Convert.ToInt64(row["user_recv"]);
                Int64 user_plan = Convert.ToInt64(row["planned"]) - Convert.ToInt64(row["user_recv"]);
                Int64 user_nrecv = user_count - user_recv;

                try
                {
                    // All six figures are written into the ledger row as quoted text. An exception
                    // here is not passed to exception(...); it only becomes 'failed'.
                    Oledbcomm.CommandText = String.Format(
"UPDATE  EmpSalaryList SET  `price_total` =  '{1}',`user_count` =  '{2}',`user_nplan` =  '{3}',`user_plan` =  '{4}',`user_nrecv` =  '{5}',`user_recv` =  '{6}' WHERE  `EmpSalaryList`.`num` ={0}"
, salary_list_num, price_total, user_count, user_nplan, user_plan, user_nrecv, user_recv);

                    Oledbcomm.ExecuteNonQuery();
                    return "Success";
                }
                catch
                {
                    return "failed";
                }

            }
            else return "DontGatherData";
        }

        public DataTable Db_getBeforeEmpSalary(Int64 user_num, String before_yyyy, String before_mm, String current_yyyy, String current_mm)
        {
            // Builds a starting row for a new month from an employee's row in an earlier month.
            // The before_yyyy/before_mm row is read, but yy and mm are relabelled as
            // current_yyyy/current_mm, edate becomes NOW(), and complete_recv, memo and memo_admin
            // come back empty; num and list_num stay those of the earlier row. The year and month
            // arguments are strings, so the d4/d2 specifiers have no effect and callers must pass
            // them already padded ('03', not '3'). uname, ucode, part_name and ustatus are not
            // selected, so they hold DBNull in every row.
            dt = new DataTable("EmpSalary");
            try
            {
                //자료가 공란으로 넘어오지 않도록 강제로 공백의 값을 넣음.
                dt.Columns.Add("uname", typeof(string));
                dt.Columns.Add("ucode", typeof(string));
                dt.Columns.Add("part_name", typeof(string));
                dt.Columns.Add("ustatus", typeof(string));
                dt.Columns.Add("price_ref", typeof(Int64));
                dt.Columns.Add("price_basic", typeof(Int64));
                dt.Columns.Add("price_benefit", typeof(Int64));
                dt.Columns.Add("price_deduct", typeof(Int64));

                Oledbcomm.CommandText = string.Format(
@"SELECT num, list_num, user_num, '' as  complete_recv, NOW() as edate, '{3}' as yy, '{4}' as mm, '' as memo, '' as memo_admin, stype, price_ref, amount, amount_max, price_basic, price_recv, price_deduct, price_benefit 
FROM EmpSalary WHERE yy='{1:d4}' and mm = '{2:d2}' and user_num={0}", user_num, before_yyyy, before_mm, current_yyyy, current_mm);
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Lists every employee active in month yy/mm, paired with that month's salary row when one
        /// exists. Users are kept when udate is on or before the month's last day and odate is on
        /// or after it. Where the left join finds no EmpSalary row, each IIF falls back to the
        /// Users/Part value or 0, salary_num becomes -1, and planned carries the label for a
        /// missing row.
        /// </summary>
        public DataTable Db_EmpSalaryUserList(String yy, String mm)
        {
            dt = new DataTable("EmpSalary");

            dt.Columns.Add("price_ref", typeof(Int64));
            dt.Columns.Add("price_basic", typeof(Int64));
            dt.Columns.Add("price_recv", typeof(Int64));
            dt.Columns.Add("price_deduct", typeof(Int64));
            dt.Columns.Add("price_benefit", typeof(Int64));

            //이번달 말일날자 계산
            DateTime current_month = Convert.ToDateTime(yy + "-" + mm + "-01");
            // The last day is the first of mm plus one month minus one day: mm '04' gives day 30,
            // and mm '02' gives day 28 or 29. yy and mm are parsed here, outside the try, so a
            // value that does not form a date throws to the caller instead of reaching
            // exception(...).
            DateTime month_last_day = current_month.AddMonths(1).AddDays(-1);

            // {0} is the last day inside a #...# date literal written day-first (dd/MM/yyyy). {1}
            // and {2} are yy and mm converted to Int64, so d4/d2 pad them and mm '3' becomes '03',
            // matching the stored text. {3} is the last day as yyyy-MM-dd for the text comparison
            // with odate.
            try
            {
                //사원별 급여내용을 가져오되, 설정되어 있지 않으면 사원리스트 테이블에서 자료를 가져옴
                Oledbcomm.CommandText = String.Format(@"
                         SELECT IIF(isnull(EmpSalary.num), '미입력', '입력') as planned,  IIF(isnull(EmpSalary.num), -1, EmpSalary.num) as salary_num, EmpSalary.list_num as list_num, Users.num as user_num, IIF(isnull(EmpSalary.part_name), Part.part_name, 
               EmpSalary.part_name) AS part_name, IIF(isnull(EmpSalary.uname), Users.uname, EmpSalary.uname) AS uname, 
               IIF(isnull(EmpSalary.ucode), Users.ucode, EmpSalary.ucode) AS ucode, IIF(isnull(EmpSalary.ustatus), 
               Users.ustatus, EmpSalary.ustatus) AS ustatus, EmpSalary.complete_recv as complete_recv, EmpSalary.edate as edate, EmpSalary.yy as yy, 
               EmpSalary.mm as mm, IIF(isnull(EmpSalary.[memo]), '', EmpSalary.[memo]) as `memo`, IIF(isnull(EmpSalary.memo_admin), '', EmpSalary.memo_admin) as memo_admin, IIF(isnull(EmpSalary.stype), Users.stype, EmpSalary.stype) AS stype, 
               IIF(isnull(EmpSalary.price_ref), Users.price, EmpSalary.price_ref) AS price_ref, IIF(isnull(EmpSalary.amount), 
               Users.amount, EmpSalary.amount) AS amount, IIF(isnull(EmpSalary.amount_max), 0, EmpSalary.amount_max) 
               AS amount_max, IIF(isnull(EmpSalary.price_basic), 0, EmpSalary.price_basic) AS price_basic, 
               IIF(isnull(EmpSalary.price_recv), 0, EmpSalary.price_recv) AS price_recv, IIF(isnull(EmpSalary.price_deduct), 0, 
               EmpSalary.price_deduct) AS price_deduct, IIF(isnull(EmpSalary.price_benefit), 0, EmpSalary.price_benefit) 
               AS price_benefit, Users.udate as udate, Users.odate as odate, Users.account as Account, Users.email as Email
FROM
 ( (SELECT * FROM Users WHERE Users.udate <= #{0}# and Users.odate >= '{3}' ) AS Users 
Left outer join (SELECT * FROM EmpSalary where yy='{1:d4}' and mm='{2:d2}') as EmpSalary On Users.num = EmpSalary.user_num) 
Left Outer Join Part On Users.part_num = Part.num", month_last_day.ToString("dd/MM/yyyy").Replace('-', '/'), Convert.ToInt64(yy), Convert.ToInt64(mm), month_last_day.ToString("yyyy-MM-dd"));
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Counts the salary rows for one employee in one ledger. On an error only the message is
        /// reported and 0 is returned, the same value as finding no rows.
        /// </summary>
        public int Db_check_EmpSalary(Int64 salaryNum, Int64 user_num)
        {
            int count = 0;
            try
            {
                Oledbcomm.CommandText = String.Format("SELECT count(*) FROM EmpSalary WHERE list_num={0} and user_num={1}", salaryNum, user_num);
                count = Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString());
            }
            catch (Exception ex)
            {
                exception(ex.Message);
            }
            return count;
        }

        /// <summary>
        /// Reads an employee's salary rows for one ledger with the price columns pre-typed as
        /// Int64. complete_recv is mapped to '' when null, so unreceived rows read as empty text,
        /// the same blank value Db_cancelRecv writes.
        /// </summary>
        public DataTable Db_EmpSalaryItem(Int64 salaryNum, Int64 user_num)
        {
            dt = new DataTable("EmpSalary");

            dt.Columns.Add("price_ref", typeof(Int64));
            dt.Columns.Add("price_basic", typeof(Int64));
            dt.Columns.Add("price_recv", typeof(Int64));
            dt.Columns.Add("price_deduct", typeof(Int64));
            dt.Columns.Add("price_benefit", typeof(Int64));
            try
            {
                //  ISNULL 함수 사용금지(Crystal Report 에러남)  
                Oledbcomm.CommandText = String.Format(
@"SELECT num, list_num, user_num, part_name, ucode, uname, ustatus,  IIF(isnull(complete_recv), '', complete_recv) as complete_recv, edate, yy, mm, [memo], memo_admin, stype, price_ref, amount, amount_max, price_basic, price_recv, price_deduct, price_benefit FROM EmpSalary WHERE list_num={0} and user_num={1}", salaryNum, user_num);
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Returns report data for one salary row. Name, code, step, account and email come from
        /// Users; month, basic pay, department, status, memo and amount_max come from EmpSalary;
        /// and notice comes from its ledger. The WHERE on EmpSalary.num keeps only rows for that
        /// salary number, and the verbatim SQL's CRLF line breaks are replaced with spaces before
        /// it is sent.
        /// </summary>
        public DataTable Db_ReportEmpSalary(Int64 salary_num)
        {
            dt = new DataTable();

            try
            {
                dt.Columns.Add("price_basic", typeof(Int64));

                Oledbcomm.CommandText = String.Format(
@"SELECT Users.uname as uname, Users.ucode as ucode, EmpSalary.yy as yy, EmpSalary.mm as mm, 
EmpSalary.price_basic as price_basic, EmpSalary.part_name as part_name, EmpSalary.ustatus as ustatus, Users.sstep as sStep, Users.account as account, Users.email as email
, EmpSalary.amount_max as amount_max, EmpSalaryList.notice as notice, EmpSalary.`memo` as `memo`
from 
(Users Left outer join EmpSalary On Users.num = EmpSalary.user_num) 
Left Outer Join EmpSalaryList On EmpSalaryList.num = EmpSalary.list_num
where EmpSalary.num = {0}", salary_num).Replace("\r\n", " ");
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Counts an employee's salary rows for beforeMonthDT's month. Year and month arrive as
        /// strings already formatted with 'yyyy' and 'MM', so the d4/d2 specifiers are ignored and
        /// the padding comes from those formats: month 3 gives '03'.
        /// </summary>
        public int Db_check_BeforeEmpSalaryItem(Int64 user_num, DateTime beforeMonthDT)
        {
            int count = 0;
            try
            {
                Oledbcomm.CommandText = String.Format("SELECT count(*) FROM EmpSalary WHERE user_num={0} and yy='{1:d4}' and mm='{2:d2}'",
                                    user_num, beforeMonthDT.ToString("yyyy"), beforeMonthDT.ToString("MM"));
                count = Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString());
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return count;
        }
        /// <summary>
        /// Finds the num of an employee's salary row for a month, with the Int64 year and month
        /// padded by d4/d2 (3 becomes '03'). With no matching row ExecuteScalar returns null and
        /// ToString throws, so the error is reported and 0 is returned. With several rows the first
        /// row's num is returned.
        /// </summary>
        public Int64 getEmpSalaryNum(Int64 user_num, Int64 current_yy, Int64 current_mm)
        {
            Int64 empsalary_num = 0;
            String sQuery = String.Format("SELECT num FROM EmpSalary WHERE user_num = {0} and yy='{1:d4}' and mm='{2:d2}'",
                user_num, current_yy, current_mm);
            try
            {
                Oledbcomm.CommandText = sQuery;
                String numStr = Oledbcomm.ExecuteScalar().ToString();
                empsalary_num = Convert.ToInt64(numStr);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return empsalary_num;
        }


        /// <summary>
        /// Lists salary rows whose month lies between startDT and endDT. The month is rebuilt as
        /// yy-mm-01 text and compared with startDT/endDT as yyyy-MM-dd text, which orders correctly
        /// because both sides are zero-padded. A startDT on the 15th therefore excludes its own
        /// month, since that month's yy-mm-01 sorts before the start.
        /// </summary>
        public DataTable Db_EmpSalaryBatchList(DateTime startDT, DateTime endDT, string recv_mod = "")
        {
            // 'recv' keeps rows whose complete_recv is blank after trimming, meaning not yet
            // received. 'cancel' keeps rows received between startDT and endDT. Any other mode,
            // including the default '', adds no filter.
            string recv_filter = "";
            //init:처음, recv:수령처리, cancel:수령취소, Find:찾기, ListDelete:삭제
            switch (recv_mod)
            {
                case "recv":
                    recv_filter = String.Format("and TRIM(both ' ' from EmpSalary.complete_recv) = ''");
                    break;
                case "cancel":
                    recv_filter = String.Format(" and TRIM(both ' ' from EmpSalary.complete_recv) >= '{0}' and TRIM(both ' ' from EmpSalary.complete_recv) <= '{1}'", startDT.ToString("yyyy-MM-dd"), endDT.ToString("yyyy-MM-dd"));
                    break;
                default:
                    break;
            }

            // price_total is computed in SQL as price_basic + price_benefit; it and the other
            // price columns are pre-typed Int64 so Fill converts into them.
            dt = new DataTable();
            try
            {
                dt.Columns.Add("price_basic", typeof(Int64));
                dt.Columns.Add("price_recv", typeof(Int64));
                dt.Columns.Add("price_deduct", typeof(Int64));
                dt.Columns.Add("price_benefit", typeof(Int64));
                dt.Columns.Add("price_total", typeof(Int64));

                Oledbcomm.CommandText = String.Format(
@"SELECT EmpSalary.yy as yy, EmpSalary.mm as mm, (EmpSalary.yy + '-'  + EmpSalary.mm), EmpSalary.yy+'-'+EmpSalary.mm as yymm,
EmpSalary.list_num as list_num, EmpSalary.ucode as ucode ,EmpSalary.edate as edate, EmpSalary.ustatus as ustatus, EmpSalary.uname as uname,  Users.account as Account, Users.email as Email,
EmpSalary.part_name as part_name, EmpSalary.num as num, EmpSalary.complete_recv as complete_recv, ('매월'+Users.sDate+ '일') as sDate, EmpSalary.price_basic as price_basic, EmpSalary.price_recv as price_recv, 
EmpSalary.price_deduct as price_deduct, EmpSalary.price_benefit as price_benefit
, (EmpSalary.price_basic + EmpSalary.price_benefit) as price_total
FROM 
EmpSalary LEFT OUTER JOIN Users ON (EmpSalary.user_num = Users.num)
WHERE (EmpSalary.yy+'-'+EmpSalary.mm+'-01') >= '{0}' and (EmpSalary.yy+'-'+EmpSalary.mm+'-01') <= '{1}'
 {2}
ORDER BY yy DESC, mm DESC,  sDate asc, complete_recv DESC

", startDT.ToString("yyyy-MM-dd"), endDT.ToString("yyyy-MM-dd"), recv_filter);
                // The adapter's SelectCommand is not assigned in this method, so this Fill relies
                // on an earlier method having bound Oledbadapter to Oledbcomm. Rows come newest
                // month first, then by the sDate text, then by complete_recv descending, which
                // puts blank values after dated ones.
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return dt;
        }

        //단순히 수령처리만 할때 사용
        public bool Db_completeRecv(Int64 salary_num, DateTime recv_date)
        {
            try
            {
                // Marks a salary row as received by storing recv_date as yyyy-MM-dd text, the
                // format the 'cancel' range filter and the ledger totals compare against. Returns
                // true when a row was updated.
                Oledbcomm.CommandText = String.Format("UPDATE `EmpSalary` SET  `complete_recv` = '{1}' WHERE  `EmpSalary`.`num` ={0}", salary_num, recv_date.ToString("yyyy-MM-dd"));
                Int64 n = Oledbcomm.ExecuteNonQuery();
                if (n == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Clears the received mark by writing an empty string rather than NULL, which is what the
        /// 'recv' filter of Db_EmpSalaryBatchList matches. Returns false when no row has that num
        /// or on error.
        /// </summary>
        public bool Db_cancelRecv(Int64 salary_num)
        {
            try
            {
                Oledbcomm.CommandText = String.Format("UPDATE `EmpSalary` SET  `complete_recv` = '' WHERE  `EmpSalary`.`num` ={0}", salary_num);
                Int64 n = Oledbcomm.ExecuteNonQuery();
                if (n == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// Only the EmpSalary row with this num is deleted; EmpRecv and EmpDeduct rows keyed to it
        /// are not touched here. Returns false for no match or an error.
        /// </summary>
        public bool Db_deleteEmpSalary(Int64 salary_num)
        {
            try
            {
                Oledbcomm.CommandText = String.Format("DELETE FROM `EmpSalary` WHERE `num`={0}", salary_num);
                int m = Oledbcomm.ExecuteNonQuery();
                if (m == 0) return false;
                return true;
            }
            catch (System.Exception ex)
            {
                exception(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Inserts a salary row from the first row of nEmpSalary and returns the new row's num, -1
        /// when that row is null, or 0 on failure. list_num and user_num are written as numbers and
        /// edate as today's yyyy-MM-dd; the other 16 values are bound to the 16 '?' markers.
        /// </summary>
        public Int64 Db_insertNewEmpSalary(Int64 list_num, Int64 user_num, Int64 yy, Int64 mm, DataTable nEmpSalary)
        {
            Int64 empsalary_num = 0;

            DataRow newRow = nEmpSalary.Rows[0];
            if (newRow == null)
            {
                return -1;
            }

            try
            {
                Oledbcomm.CommandText = @"INSERT INTO EmpSalary 
(list_num, user_num, ucode, uname, part_name, ustatus, yy, mm, edate, `memo`, stype, price_ref, amount, price_basic, price_recv, price_deduct, price_benefit, amount_max, memo_admin) VALUES (";
                Oledbcomm.CommandText += list_num + ", ";
                Oledbcomm.CommandText += user_num + ", ";
                // Marker order is ucode, uname, part_name, ustatus, yy and mm, then the literal
                // edate, then memo, stype, price_ref, amount, price_basic, price_recv,
                // price_deduct, price_benefit, amount_max and memo_admin. The argument list below
                // must keep exactly this order.
                Oledbcomm.CommandText += "?, ";
                Oledbcomm.CommandText += "?, ";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "'" + DateTime.Now.ToString("yyyy-MM-dd") + "', ";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?,";
                Oledbcomm.CommandText += "?)";

                // Every value is sent as text, and a DBNull field becomes an empty string via
                // ToString. mm is the exception: it is re-padded (so '3' becomes '03') to match
                // the two-digit month the queries compare against, so it must hold a number or the
                // conversion throws into the catch.
                empsalary_num = ExecuteParameterized(newRow["ucode"].ToString(), newRow["uname"].ToString(), newRow["part_name"].ToString(),
                    newRow["ustatus"].ToString(),
                    newRow["yy"].ToString(),
                    String.Format("{0:d2}", Convert.ToInt32(newRow["mm"].ToString())),
                    newRow["memo"].ToString(),
                    newRow["stype"].ToString(),
                    newRow["price_ref"].ToString(),
                    newRow["amount"].ToString(),
                    newRow["price_basic"].ToString(),
                    newRow["price_recv"].ToString(),
                    newRow["price_deduct"].ToString(),
                    newRow["price_benefit"].ToString(),
                    newRow["amount_max"].ToString(),
                    newRow["memo_admin"].ToString());
                // The affected-row count, 1 on success, is replaced by the new row's num, looked
                // up by list_num and user_num; if several rows share that pair, the first one
                // returned wins.
                if (empsalary_num > 0)
                {
                    //사원급여 생성에 성공하면 num값을 반환
                    Oledbcomm.CommandText = String.Format("SELECT num FROM EmpSalary WHERE list_num = {0} and user_num={1}", list_num, user_num);
                    empsalary_num = Convert.ToInt64(Oledbcomm.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return empsalary_num;
        }





        /// <summary>
        /// A num of -1 returns 0 without touching the database. Otherwise the method returns the
        /// number of EmpRecv rows deleted, or 0 after an error.
        /// </summary>
        public int Db_deleteEmpRecv(Int64 num)
        {
            if (num == -1) return 0;

            int n = 0;
            try
            {
                Oledbcomm.CommandText = String.Format("DELETE From EmpRecv WHERE num={0}", num);
                n = Oledbcomm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                exception(ex.Message);
            }
            return n;
        }
        /// <summary>
        /// Same -1 guard as Db_deleteEmpRecv, for EmpDeduct; 0 is returned both for -1 and for an
        /// error.
        /// </summary>
        public int Db_deleteEmpDeduct(Int64 num)
        {
            if (num == -1) return 0;
            int n = 0;
            try
            {
                Oledbcomm.CommandText = String.Format("DELETE From EmpDeduct WHERE num={0}", num);
                n = Oledbcomm.ExecuteNonQuery();
                return n;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Updates one allowance line from a row shaped like EmpRecvList's output. It reads
        /// apply_values because that column holds the raw apply value, while EmpRecvList's `apply`
        /// column holds a display label. The three values are bound in SET order: price,
        /// apply_amount, apply.
        /// </summary>
        public int Db_updateEmpRecv(Int64 num, DataRow item)
        {
            int n = 0;
            try
            {
                Oledbcomm.CommandText = String.Format(
@"UPDATE  `EmpRecv` SET  `price` =  ?,
`apply_amount` =  ?,
`apply` =  ? WHERE  `EmpRecv`.`num` ={0};", num);
                n = ExecuteParameterized(item["price"].ToString(), item["apply_amount"].ToString(), item["apply_values"].ToString());
            }
            catch (Exception ex)
            {
                exception(ex.Message);
                return 0;
            }
            return n;
        }

        /// <summary>
        /// Updates price and apply_amount of one deduction line, bound in that order, and returns
        /// the affected row count or 0 on error.
        /// </summary>
        public int Db_updateEmpDeduct(Int64 num, DataRow item)
        {
            int n = 0;
            try
            {
                Oledbcomm.CommandText = String.Format("UPDATE `EmpDeduct` SET `price` = ?, `apply_amount`=? WHERE `EmpDeduct`.`num`={0};", num);
                n = ExecuteParameterized(item["price"].ToString(), item["apply_amount"].ToString());
                return n;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return 0;
        }
        /// <summary>
        /// Only attr_name is bound as a parameter. num, price, apply_amount and apply are formatted
        /// into the SQL, the last three as quoted text, with apply_amount written in the current
        /// culture's number format. Returns the affected row count, or 0 on error.
        /// </summary>
        public Int64 Db_updateEmpAttr(Int64 num, char value_apply, Int64 value_price, decimal value_apply_amount, string attr_name)
        {
            Int64 n = 0;
            try
            {
                Oledbcomm.CommandText = String.Format(
@"UPDATE `EmpAttr` SET `price` = '{1}', `apply_amount`='{2}', `apply`='{3}', `attr_name`=? 
WHERE `EmpAttr`.`num`={0};", num, value_price, value_apply_amount, value_apply);
                n = ExecuteParameterized(attr_name);
                return n;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Lists EmpAttr rows, optionally filtered by group and by a name fragment. group 'all'
        /// skips the group filter; otherwise only its first three characters are compared, and
        /// because Substring runs before the try, group must then be at least three characters
        /// long. values follows the order the '?' markers are appended: group 'recv' with search
        /// 'meal' binds 'rec' then '%meal%'.
        /// </summary>
        public DataTable Db_EmpAttrList(String group = "all", String strSearch = "", Boolean boolEAddColumn = true)
        {
            dt = new DataTable("EmpAttr");
            String where_clause = "";
            List<object> values = new List<object>();
            if (group != "all")
            {
                where_clause = " WHERE `group` = ?";
                values.Add(group.Substring(0, 3));
            }

            if (strSearch != "")
            {
                if (where_clause == "")
                    where_clause = " WHERE `attr_name` like ?";
                else
                    where_clause += " AND `attr_name` like ?";
                values.Add("%" + strSearch + "%");
            }

            try
            {
                dt = new DataTable();
                // The requested Int64 price_total column is not in the SELECT, so it starts as
                // DBNull in every row.
                if (boolEAddColumn == true)
                {
                    dt.Columns.Add("price_total", typeof(Int64));
                }
                Oledbcomm.CommandText = "SELECT num , attr_name, `apply`, apply_amount, price, edate FROM EmpAttr " + where_clause;
                Oledbadapter.SelectCommand = Oledbcomm;
                FillParameterized(dt, values.ToArray());
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }

        public DataTable Db_EmpAttrItem(Int64 num)
        {
            dt = new DataTable();
            try
            {
                dt.Columns.Add("price", typeof(Int64));
                Oledbcomm.CommandText = "SELECT num , attr_name, `apply`, apply_amount, price, edate FROM EmpAttr WHERE num=" + num;
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// Counts other EmpAttr rows (different num) with the same name and group, so an edited
        /// row's own name is not counted as a duplicate. An error returns 1, so a failed check
        /// reads as a duplicate.
        /// </summary>
        public int Db_EmpAttrDistinct(Int64 num, string group, string attr_name)
        {
            int count = 0;
            try
            {
                Oledbcomm.CommandText = string.Format("SELECT count(*) FROM EmpAttr WHERE num <> {0} and attr_name=? and `group`=?", num);
                count = Convert.ToInt32(ScalarParameterized(attr_name, group));
                return count;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return 1;
        }
        /// <summary>
        /// Lists one group's attributes, with apply_s holding a label chosen from apply. It fills a
        /// local table, leaving the shared dt field untouched, and returns null on error instead of
        /// an empty table.
        /// </summary>
        public DataTable Db_EmpAttrListinEmpAttr(string group = "rec")
        {
            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("price", typeof(Int64));
                Oledbcomm.CommandText = "SELECT `num`, `group`, `edate`,`apply_amount`, `attr_name`, `apply`, (case `apply` when 1 then '적용' else '미적용' end) as `apply_s`, `price` FROM EmpAttr WHERE `group`=?";
                Oledbadapter.SelectCommand = Oledbcomm;
                FillParameterized(dt, group);
                return dt;
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Adds an attribute after counting rows with the same name in the same group. Returns -1
        /// for a duplicate, the inserted row count on success, or 0 on error. edate is today's
        /// yyyy-MM-dd, apply_amount, apply and price go in as quoted text, and group and attr_name
        /// are the two parameters in that order.
        /// </summary>
        public Int64 Db_insertEmpAttr(string value_attr_name, string value_group, decimal value_apply_amount, char value_apply, Int64 value_price)
        {
            Oledbcomm.CommandText = "SELECT count(*) FROM EmpAttr WHERE `attr_name` =? and `group`=?";
            try
            {
                Int64 count = Convert.ToInt64(ScalarParameterized(value_attr_name, value_group).ToString());
                if (count > 0)
                {
                    return -1;
                }
                else
                {
                    Oledbcomm.CommandText = String.Format(
"INSERT into EmpAttr(`group`, `edate`, `apply_amount`, `attr_name`, `apply`, `price`) VALUES(?, '{3}', '{0}', ?, '{1}', '{2}')"
, value_apply_amount, value_apply, value_price, DateTime.Now.ToString("yyyy-MM-dd"));
                    return ExecuteParameterized(value_group, value_attr_name);
                }
            }
            catch (Exception ex)
            {
                exception(ex.Message);
            }
            return 0;
        }



        /// <summary>
        /// Lists the allowance lines of one salary row, where EmpRecv.list_num holds the EmpSalary
        /// num, with attr_name joined from EmpAttr. The raw apply value is kept as apply_values
        /// while `apply` holds a display label, and price is pre-typed Int64.
        /// </summary>
        public DataTable EmpRecvList(Int64 salary_num)
        {
            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("price", typeof(Int64));
                Oledbcomm.CommandText = String.Format(
@"SELECT EmpRecv.num as num, EmpRecv.list_num as list_num, EmpRecv.yy as yy, EmpRecv.mm as mm, EmpRecv.attr_num as attr_num, 
EmpRecv.price as price, EmpRecv.apply_amount as apply_amount, EmpRecv.`apply` as apply_values, IIF(EmpRecv.`apply` ='1',  '적용','미적용') as `apply`, 
EmpAttr.attr_name as attr_name FROM EmpRecv
Left outer join EmpAttr On(EmpRecv.attr_num = EmpAttr.num)
WHERE EmpRecv.list_num = {0}", salary_num);

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

                // attr_num becomes the primary key so callers can look a line up with
                // Rows.Find(attr_num). If two lines share an attr_num or one is null, setting the
                // key throws, the exception is reported, and the filled table is returned without
                // a key.
                dt.PrimaryKey = new DataColumn[1] { dt.Columns["attr_num"] };
            }
            catch (Exception ex)
            {
                exception(ex.Message);
            }

            return dt;
        }
        /// <summary>
        /// Deduction counterpart of EmpRecvList, without the apply columns and also filling a local
        /// table rather than the shared dt field.
        /// </summary>
        public DataTable EmpDeductList(Int64 salary_num)
        {
            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("price", typeof(Int64));
                Oledbcomm.CommandText = String.Format(
@"SELECT EmpDeduct.num as num, EmpDeduct.list_num as list_num, EmpDeduct.yy as yy, EmpDeduct.mm as mm, EmpDeduct.attr_num as attr_num, EmpDeduct.price as price, EmpDeduct.apply_amount as apply_amount, EmpAttr.attr_name as attr_name FROM EmpDeduct
Left outer join EmpAttr On(EmpDeduct.attr_num = EmpAttr.num)
WHERE EmpDeduct.list_num = {0}", salary_num);

                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(dt);

            }
            catch (Exception ex)
            {
                exception(ex.Message);
            }

            // The key is set in its own try, so it is attempted even when the Fill failed. A
            // duplicate or null attr_num is reported separately while the table is still returned.
            try
            {
                dt.PrimaryKey = new DataColumn[1] { dt.Columns["attr_num"] };
            }
            catch (Exception ex)
            {
                exception(ex.Message);
            }

            return dt;
        }

    }
}
