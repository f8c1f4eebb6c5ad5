/*
 * Exercises the DBCONN data layer against a freshly opened shop: settings file, login and rights,
 * master-data input, trade lists and deletes, assembly costing, quick searches, sample-data
 * handling, raw queries and start-up checks. Each test gets its own connection from Open and,
 * apart from the raw-query test, ends by asserting Shop.ErrLog is empty. The helpers X, Ins, Q and
 * Col wrap statement execution, multi-row inserts, scalar reads and column extraction, so most
 * assertions compare plain strings.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using selvalin;
using Xunit;

public class DataLayerTests
{
    /// <summary>
    /// Opens the shop through Shop.Open first and only then deletes err.log under the shop path, so
    /// a log entry written while opening is removed as well.
    /// </summary>
    static DBCONN Open() { DBCONN db = Shop.Open(); File.Delete(Shop.PathOf("err.log")); return db; }
    /// <summary>
    /// Runs the statements in order and fails on the first that ExcuteNonQuery reports as false,
    /// with the SQL as the failure message; since an update touching no row also returns false, an
    /// update that matches nothing fails here too.
    /// </summary>
    static void X(DBCONN db, params string[] sql) { foreach (string s in sql) Assert.True(db.ExcuteNonQuery(s), s); }
    /// <summary>
    /// Builds one INSERT per row by appending " values" and the row to the prefix: "insert into
    /// Orders_products(keyindex)" with "(1)" gives "insert into Orders_products(keyindex)
    /// values(1)".
    /// </summary>
    static void Ins(DBCONN db, string into, params string[] rows) { foreach (string r in rows) X(db, into + " values" + r); }
    /// <summary>
    /// Returns the scalar as text; ExcuteScalar gives 0 when no row matches, so an absent value
    /// reads as "0".
    /// </summary>
    static string Q(DBCONN db, string sql) => db.ExcuteScalar(sql).ToString();
    /// <summary>
    /// Reads one column of every row as strings, in table order.
    /// </summary>
    static string[] Col(DataTable t, string c) => t.Rows.Cast<DataRow>().Select(r => r[c].ToString()).ToArray();
    /// <summary>
    /// Builds the 21-field array Db_product_input takes; only code, name, unit and price vary, and
    /// the tests read the price back as stock_price or pstock_price.
    /// </summary>
    static string[] Product(string code, string name, string unit, string price) =>
        new[] { code, name, "0", "규격", "세부", unit, price, "2000", "2200", "0", "", "0", "2024-03-01", "", "0", "0", "0", "0", "0", "0", "" };

    [Fact]
    public void SettingsFileIsWrittenWithDefaultsThenReadBack()
    {
        DBCONN db = Open();
        // A freshly written settings file starts with stock 1, num "1" and a single office.
        Assert.Equal(1, db.stock);
        Assert.Equal("1", db.num);
        Assert.Single(db.offices);
        string other = Shop.PathOf("Data/other.mdb");
        // Edits the written probe.xml as text: dot_unit 0 to 3, dot_price 0 to 1, stock 1 to 0,
        // select 1 to 2, and a second office numbered 2 whose text is the other database path.
        string probe = File.ReadAllText(Shop.PathOf("probe.xml"))
            .Replace("<dot_unit>0<", "<dot_unit>3<").Replace("<dot_price>0<", "<dot_price>1<")
            .Replace("<stock>1<", "<stock>0<").Replace("<select>1<", "<select>2<")
            .Replace("</office>", "</office><office num=\"2\" name=\"둘째\">" + other + "</office>");
        File.WriteAllText(Shop.PathOf("probe.xml"), probe);
        // Reading twice checks that the second read does not add the offices again: names, nums
        // and offices still hold two entries each.
        db.xml_setting();
        db.xml_setting();
        // The stored dot_unit 3 surfaces as u_num 2, while dot_price 1 gives p_num 1.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { db.u_num, db.p_num, db.stock });
        Assert.True(db.message);
        Assert.Equal(new object[] { "기본사업장", "둘째" }, db.names.ToArray());
        Assert.Equal(new object[] { "1", "2" }, db.nums.ToArray());
        Assert.Equal(new object[] { 2, other }, new object[] { db.offices.Count, db.offices[1] });
        // With select set to 2, the active database path and office title switch to the second
        // office.
        Assert.Equal(other, db.mdbpoint);
        Assert.Equal("둘째", db.office_title);
        Assert.Equal("", Shop.ErrLog);
    }

    [Fact]
    public void LoginGivesTheUserNumberAndRightsFollowUlevel()
    {
        DBCONN db = Open();
        X(db, "insert into Users(ucode,uname,upass,ulevel) values('U9','kim','pw','매입,매출')");
        int kim = Convert.ToInt32(Q(db, "select num from Users where uname='kim'"));
        // Login returns the Users num on a name and password match, and -1 for an empty password
        // or an unknown name.
        Assert.Equal(kim, db.Login("kim", "pw"));
        Assert.Equal(-1, db.Login("kim", ""));
        Assert.Equal(-1, db.Login("nobody", "pw"));
        db.user_num = kim;
        // can_open refuses even a right the user holds until login is set.
        Assert.False(db.can_open("", "", "매출"));
        db.login = true;
        Assert.True(db.can_open("", "", "매출"));
        // A right must match a whole comma-separated ulevel entry: "매" is only a prefix of "매출"
        // and is refused.
        Assert.False(db.can_open("", "", "매"));
        Assert.False(db.can_open("", "", "수금"));
        Assert.Equal("", Shop.ErrLog);
    }

    [Fact]
    public void MasterDataInsertsWithNewNumAndUpdatesOtherwise()
    {
        DBCONN db = Open();
        // Passing -1 as the num inserts a new product.
        Assert.True(db.Db_product_input(Product("P9", "상자", "box", "1000"), -1));
        Assert.True(db.Db_product_input(Product("P10", "상자2", "box", "1000"), -1));
        string p = Q(db, "select num from Products where pcode='P9'");
        // A new product also gets an atype 99 BuySell_products row holding its price as
        // stock_price.
        Assert.Equal("1000", Q(db, "select stock_price from BuySell_products where atype=99 and p_num=" + p));
        // Both products use unit "box", yet Products_punit holds that name once.
        Assert.Equal("1", Q(db, "select count(*) from Products_punit where punit_name='box'"));
        // Passing the existing num updates in place, and the atype 99 stock_price follows the new
        // price while that row's unit is still 0.
        Assert.True(db.Db_product_input(Product("P9", "상자", "box", "1500"), int.Parse(p)));
        Assert.Equal("1500", Q(db, "select stock_price from BuySell_products where atype=99 and p_num=" + p));
        // Once the atype 99 row has unit 1, a further update changes pstock_price on Products but
        // leaves stock_price at 1500.
        X(db, "update BuySell_products set unit=1 where atype=99 and p_num=" + p);
        Assert.True(db.Db_product_input(Product("P9", "상자", "box", "1700"), int.Parse(p)));
        Assert.Equal("1700", Q(db, "select pstock_price from Products where num=" + p));
        Assert.Equal("1500", Q(db, "select stock_price from BuySell_products where atype=99 and p_num=" + p));

        // For department, bank and card input, -1 inserts, an existing num (1) updates, and an
        // unknown num (99) returns false without a change.
        Assert.True(db.Db_upart_input("D1", "영업", "", -1, ""));
        Assert.True(db.Db_upart_input("D1", "영업부", "", 1, ""));
        Assert.False(db.Db_upart_input("D1", "없음", "", 99, ""));
        Assert.Equal("영업부", Q(db, "select part_name from Part"));
        Assert.True(db.Db_bank_input("B1", "국민", "123", "", true, -1, "", "", "홍"));
        Assert.True(db.Db_bank_input("B1", "국민", "456", "", false, 1, "", "", "홍"));
        Assert.False(db.Db_bank_input("B1", "없음", "789", "", false, 99, "", "", "홍"));
        // The update with false left number 456 and baact 0.
        Assert.Equal("456|0", Q(db, "select banumber+'|'+cstr(baact) from Bank"));
        Assert.True(db.Db_card_input("C1", "비씨", 1.5, -1, ""));
        Assert.True(db.Db_card_input("C1", "비씨카드", 2.5, 1, ""));
        Assert.False(db.Db_card_input("C1", "없음", 0, 99, ""));
        Assert.Equal("비씨카드|2.5", Q(db, "select baname+'|'+cstr(baamount) from Card"));

        Assert.True(db.Db_m_group_input("G1", "도매", 0));
        Assert.True(db.Db_ppart_input("K1", "식품", 0));
        Assert.True(db.Db_tema_input("T1", "여름", 0));
        Assert.True(db.Db_m_group_input("G2", "소매", 0));
        // After the four inserts above, Margin_cate and Margin_tcate each hold two rows.
        Assert.Equal("2|2", Q(db, "select cstr(count(*))+'|'+cstr((select count(*) from Margin_tcate)) from Margin_cate"));
        // Sets margin on the numbered row of the named table; a num that does not exist returns
        // false.
        Assert.True(db.Db_m_cate_update(1, "7", "Margin_cate"));
        Assert.False(db.Db_m_cate_update(99, "7", "Margin_cate"));
        Assert.True(db.Db_ppart_input("K1", "식품류", 1) && db.Db_tema_input("T1", "겨울", 1) && db.Db_m_group_input("G1", "도매점", 1));
        Assert.Equal("식품류 겨울 도매점 7", Q(db, "select cname+' '+(select tname from Tcategory)+' '+(select mg_name from Margin_group where num=1)+' '+(select cstr(margin) from Margin_cate where num=1) from Category"));
        Assert.Equal("", Shop.ErrLog);
    }

    [Fact]
    public void TradeListsFilterByDateTypeAndPartnerAndDeletesRemoveWhatTheyName()
    {
        DBCONN db = Open();
        // Appear_ord rows 1 and 2 are in March with a_type 2 and 4, row 3 is a_type 1, and row 4
        // lies in April, outside the range used below.
        Ins(db, "insert into Appear_ord(num,a_type,a_date)", "(1,2,'2024-03-01')", "(2,4,'2024-03-31')", "(3,1,'2024-03-02')", "(4,2,'2024-04-01')");
        Ins(db, "insert into Orders(keyindex,o_num,otitle,total_price,state,mail_num,mail_num_2)",
            "(1,2,'견적',1234567,1,'m1','m2')", "(2,1,'발주',500,0,'','')", "(3,2,'t3',10,0,'','')", "(4,2,'t4',10,0,'','')");
        Ins(db, "insert into Orders_products(keyindex)", "(1)", "(1)", "(2)");
        // Type 1 returns headers 1 and 2; the test sorts by num before comparing.
        DataTable t = db.ord_load_list("2024-03-01", "2024-03-31", 1, "");
        t.DefaultView.Sort = "num";
        // Each row shows date, partner name, title, the total with thousands separators, and O or
        // X.
        Assert.Equal(new[] { "1|2024-03-01|샘플매출처|견적|1,234,567|O", "2|2024-03-31|샘플매입처|발주|500|X" },
            t.DefaultView.ToTable().Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        // A partner argument of "2" keeps only order 1, whose o_num is 2.
        Assert.Equal(new[] { "1" }, Col(db.ord_load_list("2024-03-01", "2024-03-31", 1, "2"), "num"));
        // Type 0 selects the a_type 1 header, order 3.
        Assert.Equal(new[] { "3" }, Col(db.ord_load_list("2024-03-01", "2024-03-31", 0, ""), "num"));
        DataTable n = db.ord_load_list_new("2024-03-01", "2024-03-31", 1, "2");
        // The newer list adds a checks column of "0", the partner's email and both mail numbers.
        Assert.Equal("0|1|sale@example.com|1,234,567|m1|m2", string.Join("|", n.Rows[0]["checks"], n.Rows[0]["num"], n.Rows[0]["oemail"], n.Rows[0]["price"], n.Rows[0]["mail_num"], n.Rows[0]["mail_num_2"]));
        Assert.Equal("견적", DB_Orders.Get_Data(1).Rows[0]["otitle"]);
        Assert.Equal("", Shop.ErrLog);
        // A non-numeric partner "x" makes the query fail: the list comes back empty and an error
        // is logged instead of thrown.
        Assert.Empty(db.ord_load_list("2024-03-01", "2024-03-31", 1, "x").Rows);
        Assert.NotEqual("", Shop.ErrLog);
        // ord_del(1) removes header 1 with its order and both its products; ord_product_del(2)
        // removes only order 2's product row, leaving three headers, three orders and no product
        // rows.
        db.ord_del(1);
        db.ord_product_del(2);
        Assert.Equal("3|3|0", Q(db, "select cstr(count(*))+'|'+cstr((select count(*) from Orders))+'|'+cstr((select count(*) from Orders_products)) from Appear_ord"));
        Assert.Empty(DB_Orders.Get_Data(1).Rows);
    }

    [Theory]
    [InlineData(0, 10900)]  // first in, first out: 7 at 10000, then 3 at 13000
    [InlineData(1, 11500)]  // total average: (10 at 10000 + 10 at 13000) / 20
    public void AssemblyCostsComponentsByTheStockSettingAndDeleteHandsStockBack(int stock, double costA)
    {
        DBCONN db = Open();
        // Stock 0 and 1 select the two costing methods the inline comments trace.
        db.stock = stock;
        Assert.True(db.Db_product_input(Product("P9", "세트", "set", "0"), -1));
        // Each set (product 3) uses two of product 1 and one of product 2.
        Ins(db, "insert into Bom(p_num,sp_num,sp_unit)", "(3,1,2)", "(3,2,1)");
        // Adds a second purchase of 10 units of product 1 at 13000, and an Appear header whose
        // keyindex becomes db.keyindex.
        X(db, "insert into BuySell_products(keyindex,atype,sub_type,p_num,unit,unit_price,remain_unit,bsdate) values(9,1,7,1,10,13000,10,'2024-01-01')",
            "insert into Appear(adate) values('2024-05-01')");
        db.keyindex = long.Parse(Q(db, "select max(keyindex) from Appear"));
        Assert.Equal(new[] { "2024-05-01", "" }, db.Db_load_bomform());
        db.Db_buysell_input_bom("2024-05-01", "조립", false, db.keyindex);
        DataTable made = new DataTable();
        made.Columns.Add("pnum");
        made.Columns.Add("unit");
        made.Rows.Add("3", "5");
        db.Db_buysell_product_input_bom("2024-05-01", made);
        // Cost per set is two of product 1 at costA plus 20000 for product 2; for stock 0 that is
        // 2 × 10900 + 20000 = 41800, and the sale total is five times that.
        double each = costA * 2 + 20000;
        // Product 1 leaves stock as one sub_type 20 row of 10 units costed at costA.
        Assert.Equal(costA + "|10", Q(db, "select cstr(stock_price)+'|'+cstr(unit) from BuySell_products where sub_type=20 and p_num=1"));
        // The built sets enter as a sub_type 21 row at the per-set cost, with all 5 units
        // remaining.
        Assert.Equal(each + "|5", Q(db, "select cstr(unit_price)+'|'+cstr(remain_unit) from BuySell_products where sub_type=21"));
        Assert.Equal((each * 5).ToString(), Q(db, "select total_price from BuySell where atype=7"));
        Assert.Equal(new[] { "0", "0", "7" }, Col(db.ExcuteQuery("select remain_unit from BuySell_products where sub_type=7 order by num"), "remain_unit"));
        DataRow row = db.Db_load_buysell_products_bom().Rows[0];
        Assert.Equal("3|세트|set|5", string.Join("|", row["pnum"], row["pname"], row["punit"], row["unit"]));
        // Passing true updates the existing header's date and note instead of adding another
        // BuySell row.
        db.Db_buysell_input_bom("2024-05-02", "재조립", true, db.keyindex);
        Assert.Equal(new[] { "2024-05-02", "재조립" }, db.Db_load_bomform());
        Assert.Equal("1", Q(db, "select count(*) from BuySell where keyindex=" + db.keyindex));
        // Deleting the assembly hands the units back: product 1's sub_type 7 rows again hold 17 (7
        // + 10), product 2's hold 5, and no BuySell_products row remains under the keyindex.
        Assert.True(db.delete_products_part_bom());
        Assert.Equal("17|5|0", Q(db, "select cstr(sum(remain_unit))+'|'+cstr((select sum(remain_unit) from BuySell_products where sub_type=7 and p_num=2))+'|'+cstr((select count(*) from BuySell_products where keyindex=" + db.keyindex + ")) from BuySell_products where sub_type=7 and p_num=1"));
        Assert.Equal("", Shop.ErrLog);
    }

    [Fact]
    public void QuickSearchesFindByTextAndType()
    {
        DBCONN db = Open();
        db.Db_bank_input("B1", "국민", "123-45", "", true, -1, "", "", "");
        db.Db_card_input("C1", "비씨", 0, -1, "");
        Ins(db, "insert into Item(icode,iuname,igname,irelative,iuact)", "('I6','임대료','고정비',2,1)", "('I7','이자수익','금융',1,7)");
        Ins(db, "insert into Call(call_type,out_num,call_price,call_option,in_num)", "(21,'B-100',1000,'','')", "(21,'B-200',2000,'','')", "(22,'P-300',3000,'','')", "(23,'',0,'','2')", "(23,'',0,'','31')");
        X(db, "update Products set box=1 where num=2");
        // Office search filters by text and trade word: a sales word finds the sales partner, a
        // purchase or order word the purchase partner.
        Assert.Equal(new[] { "샘플매출처" }, Col(db.quick_search_office("샘플", "매출"), "name"));
        Assert.Equal(new[] { "샘플매입처" }, Col(db.quick_search_office("매입", "발주"), "name"));
        Assert.Equal(new[] { "샘플매입처" }, Col(db.quick_search_office("샘플", "매입", 2), "name"));
        // Mode 2 with empty text lists both partners; mode 1 with "샘플" finds none.
        Assert.Equal(new[] { "샘플매입처", "샘플매출처" }, Col(db.quick_search_office("", "", 2), "name"));
        Assert.Empty(db.quick_search_office("샘플", "", 1).Rows);
        Assert.Equal(new[] { "임대료" }, Col(db.quick_search_inout("임대"), "name"));
        Assert.Equal(new[] { "비씨" }, Col(db.quick_search_card("씨"), "name"));
        // Bank search splits its text at commas, and each result is shown as "name,number".
        Assert.Equal(new[] { "국민,123-45" }, Col(db.quick_search_bank("민,123"), "name"));
        DataTable items = db.quick_search_iuname("");
        // irelative 2 with iuact 1 shows as 거래처 and 출금; irelative 1 with iuact 7 as 없음 and 입금.
        Assert.Equal(new[] { "임대료|거래처|출금", "이자수익|없음|입금" }, items.Rows.Cast<DataRow>().Select(r => r["name"] + "|" + r["relative"] + "|" + r["uact"]));
        Assert.Equal(new[] { "EA", "개" }, Col(db.quick_search_punit(), "punit_name"));
        Assert.Equal(new[] { "3" }, Col(db.quick_search_bill("B", "수취"), "num"));
        Assert.Equal(new[] { "P-300" }, Col(db.quick_search_bill("", "발행"), "bnumber"));
        Assert.Equal(2, db.quick_search_product("샘플").Rows.Count);
        Assert.Equal(new[] { "P002" }, Col(db.quick_search_product_1("B,대"), "code"));
        Assert.Equal(new[] { "샘플상품B" }, Col(db.quick_search_bom("샘플"), "name"));
        Assert.Equal(new[] { "김직원" }, Col(db.quick_search_user("직원"), "name"));
        Assert.Equal(new[] { "고정비", "금융" }, Col(db.quick_search_igname(""), "name").OrderBy(x => x));
        Assert.Equal(new[] { "고정비" }, Col(db.quick_search_expense("", 0), "name"));
        Assert.Equal(new[] { "금융" }, Col(db.quick_search_expense("금", 1), "name"));
        // An unmatched product search gives an empty table, not an error.
        Assert.Empty(db.quick_search_product("없는상품").Rows);
        Assert.Equal("", Shop.ErrLog);
    }

    [Fact]
    public void SampleDataIsRedatedOnceOrDeleted()
    {
        DBCONN db = Open();
        // Check_init_data is true on a fresh shop, false after Update_init_data, and true again
        // after Delete_init_data.
        Assert.True(db.Check_init_data());
        db.Update_init_data();
        Assert.False(db.Check_init_data());
        // Counts rows dated 1990-01-01 over six table and column pairs by adding one subquery per
        // pair.
        string old = "(select count(*) from {0} where {1}=cdate('1990-01-01'))";
        string count = "select " + string.Join("+", new[] { "Admin|regdate", "Appear|adate", "BuySell|adate", "BuySell_products|bsdate", "Call|cdate", "Supply|adate" }
            .Select(x => string.Format(old, x.Split('|')[0], x.Split('|')[1])));
        Assert.Equal("0", Q(db, count));
        // Redating sets the admin regdate to today.
        Assert.Equal(DateTime.Today, db.Db_load_admin().Rows[0]["regdate"]);
        // Setting one row back to 1990-01-01 and calling again leaves it, so the count becomes 1:
        // redating happens once.
        X(db, "update Appear set adate='1990-01-01' where keyindex=1");
        db.Update_init_data();
        Assert.Equal("1", Q(db, count));

        db = Open();
        db.Delete_init_data();
        Assert.True(db.Check_init_data());
        Assert.Equal("0", Q(db, "select (select count(*) from Office)+(select count(*) from Products)+(select count(*) from Users)+(select count(*) from BuySell_products)+(select count(*) from Appear)+(select count(*) from Call)+(select count(*) from Supply)"));
        // A product added after the deletion survives a second Delete_init_data.
        db.Db_product_input(Product("P9", "새상품", "", "0"), -1);
        db.Delete_init_data();
        Assert.Equal("1", Q(db, "select count(*) from Products"));
        Assert.Equal("", Shop.ErrLog);
    }

    [Fact]
    public void RawQueriesAnswerAndLogBadSqlWithoutThrowing()
    {
        DBCONN db = Open();
        Assert.True(db.ExcuteNonQuery("update Office set ophone='1' where num=1"));
        // ExcuteNonQuery returns false when no row is affected, not only on errors.
        Assert.False(db.ExcuteNonQuery("update Office set ophone='1' where num=99"));
        Assert.Equal(2, db.ExcuteQuery("select * from Office").Rows.Count);
        // No matching row gives the integer 0.
        Assert.Equal(0, db.ExcuteScalar("select ocode from Office where num=99"));
        Assert.Equal("easypanme", db.GetAdminData().Rows[0]["web_id"]);
        Assert.Equal("", Shop.ErrLog);
        // Bad SQL returns false, an empty table or 0 rather than throwing.
        Assert.False(db.ExcuteNonQuery("update Nowhere set a=1"));
        Assert.Empty(db.ExcuteQuery("select nothing from Nowhere").Rows);
        Assert.Equal(0, db.ExcuteScalar("select from"));
        // Each of the three failures adds one <list> entry to the log, and the failing SQL text is
        // kept.
        Assert.Equal(3, Shop.ErrLog.Split(new[] { "<list>" }, StringSplitOptions.None).Length - 1);
        Assert.Contains("select nothing from Nowhere", Shop.ErrLog);
        // Oledb_run is false on the open connection and true after Oledb_Close; Oledb_Open lets
        // queries run again.
        Assert.False(db.Oledb_run());
        db.Oledb_Close();
        Assert.True(db.Oledb_run());
        db.Oledb_Open();
        Assert.Equal(2, db.ExcuteQuery("select * from Office").Rows.Count);
    }

    [Fact]
    public void StartUpChecksVersionsAndKeepsTheWebId()
    {
        DBCONN db = Open();
        // Version 10 passes the database check.
        Assert.True(db.ChecK_db_version());
        Assert.Equal(10, db.version);
        // Check_config_version is false on the first call and true on the second.
        Assert.False(db.Check_config_version());
        Assert.True(db.Check_config_version());
        // Loading the MAIN form location is expected to leave Dialogs.Answer with nothing
        // recorded.
        Assert.Empty(Dialogs.Answer(() => SelvaLin_Common.Form_Location_Load(new DevExpress.XtraEditors.XtraForm(), "MAIN")));
        Assert.True(db.Db_admin_input_web_id("shop1"));
        // Serial load returns an empty first entry and the stored web id second.
        Assert.Equal(new[] { "", "shop1" }, db.Db_load_admin_serial());
        // An Admin row at db_version 9 fails the check and sets version to 9.
        X(db, "update Admin set db_version=9");
        Assert.False(db.ChecK_db_version());
        Assert.Equal(9, db.version);
        db.p_num = 2;
        // With p_num 2, true keeps two decimals (1234.5 gives "1,234.50"), false rounds to a whole
        // number ("1,235"), and empty input stays empty.
        Assert.Equal(new[] { "1,234.50", "1,235", "" }, new[] { db.com_clong("1234.5", true), db.com_clong("1234.5", false), db.com_clong("", true) });
        Assert.Equal("", Shop.ErrLog);
    }
}
