/*
 * Checks DBCONN2's collection statement, payment statement and collection/payment present against
 * fixed trades that Reports writes on a fresh shop. Run picks a report by key so the theories can
 * repeat one check over all three. Lines joins each row's values and its RowError with pipes;
 * summary rows carry 일계, 월계 or 누계 as RowError, which Keys uses to skip them while gathering
 * keyindex or ocode. Each test reads ErrLog after building the fixture and compares against that,
 * so only entries written by the report count.
 */
using System.Data;
using System.Linq;
using selvalin;
using Xunit;

/// <summary>
/// The reports of DBCONN2 over a fresh shop that holds, beside the sample partners A001 (owed 200,000 since 1990)
/// and A002 (settled), customer B001 and supplier B002: balances carried in from before March 2015, trades and
/// payments (cash, bank, card, bill) in March and April 2015, and a sale in May.
/// </summary>
public class ReportTests
{
    /// <summary>
    /// The range covers March and April 2015; the January carry-ins, February sale and May sale lie
    /// outside it.
    /// </summary>
    const string From = "2015-03-01", To = "2015-04-30";

    static DBCONN2 Reports()
    {
        DBCONN db = Shop.Open();
        db.Db_bank_input("K1", "국민은행", "123-45", "", true, -1, "", "", "");
        db.Db_card_input("C1", "신한카드", 0, -1, "");
        Shop.Sql(db, "insert into Office(num,ocode,onames,oname,ophone) values(?,?,?,?,?)", 3, "B001", "가나상사", "김가나", "031-1");
        Shop.Sql(db, "insert into Office(num,ocode,onames,oname,ophone) values(?,?,?,?,?)", 4, "B002", "다라상회", "이다라", "031-2");
        Shop.Sql(db, "insert into Users(num,ucode,uname) values(?,?,?)", 2, "U002", "박사원");
        foreach (object[] r in new[] {   // keyindex, atype, o_num, adate, total_price, right_price, addinfo
            new object[] { 9, 92, 3, "2015-01-01", 7000, 0, "이월" }, new object[] { 20, 91, 4, "2015-01-01", 12000, 0, "이월" },
            new object[] { 10, 2, 3, "2015-02-20", 100000, 0, "2월 매출" }, new object[] { 11, 2, 3, "2015-03-02", 50000, 20000, "3월 매출" },
            new object[] { 13, 2, 4, "2015-03-15", 5000, 5000, "B 매출" }, new object[] { 21, 1, 4, "2015-03-05", 80000, 30000, "3월 매입" },
            new object[] { 30, 2, 3, "2015-05-01", 9000, 9000, "5월 매출" } })
            Shop.Sql(db, "insert into BuySell values(?,?,?,?,?,?,?)", r);
        foreach (object[] r in new[] {   // keyindex, atype, o_num, adate, total_price, sale_price, addinfo
            new object[] { 12, 3, 3, "2015-03-02", 40000, 0, "3월 수금" }, new object[] { 14, 3, 3, "2015-04-03", 25000, 1000, "4월 수금" },
            new object[] { 15, 3, 3, "2015-04-30", 15000, 0, "어음 수금" }, new object[] { 22, 4, 4, "2015-03-20", 40000, 0, "3월 지급" },
            new object[] { 23, 4, 4, "2015-04-10", 5000, 0, "카드 지급" } })
            Shop.Sql(db, "insert into Supply values(?,?,?,?,?,?,?)", r);
        // In the statements call_type 1 and 2 show as 현금, 13 and 14 as 통장 with bank name and
        // number, 31 and 32 as 카드, and 21 as 어음 with call_option as due date; the 7000 of type 15
        // appears in no statement.
        foreach (object[] r in new[] {   // keyindex, atype, call_type, o_num, u_num, in_num, in_number, out_num, out_number, call_price, call_option, cdate
            new object[] { 11, 2, 1, 3, 1, "", "", "", "", 20000, "", "2015-03-02" },
            new object[] { 12, 3, 13, 3, 1, "1", "123-45", "", "", 30000, "", "2015-03-02" },
            new object[] { 12, 3, 31, 3, 1, "", "", "1", "", 10000, "", "2015-03-02 09:00" },
            new object[] { 13, 2, 1, 4, 2, "", "", "", "", 5000, "", "2015-03-15" },
            new object[] { 14, 3, 1, 3, 1, "", "", "", "", 25000, "", "2015-04-03" },
            new object[] { 14, 3, 15, 3, 1, "", "", "1", "123-45", 7000, "", "2015-04-03" },
            new object[] { 15, 3, 21, 3, 1, "", "", "가-001", "", 15000, "2015-07-31", "2015-04-30 15:00" },
            new object[] { 30, 2, 1, 3, 1, "", "", "", "", 9000, "", "2015-05-01" },
            new object[] { 21, 1, 2, 4, 1, "", "", "", "", 30000, "", "2015-03-05" },
            new object[] { 22, 4, 14, 4, 1, "", "", "1", "123-45", 40000, "", "2015-03-20" },
            new object[] { 23, 4, 32, 4, 1, "1", "", "", "", 5000, "", "2015-04-10" } })
            Shop.Sql(db, "insert into Call(keyindex,atype,call_type,o_num,u_num,in_num,in_number,out_num,out_number,call_price,call_option,cdate) values(?,?,?,?,?,?,?,?,?,?,?,?)", r);
        return new DBCONN2(db);
    }

