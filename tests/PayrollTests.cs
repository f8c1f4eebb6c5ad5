/*
 * Checks the payroll calls of DBCONN: monthly salary lists, per-user salaries with pay and
 * deduction items, totals, payment marks and pay attributes. The constructor builds one February
 * 2025 fixture for every test on a fresh shop, keeping the list and salary nums those calls return
 * in list, s1 and s2. Item writes pay and deduction rows straight into EmpRecv and EmpDeduct with
 * SQL.
 */
using System;
using System.Data;
using System.Linq;
using selvalin;
using Xunit;

public class PayrollTests
{
    /// <summary>
    /// First days of February and March 2025, used as date-range bounds.
    /// </summary>
    static readonly DateTime Feb = new DateTime(2025, 2, 1), Mar = new DateTime(2025, 3, 1);
    DBCONN db;
    long list, s1, s2;

    // February 2025: users 1 (the shipped sample), 2 and 3 employed, 4 gone in January. Users 1 and 2 get salaries from
    // their rows of the month's user list, with pay items 1-2 and deduction item 3; user 1 is paid on the 25th.
    public PayrollTests()
    {
        db = Shop.Open();
        Shop.Sql(db, "INSERT INTO Part (part_code, part_name) VALUES (?, ?)", "P1", "영업부");
        // User 2 is on stype 1 with 1800000, user 3 on stype 2 at 10000 for 160, and user 4 left
        // on 2025-01-31.
        foreach (object[] u in new[] {
            new object[] { "U002", "이사원", 1, 1, "10", 1800000, 1, new DateTime(2024, 3, 1), "9999-12-31" },
            new object[] { "U003", "박사원", 1, 2, "10", 10000, 160, new DateTime(2024, 6, 1), "9999-12-31" },
            new object[] { "U004", "최퇴사", 0, 1, "10", 1500000, 1, new DateTime(2023, 1, 1), "2025-01-31" } })
            Shop.Sql(db, "INSERT INTO Users (ucode, uname, part_num, stype, sDate, price, amount, udate, odate) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)", u);
        // The new list is found again by its creation date, yesterday to today.
        db.AddSalaryLIst("2025", "02");
        list = (long)db.Db_EmpSalaryList(DateTime.Today.AddDays(-1), DateTime.Today).Rows[0]["num"];
        // Each insert returns 1, so the sum is 3; the attributes get nums 1 to 3 in this order,
        // which the Item calls rely on.
        Assert.Equal(3, db.Db_insertEmpAttr("식대", "rec", 0m, '1', 100000) + db.Db_insertEmpAttr("직책수당", "rec", 0m, '0', 200000)
            + db.Db_insertEmpAttr("국민연금", "ded", 0.045m, '1', 100000));
        // The month's user list gives the template rows Salary copies from.
        DataTable users = db.Db_EmpSalaryUserList("2025", "02");
        s1 = Salary(users, 1, 2000000, 300000, 100000);
        s2 = Salary(users, 2, 1800000, 100000, 50000);
        Item(s1, 1, 100000, 1);
        Item(s1, 2, 200000, 0);
        Item(s1, 3, 100000);
        Item(s2, 1, 100000, 1);
        Item(s2, 3, 50000);
        Assert.True(db.Db_completeRecv(s1, new DateTime(2025, 2, 25)));
    }

    long Salary(DataTable users, long user, long basic, long recv, long deduct)
    {
        // Clone copies only the schema; ImportRow then puts the user's row into a one-row table
        // for Db_insertNewEmpSalary.
        DataTable one = users.Clone();
        one.ImportRow(users.Select("user_num=" + user)[0]);
        DataRow r = one.Rows[0];
        r["yy"] = "2025"; r["mm"] = "2";
        // Benefit is pay items minus deductions: 300000 − 100000 = 200000 for user 1.
        r["price_basic"] = basic; r["price_recv"] = recv; r["price_deduct"] = deduct; r["price_benefit"] = recv - deduct;
        return db.Db_insertNewEmpSalary(list, user, 2025, 2, one);
    }

