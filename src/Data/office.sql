-- Stands in for the shop's Access database (Data\office.mdb): the tables and columns the program's SQL uses,
-- and the bundled sample shop dated 1990-01-01. The build makes Data/office.mdb from it with sqlite3.
CREATE TABLE Admin (company_name TEXT, president TEXT, serial TEXT, cate1 TEXT, cate2 TEXT, phone TEXT, fax TEXT, email TEXT,
  zipcode TEXT, address1 TEXT, address2 TEXT, web_id TEXT, regdate DATETIME, login INTEGER DEFAULT 0,
  db_version INTEGER);
CREATE TABLE Users (num INTEGER PRIMARY KEY AUTOINCREMENT, ucode TEXT, uname TEXT, upass TEXT, ulevel TEXT, uresno TEXT, zipcode TEXT,
  uaddress1 TEXT, uaddress2 TEXT, uphone TEXT, ucellphone TEXT, email TEXT, account TEXT, part_num INTEGER DEFAULT 0, ustatus TEXT,
  stype INTEGER, sstep TEXT, sDate TEXT, price INTEGER DEFAULT 0, amount DOUBLE DEFAULT 0, umemo TEXT, udate DATETIME, odate TEXT);
CREATE TABLE Part (num INTEGER PRIMARY KEY AUTOINCREMENT, part_code TEXT, part_name TEXT, part_content TEXT);
CREATE TABLE Office (num INTEGER PRIMARY KEY AUTOINCREMENT, ocode TEXT, onames TEXT, oname TEXT, ophone TEXT, ofax TEXT, oemail TEXT,
  otype INTEGER, use_type INTEGER DEFAULT 0, odate DATETIME);
CREATE TABLE Category (num INTEGER PRIMARY KEY AUTOINCREMENT, ccode TEXT, cname TEXT);
CREATE TABLE Tcategory (num INTEGER PRIMARY KEY AUTOINCREMENT, tcode TEXT, tname TEXT);
CREATE TABLE Margin_group (num INTEGER PRIMARY KEY AUTOINCREMENT, mg_code TEXT, mg_name TEXT);
CREATE TABLE Margin_cate (num INTEGER PRIMARY KEY AUTOINCREMENT, mg_num INTEGER, cate_num INTEGER, margin DOUBLE DEFAULT 0);
CREATE TABLE Margin_tcate (num INTEGER PRIMARY KEY AUTOINCREMENT, mg_num INTEGER, tcate_num INTEGER, margin DOUBLE DEFAULT 0);
CREATE TABLE Products (num INTEGER PRIMARY KEY AUTOINCREMENT, pcode TEXT, pname TEXT, c_num INTEGER DEFAULT 0, pstandard TEXT,
  pdstandard TEXT, punit TEXT, pstock_price DOUBLE DEFAULT 0, psale_price DOUBLE DEFAULT 0, pretail_price DOUBLE DEFAULT 0,
  pright_unit INTEGER DEFAULT 0, pinfo TEXT, pstatus INTEGER DEFAULT 0, pdate DATETIME, t_num INTEGER DEFAULT 0, prate DOUBLE DEFAULT 0,
  prate_option INTEGER DEFAULT 0, padd_unit INTEGER DEFAULT 0, pact INTEGER DEFAULT 0, ptype INTEGER DEFAULT 0, pbacode TEXT,
  box INTEGER DEFAULT 0);
CREATE TABLE Products_punit (num INTEGER PRIMARY KEY AUTOINCREMENT, punit_name TEXT);
CREATE TABLE Bom (num INTEGER PRIMARY KEY AUTOINCREMENT, p_num INTEGER, sp_num INTEGER, sp_unit DOUBLE DEFAULT 0);
CREATE TABLE Bank (num INTEGER PRIMARY KEY AUTOINCREMENT, bacode TEXT, baname TEXT, banumber TEXT, baurl TEXT, person TEXT,
  baact INTEGER DEFAULT 0);
CREATE TABLE Card (num INTEGER PRIMARY KEY AUTOINCREMENT, bacode TEXT, baname TEXT, baamount DOUBLE DEFAULT 0);
CREATE TABLE Item (num INTEGER PRIMARY KEY AUTOINCREMENT, icode TEXT, iuname TEXT, igname TEXT, irelative INTEGER DEFAULT 0,
  iuact INTEGER DEFAULT 0);