    static DataTable Run(DBCONN2 r, string report, string from, string to, string o1 = "", string o2 = "", string u1 = "", string u2 = "")
    {
        if (report == "collect") return r.Db_collect_statement(from, to, o1, o2, u1, u2);
        if (report == "payment") return r.Db_payment_statement(from, to, o1, o2);
        // The present report runs with s_num 0, which lists every partner.
        return r.Db_collect_payment_present(from, to, o1, o2, 0);
    }

    static string[] Lines(DataTable t) => t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray) + "|" + r.RowError).ToArray();

    static string Keys(DataTable t) => string.Join(",", t.Rows.Cast<DataRow>().Where(r => r.RowError == "")
        .Select(r => r[t.Columns.Contains("keyindex") ? "keyindex" : "ocode"].ToString()).Where(k => k != ""));

    [Fact]
    public void CollectStatementListsSalesSidePaymentsWithDayMonthAndRunningTotals()
    {
        DBCONN2 r = Reports();
        string log = Shop.ErrLog;
        DataTable t = r.Db_collect_statement(From, To, "", "", "", "");
        // A second payment under the same keyindex and day has blank date, partner, user and key;
        // day totals follow each date, month totals each month, and the grand total is 65000 +
        // 40000 = 105000.
        Assert.Equal(new[] {
            "2015-03-02|가나상사|김직원|20,000|현금||3월 매출|11|",
            "2015-03-02|가나상사|김직원|30,000|통장|국민은행,123-45|3월 수금|12|",
            "|||10,000|카드|신한카드|3월 수금||",
            "|(일계:2015-03-02)||60,000|||||일계",
            "2015-03-15|다라상회|박사원|5,000|현금||B 매출|13|",
            "|(일계:2015-03-15)||5,000|||||일계",
            "|(월계:2015-03)||65,000|||||월계",
            "2015-04-03|가나상사|김직원|25,000|현금||4월 수금|14|",
            "|(일계:2015-04-03)||25,000|||||일계",
            "2015-04-30|가나상사|김직원|15,000|어음|어음번호:가-001, 만기일:2015-07-31|어음 수금|15|",
            "|(일계:2015-04-30)||15,000|||||일계",
            "|(월계:2015-04)||40,000|||||월계",
            "|(누계)||105,000|||||누계" }, Lines(t));
        Assert.Equal(log, Shop.ErrLog);
    }

    [Fact]
    public void PaymentStatementListsPurchaseSidePaymentsWithTheirTotals()
    {
        DBCONN2 r = Reports();
        string log = Shop.ErrLog;
        DataTable t = r.Db_payment_statement(From, To, "", "");
        // Month total labels carry the last date of that month's rows, 2015-03-20 and 2015-04-10.
        Assert.Equal(new[] {
            "2015-03-05|다라상회|30,000|현금||3월 매입|21|",
            "|(일계:2015-03-05)|30,000|||||일계",
            "2015-03-20|다라상회|40,000|통장|국민은행,123-45|3월 지급|22|",
            "|(일계:2015-03-20)|40,000|||||일계",
            "|(월계:2015-03-20)|70,000|||||월계",
            "2015-04-10|다라상회|5,000|카드|신한카드|카드 지급|23|",
            "|(일계:2015-04-10)|5,000|||||일계",
            "|(월계:2015-04-10)|5,000|||||월계",
            "|(누계)|75,000|||||누계" }, Lines(t));
        Assert.Equal(log, Shop.ErrLog);
    }

    [Fact]
    public void CollectPaymentPresentGivesEachPartnersBalance()
    {
        DBCONN2 r = Reports();
        string log = Shop.ErrLog;
        DataTable t = r.Db_collect_payment_present(From, To, "", "", 0);
        // B001 carries 7000 + 100000 = 107000; in range 50000 − 20000 − 40000 − 25000 − 1000 −
        // 15000 = −51000, leaving 56000. B002 carries −12000 and owes 80000 − 30000 − 40000 − 5000
        // = 5000, leaving −17000.
        Assert.Equal(new[] {
            "A001|샘플매입처|02-111-1111|-200,000|0|0|-200,000|(미지급)|",
            "A002|샘플매출처|02-222-2222|0|0|0|0||",
            "B001|가나상사|031-1|107,000|-51,000|0|56,000|(미수)|",
            "B002|다라상회|031-2|-12,000|0|5,000|-17,000|(미지급)|",
            "|(누계)||-105,000|-51,000|5,000|-161,000||누계" }, Lines(t));
        Assert.Equal(log, Shop.ErrLog);
    }

    [Theory]
    [InlineData(1, "A002", "0")]
    [InlineData(2, "A001,B001,B002", "-161,000")]
    [InlineData(3, "B001", "56,000")]
    [InlineData(4, "B002", "-17,000")]
    public void PresentKeepsSettledOpenSellingOrBuyingPartnersAndTotalsWhatItShows(int s_num, string ocodes, string grand)
    {
        // s_num 1 keeps settled partners, 2 all with a balance, 3 positive balances, 4 negative
        // ones; the grand total sums only the rows shown.
        DataTable t = Reports().Db_collect_payment_present(From, To, "", "", s_num);
        Assert.Equal(ocodes, Keys(t));
        Assert.Equal(grand, t.Rows[t.Rows.Count - 1]["price"]);
    }

    [Theory]
    [InlineData("collect")]
    [InlineData("payment")]
    [InlineData("present")]
    public void DatesGivenInReverseOrderAreSwapped(string report)
    {
        DBCONN2 r = Reports();
        string[] forward = Lines(Run(r, report, From, To));
        Assert.NotEmpty(forward);
        // Swapped bounds give the same rows as the forward range.
        Assert.Equal(forward, Lines(Run(r, report, To, From)));
    }

    [Theory]
    [InlineData("collect", "X", "Y", "", "", "")]
    [InlineData("payment", "X", "Y", "", "", "")]
    [InlineData("present", "X", "Y", "", "", "")]
    [InlineData("collect", "B002", "", "", "", "13")]
    [InlineData("collect", "", "", "U002", "U002,박사원", "13")]
    [InlineData("present", "B001", "B002,다라상회", "", "", "B001,B002")]
    public void PartnerAndUserRangesKeepOnlyWhatTheyCover(string report, string o1, string o2, string u1, string u2, string keys)
    {
        // A range matching no code returns no rows at all, not even totals; an empty upper bound
        // keeps only the lower partner, and an upper bound in "code,name" form still covers that
        // code.
        DataTable t = Run(Reports(), report, From, To, o1, o2, u1, u2);
        Assert.Equal(keys, Keys(t));
        if (keys == "") Assert.Equal(0, t.Rows.Count);
    }
}