    // Pay items (apply given) and deductions: src has no call that writes them.
    void Item(long salary, int attr, int price, int? apply = null)
    {
        // A null apply writes a deduction; any other value writes a pay item with that apply flag.
        if (apply == null) Shop.Sql(db, "INSERT INTO EmpDeduct (list_num, yy, mm, attr_num, price) VALUES (?, ?, ?, ?, ?)", salary, "2025", "02", attr, price);
        else Shop.Sql(db, "INSERT INTO EmpRecv (list_num, yy, mm, attr_num, price, apply) VALUES (?, ?, ?, ?, ?, ?)", salary, "2025", "02", attr, price, apply);
    }

    /// <summary>
    /// Joins one column of every row with commas, in table order.
    /// </summary>
    static string Col(DataTable t, string column) { return string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[column])); }

    [Fact]
    public void MonthlyListCountsUsersEmployedThenAndGoesWithItsSalariesAndItems()
    {
        // Check_salary is false for February, which already has a list, and true for March.
        Assert.False(db.Check_salary("2025", "02"));
        Assert.True(db.Check_salary("2025", "03"));
        DataTable lists = db.Db_EmpSalaryList(DateTime.Today.AddDays(-1), DateTime.Today);
        // mm reads "2025-02", and user_count is 3: users 1 to 3, not user 4, who left in January.
        Assert.Equal("2025-02/3", lists.Rows[0]["mm"] + "/" + lists.Rows[0]["user_count"]);
        // Lists created after today are not found.
        Assert.Empty(db.Db_EmpSalaryList(DateTime.Today.AddDays(1), DateTime.Today.AddDays(30)).Rows);
        Assert.True(db.Db_updateEmpSalaryNotice(list, "2월 급여"));
        Assert.Equal("2월 급여", db.Db_salary(list).Rows[0]["notice"]);
        // Deleting the list also removes its salaries and their pay and deduction rows, leaving
        // all four tables at 0.
        Assert.Equal(1, db.Db_deleteEmpSalaryList(list));
        Assert.Equal("0000", string.Concat(db.ExcuteQuery("SELECT (SELECT count(*) FROM EmpSalaryList), (SELECT count(*) FROM EmpSalary), "
            + "(SELECT count(*) FROM EmpRecv), (SELECT count(*) FROM EmpDeduct)").Rows[0].ItemArray));
    }

    [Fact]
    public void UsersAndSalariesOfTheMonth()
    {
        DataTable all = db.Db_salary_user("");
        // With empty text all four users come back, including the one who left.
        Assert.Equal("1,2,3,4", Col(all, "num"));
        Assert.Equal("1990-01-01", all.Rows[0]["u_date"]);
        Assert.Equal("이사원,박사원", Col(db.Db_salary_user("사원"), "uname"));
        DataRow l = db.Db_salary(list).Rows[0];
        Assert.Equal("2025/02/3", string.Join("/", l["yy"], l["mm"], l["user_count"]));

        DataTable month = db.Db_EmpSalaryUserList("2025", "02");
        Assert.Equal("1,2,3", Col(month, "user_num"));
        // Users with a salary in the list are 입력 with its salary num; user 3 has none, so
        // salary_num is -1 and price_basic 0, while reference pay and amount come from the Users
        // row.
        Assert.Equal("입력,입력,미입력", Col(month, "planned"));
        Assert.Equal(s1 + "," + s2 + ",-1", Col(month, "salary_num"));
        Assert.Equal("2000000,1800000,0", Col(month, "price_basic"));
        DataRow unplanned = month.Rows[2];
        Assert.Equal("박사원/영업부/2/10000/160", string.Join("/", unplanned["uname"], unplanned["part_name"], unplanned["stype"], unplanned["price_ref"], unplanned["amount"]));

        Assert.Equal(1, db.Db_check_EmpSalary(list, 2));
        Assert.Equal(0, db.Db_check_EmpSalary(list, 3));
        DataRow item = db.Db_EmpSalaryItem(list, 2).Rows[0];
        // User 2 is unpaid, so complete_recv is empty, and benefit is 100000 − 50000.
        Assert.Equal("이사원/영업부/02//1800000/100000/50000/50000", string.Join("/", item["uname"], item["part_name"], item["mm"], item["complete_recv"],
            item["price_basic"], item["price_recv"], item["price_deduct"], item["price_benefit"]));
        Assert.Equal(s2, db.getEmpSalaryNum(2, 2025, 2));
        // Deleting works once; the second call finds nothing and returns false.
        Assert.True(db.Db_deleteEmpSalary(s2));
        Assert.False(db.Db_deleteEmpSalary(s2));
        Assert.Equal(0, db.Db_check_EmpSalary(list, 2));
    }

    [Fact]
    public void TotalsAndHistory()
    {
        // The total is basic plus benefit over both salaries: (2000000 + 200000) + (1800000 +
        // 50000) = 4050000.
        Assert.Equal("Success", db.Db_mtotalEmpSalaryList(list, Feb));
        DataRow t = db.Db_salary(list).Rows[0];
        Assert.Equal("4050000/3/1/1/2/1", string.Join("/", t["price_total"], t["user_count"], t["user_nplan"], t["user_plan"], t["user_nrecv"], t["user_recv"]));
        // December 2024 has no salaries; all four users were employed on its first day, users 2 and 3 hired that year.
        db.AddSalaryLIst("2024", "12");
        // Picks the December list out of today's lists by its mm.
        long dec = (long)db.Db_EmpSalaryList(DateTime.Today.AddDays(-1), DateTime.Today).Select("mm='2024-12'").Single()["num"];
        Assert.Equal("Success", db.Db_mtotalEmpSalaryList(dec, new DateTime(2024, 12, 1)));
        t = db.Db_salary(dec).Rows[0];
        // With no salaries, all four users count as unplanned and unpaid.
        Assert.Equal("0/4/4/0/4/0", string.Join("/", t["price_total"], t["user_count"], t["user_nplan"], t["user_plan"], t["user_nrecv"], t["user_recv"]));

        // Returns 1 for a date in February and 0 for March 1.
        Assert.Equal(1, db.Db_check_BeforeEmpSalaryItem(1, Feb.AddDays(9)));
        Assert.Equal(0, db.Db_check_BeforeEmpSalaryItem(1, Mar));
        // User 1's paid February salary, copied unpaid as March's.
        DataRow copy = db.Db_getBeforeEmpSalary(1, "2025", "02", "2025", "03").Rows.Cast<DataRow>().Single();
        // The copy carries the basic pay into March with complete_recv empty.
        Assert.Equal("2025/03/2000000/", string.Join("/", copy["yy"], copy["mm"], copy["price_basic"], copy["complete_recv"]));
        DataRow slip = db.Db_ReportEmpSalary(s1).Rows.Cast<DataRow>().Single();
        Assert.Equal("김직원/U001/2025/02/2000000", string.Join("/", slip["uname"], slip["ucode"], slip["yy"], slip["mm"], slip["price_basic"]));
    }

    [Fact]
    public void PaymentMarksAndClearsTheDate()
    {
        Func<string, string> batch = mode => Col(db.Db_EmpSalaryBatchList(Feb, Mar.AddDays(-1), mode), "num");
        // Without a mode both February salaries are listed, s2 first; "recv" gives the unpaid s2
        // and "cancel" the paid s1.
        Assert.Equal(s2 + "," + s1, batch(""));
        // price_total is basic plus benefit: 1850000 for s2, 2200000 for s1.
        Assert.Equal("1850000,2200000", Col(db.Db_EmpSalaryBatchList(Feb, Mar.AddDays(-1)), "price_total"));
        Assert.Equal(s2.ToString(), batch("recv"));
        Assert.Equal(s1.ToString(), batch("cancel"));
        Assert.Equal("", Col(db.Db_EmpSalaryBatchList(Mar, Mar.AddMonths(1).AddDays(-1)), "num"));
        // Clearing s1's payment date puts both under "recv" and none under "cancel".
        Assert.True(db.Db_cancelRecv(s1));
        Assert.Equal(s2 + "," + s1, batch("recv"));
        Assert.Equal("", batch("cancel"));
        // An unknown salary num returns false.
        Assert.False(db.Db_completeRecv(99, Feb));
    }

    [Fact]
    public void PayAndDeductionItemsOfASalary()
    {
        DataTable recv = db.EmpRecvList(s1), deduct = db.EmpDeductList(s1);
        Assert.Equal("식대,직책수당", Col(recv, "attr_name"));
        // Apply 1 shows as 적용 and 0 as 미적용.
        Assert.Equal("적용,미적용", Col(recv, "apply"));
        Assert.Equal("국민연금/100000", deduct.Rows[0]["attr_name"] + "/" + deduct.Rows[0]["price"]);
        // Rows.Find searches the returned tables' primary key; 1L and 3L locate the rows for
        // attributes 1 and 3, and their num column is then what the update and delete calls take.
        DataRow meal = recv.Rows.Find(1L), pension = deduct.Rows.Find(3L);
        meal["price"] = 120000;
        pension["price"] = 90000;
        Assert.Equal(1, db.Db_updateEmpRecv((long)meal["num"], meal));
        Assert.Equal(1, db.Db_updateEmpDeduct((long)pension["num"], pension));
        // The updates change prices only; the apply flags stay as they were.
        Assert.Equal("120000,200000", Col(db.EmpRecvList(s1), "price"));
        Assert.Equal("적용,미적용", Col(db.EmpRecvList(s1), "apply"));
        Assert.Equal("90000", Col(db.EmpDeductList(s1), "price"));
        Assert.Equal(1, db.Db_deleteEmpRecv((long)meal["num"]));
        // Deleting num -1 removes nothing and returns 0.
        Assert.Equal(0, db.Db_deleteEmpRecv(-1));
        Assert.Equal(1, db.Db_deleteEmpDeduct((long)pension["num"]));
        Assert.Equal("직책수당", Col(db.EmpRecvList(s1), "attr_name"));
        Assert.Empty(db.EmpDeductList(s1).Rows);
        // s2's pay item is untouched by the changes to s1.
        Assert.Equal("식대", Col(db.EmpRecvList(s2), "attr_name"));
    }

    [Fact]
    public void AttributesByGroupAndName()
    {
        Assert.Equal("식대,직책수당", Col(db.Db_EmpAttrList("recv"), "attr_name"));
        Assert.Equal("국민연금", Col(db.Db_EmpAttrList("all", "연금"), "attr_name"));
        Assert.Equal("", Col(db.Db_EmpAttrList("ded", "식"), "attr_name"));
        // apply_s shows the attribute's apply flag as text.
        Assert.Equal("적용,미적용", Col(db.Db_EmpAttrListinEmpAttr("rec"), "apply_s"));
        Assert.Equal("100000", Col(db.Db_EmpAttrItem(1), "price"));
        // Renames attribute 2 and sets apply 1, amount 1.5 and price 250000.
        Assert.Equal(1, db.Db_updateEmpAttr(2, '1', 250000, 1.5m, "직무수당"));
        DataRow a = db.Db_EmpAttrItem(2).Rows[0];
        Assert.Equal("직무수당/1/1.5/250000", string.Join("/", a["attr_name"], a["apply"], a["apply_amount"], a["price"]));
    }

    [Fact]
    public void DuplicateAttributeIsRefusedOnlyInItsGroup()
    {
        // A second 식대 in the same group returns -1, and the stored price stays 100000.
        Assert.Equal(-1, db.Db_insertEmpAttr("식대", "rec", 0m, '1', 5000));
        Assert.Equal("100000", Col(db.Db_EmpAttrList("rec", "식대"), "price"));
        // Returns 1 when another num in the group already uses the name, and 0 for the same num or
        // another group.
        Assert.Equal(1, db.Db_EmpAttrDistinct(2, "rec", "식대"));
        Assert.Equal(0, db.Db_EmpAttrDistinct(1, "rec", "식대"));
        Assert.Equal(0, db.Db_EmpAttrDistinct(2, "ded", "식대"));
        Assert.Equal(1, db.Db_insertEmpAttr("식대", "ded", 0m, '1', 5000));
    }

    [Fact]
    public void MonthWithNoListHasOnlyUnplannedUsers()
    {
        // With no March list all three employed users are 미입력, and no salary num exists.
        Assert.Equal("미입력,미입력,미입력", Col(db.Db_EmpSalaryUserList("2025", "03"), "planned"));
        Assert.Equal(0, db.getEmpSalaryNum(1, 2025, 3));
        // An unknown list num gives no rows, and updating its notice returns false.
        Assert.Empty(db.Db_salary(list + 1).Rows);
        Assert.False(db.Db_updateEmpSalaryNotice(list + 1, "3월"));
    }
}