-- Appear hands out the keyindex shared by BuySell, Supply and Call rows of one transaction.
CREATE TABLE Appear (keyindex INTEGER PRIMARY KEY AUTOINCREMENT, adate DATETIME);
CREATE TABLE BuySell (keyindex INTEGER, atype INTEGER, o_num INTEGER DEFAULT 0, adate DATETIME, total_price DOUBLE DEFAULT 0,
  right_price DOUBLE DEFAULT 0, addinfo TEXT);
CREATE TABLE BuySell_products (num INTEGER PRIMARY KEY AUTOINCREMENT, keyindex INTEGER DEFAULT 0, atype INTEGER, sub_type INTEGER DEFAULT 0,
  list_num INTEGER DEFAULT 0, p_num INTEGER, unit DOUBLE DEFAULT 0, unit_price DOUBLE DEFAULT 0, stock_price DOUBLE DEFAULT 0,
  remain_unit DOUBLE DEFAULT 0, bsdate DATETIME);
CREATE TABLE Supply (keyindex INTEGER, atype INTEGER, o_num INTEGER DEFAULT 0, adate DATETIME, total_price DOUBLE DEFAULT 0,
  sale_price DOUBLE DEFAULT 0, addinfo TEXT);
-- SELECT * over Call AS ca joined with others reads cdate by ordinal 13: keep it the 14th column.
CREATE TABLE Call (num INTEGER PRIMARY KEY AUTOINCREMENT, keyindex INTEGER, atype INTEGER, call_type INTEGER, o_num INTEGER DEFAULT 0,
  u_num INTEGER DEFAULT 0, in_num TEXT, in_number TEXT, out_num TEXT, out_number TEXT, call_price DOUBLE DEFAULT 0, call_option TEXT,
  cmemo TEXT, cdate DATETIME);
CREATE TABLE Inout (num INTEGER PRIMARY KEY AUTOINCREMENT, call_num INTEGER DEFAULT 0, ref_num INTEGER DEFAULT 0,
  iuact INTEGER DEFAULT 0, adate DATETIME);
CREATE TABLE Last_price (num INTEGER PRIMARY KEY AUTOINCREMENT, adate DATETIME);
CREATE TABLE Appear_ord (num INTEGER PRIMARY KEY AUTOINCREMENT, a_type INTEGER, a_date DATETIME);
CREATE TABLE Orders (keyindex INTEGER PRIMARY KEY, o_num INTEGER DEFAULT 0, otitle TEXT, total_price DOUBLE DEFAULT 0,
  state INTEGER DEFAULT 0, mail_num TEXT, mail_snd_stat TEXT, mail_rcv_yn TEXT, mail_num_2 TEXT, mail_snd_stat_2 TEXT, mail_rcv_yn_2 TEXT);
CREATE TABLE Orders_products (num INTEGER PRIMARY KEY AUTOINCREMENT, keyindex INTEGER);
CREATE TABLE EmpSalaryList (num INTEGER PRIMARY KEY AUTOINCREMENT, yy TEXT, mm TEXT, edate TEXT, notice TEXT,
  price_total INTEGER DEFAULT 0, user_count INTEGER DEFAULT 0, user_nplan INTEGER DEFAULT 0, user_plan INTEGER DEFAULT 0,
  user_nrecv INTEGER DEFAULT 0, user_recv INTEGER DEFAULT 0);
-- complete_recv '' marks an unpaid salary (batch mode "recv" looks for TRIM(...) = '').
CREATE TABLE EmpSalary (num INTEGER PRIMARY KEY AUTOINCREMENT, list_num INTEGER, user_num INTEGER, ucode TEXT, uname TEXT,
  part_name TEXT, ustatus TEXT, yy TEXT, mm TEXT, edate TEXT, complete_recv TEXT DEFAULT '', memo TEXT, memo_admin TEXT,
  stype INTEGER, price_ref INTEGER DEFAULT 0, amount DOUBLE DEFAULT 0, amount_max DOUBLE DEFAULT 0, price_basic INTEGER DEFAULT 0,
  price_recv INTEGER DEFAULT 0, price_deduct INTEGER DEFAULT 0, price_benefit INTEGER DEFAULT 0);
CREATE TABLE EmpAttr (num INTEGER PRIMARY KEY AUTOINCREMENT, "group" TEXT, attr_name TEXT, apply INTEGER DEFAULT 0,
  apply_amount DOUBLE DEFAULT 0, price INTEGER DEFAULT 0, edate TEXT);
CREATE TABLE EmpRecv (num INTEGER PRIMARY KEY AUTOINCREMENT, list_num INTEGER, yy TEXT, mm TEXT, attr_num INTEGER,
  price INTEGER DEFAULT 0, apply_amount DOUBLE DEFAULT 0, apply INTEGER DEFAULT 0);
CREATE TABLE EmpDeduct (num INTEGER PRIMARY KEY AUTOINCREMENT, list_num INTEGER, yy TEXT, mm TEXT, attr_num INTEGER,
  price INTEGER DEFAULT 0, apply_amount DOUBLE DEFAULT 0);
-- Item rows 1-5 are reserved (the item lookup skips num<=5): added items start at 6.
INSERT INTO sqlite_sequence(name, seq) VALUES ('Item', 5);

-- Bundled sample shop: Check_init_data recognises this Admin row; the rest is dated 1990-01-01 for Update/Delete_init_data.
INSERT INTO Admin VALUES ('이지판매상회', '홍길동', '', '도소매', '잡화', '02-123-4567', '02-123-4568', 'sample@example.com',
  '', '서울시 중구', '', 'easypanme', '1990-01-01', 0, 10);
INSERT INTO Office (ocode, onames, oname, ophone, ofax, oemail, otype, use_type, odate) VALUES
  ('A001', '샘플매입처', '김매입', '02-111-1111', '02-111-1112', 'buy@example.com', 1, 0, '1990-01-01'),
  ('A002', '샘플매출처', '이매출', '02-222-2222', '02-222-2223', 'sale@example.com', 2, 0, '1990-01-01');
INSERT INTO Products (pcode, pname, pstandard, pdstandard, punit, pstock_price, psale_price, pretail_price, pinfo, pdate, pbacode) VALUES
  ('P001', '샘플상품A', '소', '', '개', 10000, 15000, 16500, '', '1990-01-01', ''),
  ('P002', '샘플상품B', '대', '', '개', 20000, 30000, 33000, '', '1990-01-01', '');
INSERT INTO Users (ucode, uname, upass, ulevel, uresno, zipcode, uaddress1, uaddress2, uphone, ucellphone, email, account, ustatus,
  stype, sstep, sDate, price, amount, umemo, udate, odate) VALUES
  ('U001', '김직원', '', '', '', '', '', '', '', '010-1234-5678', '', '', '재직', 1, '', '25', 2000000, 1, '', '1990-01-01', '9999-12-31');
-- keyindex 1 purchase, 2 sale, 3 collection of the sale in cash (call_type 1).
INSERT INTO Appear VALUES (1, '1990-01-01'), (2, '1990-01-01'), (3, '1990-01-01');
INSERT INTO BuySell VALUES (1, 1, 1, '1990-01-01', 200000, 0, '샘플 매입'), (2, 2, 2, '1990-01-01', 45000, 0, '샘플 매출');
INSERT INTO BuySell_products (keyindex, atype, sub_type, list_num, p_num, unit, unit_price, stock_price, remain_unit, bsdate) VALUES
  (0, 99, 0, 0, 1, 0, 0, 10000, 0, '1990-01-01'), (0, 99, 0, 0, 2, 0, 0, 20000, 0, '1990-01-01'),
  (1, 1, 7, 1, 1, 10, 10000, 10000, 7, '1990-01-01'), (1, 1, 7, 2, 2, 5, 20000, 20000, 5, '1990-01-01'),
  (2, 2, 0, 1, 1, 3, 15000, 10000, 0, '1990-01-01');
INSERT INTO Supply VALUES (3, 3, 2, '1990-01-01', 45000, 0, '샘플 수금');
INSERT INTO Call (keyindex, atype, call_type, o_num, u_num, in_num, in_number, out_num, out_number, call_price, call_option, cmemo, cdate)
  VALUES (3, 3, 1, 2, 1, '', '', '', '', 45000, '', '', '1990-01-01');
