/*
 * Holds the program's settings, read from probe.xml in the startup folder, and one Jet OLE DB
 * connection to the selected office .mdb file. The constructor runs xml_setting to fill the
 * settings and the office lists and to pick mdbpoint, the path of the office whose num matches the
 * select value. It then loops: whenever the file is missing or cannot be opened, default_setting
 * asks for a folder and writes the new path back into probe.xml, and the loop tries again. Once
 * the connection is open, the Db_* methods all reuse the one Oledbcomm, clearing its parameters
 * and replacing its CommandText on every call, so calls must not overlap. Failures are passed to
 * exception(...) and turned into false or -1 return values instead of being thrown.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace selvalin
{
    public partial class DBCONN
    {
        #region 자료 선언

        public  int dot;                         // 계산시 소수점 자리 지정
        public  int stock;					// 재고관리 선택
        public  bool backup = true;		// 프로그램 종료시 백업 유무
        public	bool error;						// 프로그램 에러 표시		
        public  bool message;					// 돈계산 종류시 메시지 표시
        public  bool bill_show = true;		// 경고 창을 보여줄지 유무
        public  bool login;						// 로그인 해야할지 유무
        private SYSCHECK sys;                      // 시스템 시간 처리 클래스 포인트 선언
        public int ins;						// 새프로그램 설치인지 아닌지 판단
        public bool bool_tax_add = true;		// 세금을 추가할지 체크
        public long version;					// 프로그램 버전
        private string se;						// 프로그램 DB 패스워드 얻기
        /// <summary>
        /// u_num and p_num come from dot_unit and dot_price, where a stored 3 is lowered to 2 on
        /// load. u_pro and p_pro come from dot_process_unit and dot_process_price unchanged.
        /// </summary>
        public  int u_num, u_pro, p_num, p_pro;	             // 계산시 단위 설정
        /// <summary>
        /// Key of the logged-in row in Users; can_open puts it into its query, so it must be set
        /// before that call.
        /// </summary>
        public  int user_num;					// 사용자 인덱스
        public  int lang;						// 상품 검색시 보여질 언어
        public  bool exit_check = true;           // 종료 체크
        private bool after_setup;                // 이전 설치 정보에 따른 데이터 설정
        private bool sub_types;
        public  long keyindex;                    // 마지막 키값 얻기
        public  string num;						// 현재 선택한 경로 지정넘버
        public  string name;                        // 현재 선택한 사업장명
        /// <summary>
        /// nums, names and offices are parallel lists filled in the order the office elements
        /// appear, so index i in each describes the same office entry.
        /// </summary>
        public  System.Collections.ArrayList nums;	// 경로 리스트 지정넘버
        public System.Collections.ArrayList names;	// 경로 리스트 사업장명
        public System.Collections.ArrayList offices;// 경로 리스트 경로
        public  string office_title = "";		// 현재 사업장명
        /// <summary>
        /// Starts empty and is set by xml_setting or default_setting; the constructor does not
        /// finish until this names a file that exists and opens.
        /// </summary>
        public  string mdbpoint;					// 현재 선택한 경로
        public  string stamp;						// 직인 위치값 저장
        public  bool bool_stack_price = true;     // 자동 최근 가격 변경
        public  bool bool_mobile_use;             // 모바일 데이타 전체 저장 유무
        /// <summary>
        /// Windows API call that reports the kind of drive for a root path such as "C:\".
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern long GetDriveType(string driveLetter);

        #region Oledb 선언
        /// <summary>
        /// Opened by the constructor and left open for the Db_* methods, which assume it is open.
        /// </summary>
        public OleDbConnection Oledbconn;                     // 연결
        /// <summary>
        /// Shared by every query method; each call overwrites Parameters and CommandText, so
        /// nothing from an earlier call can be relied on.
        /// </summary>
        private OleDbCommand Oledbcomm;                     //명령
        private OleDbDataAdapter Oledbadapter;              // 어답터(주로 쿼리용)
        public OleDbDataAdapter public_adapter;             // 어답터(일반용)
        /// <summary>
        /// Closed after each read loop so the shared command can run again on the same connection.
        /// </summary>
        private OleDbDataReader Oledbreader;                // 리더
        /// <summary>
        /// Scratch table that Db_ppart_input, Db_m_group_input and Db_tema_input refill before use.
        /// </summary>
        private DataTable dt;                               // 디태이블
        private string m_CdromChildPath;

        private double last_price;                           // 마지막 매입 단가
        private double remain_unit;
        #endregion

        #endregion

        #region DB 경로얻기 및 연결 메소드 모음

        /// <summary>
        /// setup set to true makes xml_setting rewrite probe.xml with defaults instead of reading
        /// it.
        /// </summary>
        public DBCONN(bool setup)
        {
            after_setup = setup;
            
            nums = new System.Collections.ArrayList();
            names = new System.Collections.ArrayList();
            offices = new System.Collections.ArrayList();
            // Must exist before check_version below and before the password is built in the open
            // loop.
            sys = new SYSCHECK();

            error = message = false;
            dot = 0;
            stock = 1;
            // -1 is the starting value of keyindex before any key has been read.
            keyindex = -1;
            mdbpoint = "";

            // The result is stored in ins.
            ins = sys.check_version(); // 프로그램 버전 체크
            
            // Must run before the loop, because it sets mdbpoint and the office lists that the
            // loop checks.
            xml_setting();             // XML 파일 설정
            FileInfo tmpfileinfo;
            while( true )
            {
                tmpfileinfo = new FileInfo(mdbpoint);
                if (!tmpfileinfo.Exists)
                {
                    // The message names the configured path that was not found; when no path was
                    // set, the folder picker opens with no message first.
                    if (mdbpoint != "")
                    {
                        new frmOffieMessage(mdbpoint).ShowDialog();
                    }
                    // Sets a new mdbpoint from the user's folder choice, or ends the process on
                    // cancel; the loop then checks the new path.
                    default_setting(); // 경로가 없을시 기초 경로 지정
                }
                else
                {
                    // The value in se is passed through sys.zion_runner, and the result becomes
                    // the Jet database password in the connection string.
                    se = "ENCODED_DB_PASSWORD_PLACEHOLDER";
                    try
                    {
                        // Jet 4.0 provider with the password and the .mdb path as Data Source; the
                        // command is bound to this connection before opening.
                        Oledbconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=" + sys.zion_runner(se) + ";Data Source=" + mdbpoint);
                        Oledbcomm = new OleDbCommand();
                        Oledbadapter = new OleDbDataAdapter();
                        public_adapter = new OleDbDataAdapter();
                        Oledbcomm.Connection = Oledbconn;
                        Oledbconn.Open();

                        // Reads the first row of Admin; "1" turns the login requirement on and any
                        // other value turns it off. If Admin has no rows, ExecuteScalar returns
                        // null, ToString throws, and the catch below handles it like a bad file.
                        Oledbcomm.CommandText = "select login from Admin";
                        if (Oledbcomm.ExecuteScalar().ToString() == "1")
                        {
                            login = true;
                        }
                        else
                            login = false;
                    }
                    catch (System.Exception e)
                    {
                        // Any failure here (bad file, wrong password, missing Admin table) is
                        // logged and shown, the connection is closed, and then the user picks a new
                        // folder; the loop then repeats.
                        exception(e.ToString());
                        // Closes the failed connection before a new path is chosen, so the next
                        // pass builds a new connection for the new file.
                        Oledb_Close();
                        new frmOffieMessage(mdbpoint).ShowDialog();
                        default_setting();
                        // Goes back to the top of the loop to test the newly chosen path.
                        continue;
                    }
                    // Reached only after the open and the Admin read succeed, leaving Oledbconn
                    // open.
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike Oledb_Close, this does not check the state first.
        /// </summary>
        public void Disconnect()
        {
            Oledbconn.Close();
        }

        /// <summary>
        /// Loads probe.xml into the fields, or creates it with defaults when it is absent or
        /// after_setup is true. The office lists are cleared first, so calling it again reads
        /// them anew.
        /// </summary>
        public  void xml_setting()
        {
            // The office lists are cleared first, so a second call does not append to the first
            // call's entries.
            names.Clear();
            nums.Clear();
            offices.Clear();
            try
            {
                FileInfo info = new FileInfo(Application.StartupPath + "\\probe.xml");
                // Reads the existing file unless the setup flag asks for a rebuild; element names
                // are matched wherever they appear, so billalert, stackprice and exitcheck are
                // found inside the print section too.
                if (!after_setup && info.Exists)
                {
                    using (XmlTextReader reader = new XmlTextReader(Application.StartupPath + @"\probe.xml"))
                    while (reader.Read())
                    {
                        // For each known element, reader.Read() moves onto its text node, whose
                        // Value holds the setting.
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "dot_unit")
                            {
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                    u_num = Convert.ToInt32(reader.Value.ToString());

                                // Example: a stored dot_unit of "3" is kept as 2; other numbers
                                // are kept as they are.
                                if (u_num == 3)
                                    u_num = 2;
                            }
                            else if (reader.Name == "dot_price")
                            {
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                    p_num = Convert.ToInt32(reader.Value.ToString());

                                if (p_num == 3)
                                    p_num = 2;
                            }
                            else if (reader.Name == "dot_process_unit")
                            {
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                    u_pro = Convert.ToInt32(reader.Value.ToString());
                            }
                            else if (reader.Name == "dot_process_price")
                            {
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                    p_pro = Convert.ToInt32(reader.Value.ToString());
                            }
                            else if (reader.Name == "tax_add")
                            {
                                reader.Read();
                                // Convert.ToBoolean accepts "True" or "False" in any letter case.
                                // Other text throws, the outer catch logs it, and the settings
                                // after this element stay unread.
                                if (reader.Value.Trim() != "") bool_tax_add = Convert.ToBoolean(reader.Value);
                            }
                            else if (reader.Name == "stamp")
                            {
                                reader.Read();
                                stamp = reader.Value.ToString();
                            }
                            else if (reader.Name == "search_lang")
                            {
                                reader.Read();
                                // This value is converted without a blank check. A blank value
                                // throws, and the outer catch ends the read at this point.
                                lang = Convert.ToInt32(reader.Value);
                            }
                            else if (reader.Name == "message")
                            {
                                reader.Read();
                                // Only "1" sets message to true; nothing here sets it back to
                                // false, so it relies on the constructor having cleared it.
                                if (reader.Value.ToString() == "1")
                                {
                                    message = true;
                                }
                            }
                            else if (reader.Name == "stock")
                            {
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                {
                                    stock = Convert.ToInt32(reader.Value.ToString());
                                }
                            }
                            else if (reader.Name == "backup")
                            {
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                {
                                    backup = Convert.ToBoolean(reader.Value.ToString());
                                }
                            }
                            else if (reader.Name == "select")
                            {
                                // select must be read before the office elements for the match
                                // below to work; the written file puts basic before office.
                                reader.Read();
                                if (reader.Value.ToString().Trim() != "")
                                {
                                    num = reader.Value.ToString();
                                }
                            }
                            else if (reader.Name == "billalert")
                            {
                                reader.Read();
                                if (reader.Value.Trim() != "") bill_show = Convert.ToBoolean(reader.Value);
                            }
                            else if (reader.Name == "stackprice")
                            {
                                reader.Read();
                                if (reader.Value.Trim() != "") bool_stack_price = Convert.ToBoolean(reader.Value);
                            }
                            else if (reader.Name == "exitcheck")
                            {
                                reader.Read();
                                if (reader.Value.Trim() != "") exit_check = Convert.ToBoolean(reader.Value);
                            }
                            else if (reader.Name == "office")
                            {
                                // The office whose num equals select becomes current. Example:
                                // select "2" and an office with num="2" and text D:\a\office.mdb
                                // give mdbpoint D:\a\office.mdb and office_title from its name
                                // attribute.
                                if (reader.GetAttribute("num") == num)
                                {
                                    name = reader.GetAttribute("name");
                                    names.Add(name);
                                    nums.Add(num);
                                    reader.Read();
                                    // A blank path on the selected office leaves mdbpoint at its
                                    // previous value, which sends the constructor to the folder
                                    // picker.
                                    if (reader.Value.ToString().Trim() != "")
                                    {
                                        mdbpoint = reader.Value;
                                        office_title = name;
                                    }
                                    this.offices.Add(reader.Value);
                                }
                                else
                                {
                                    // Offices that are not selected only fill the three lists.
                                    names.Add(reader.GetAttribute("name"));
                                    nums.Add(reader.GetAttribute("num"));
                                    reader.Read();
                                    this.offices.Add(reader.Value);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //경로 xml 파일을 생성
                    mdbpoint = set_default_db();
                    if (mdbpoint == "")
                        Environment.Exit(0);

                    // A null encoding makes XmlTextWriter write UTF-8; the file goes next to the
                    // executable and replaces any existing one.
                    XmlTextWriter Writer = new XmlTextWriter(Application.StartupPath + @"\probe.xml", null);
                    Writer.Formatting = System.Xml.Formatting.Indented;
                    Writer.WriteStartDocument();
                    
                    // The root probe element holds four sections: basic, print, office and tran.
                    Writer.WriteStartElement("probe");
                    Writer.WriteStartElement("basic");
                    Writer.WriteElementString("dot", "0");
                    // The in-memory fields get the same defaults that are written, so this run
                    // behaves as the next load of the file will.
                    this.dot = 0;
                    stock = 1;
                    this.num = "1";
                    // nums and names get the single default office here; offices gets its path
                    // further down, keeping all three lists at one entry.
                    this.nums.Add("1");
                    this.names.Add("초기상점");
                    Writer.WriteElementString("stock", "1");
                    Writer.WriteElementString("backup", "True");
                    Writer.WriteElementString("stamp", "");
                    Writer.WriteElementString("message", "1");
                    // select "1" matches the num "1" written on the office element, so the next
                    // load picks this office as current.
                    Writer.WriteElementString("select", "1");
                    Writer.WriteElementString("taxdefault", "0");
                    Writer.WriteElementString("tax_add", "True");
                    Writer.WriteElementString("auto_card_amount", "True");
                    // The four precision settings start at 0, the same values u_num, p_num, u_pro
                    // and p_pro have before any load.
                    Writer.WriteElementString("dot_unit", "0");
                    Writer.WriteElementString("dot_price", "0");
                    Writer.WriteElementString("dot_process_unit", "0");
                    Writer.WriteElementString("dot_process_price", "0");
                    Writer.WriteElementString("show_stock", "True");
                    Writer.WriteElementString("search_lang", "0");
                    Writer.WriteElementString("search_pcode", "True");
                    Writer.WriteElementString("search_pname", "True");
                    Writer.WriteElementString("search_standard", "True");
                    Writer.WriteElementString("search_dstandard", "True");
                    Writer.WriteEndElement();

                    // Of the print section, xml_setting reads only billalert, stackprice and
                    // exitcheck; the other print values are only written here.
                    Writer.WriteStartElement("print");
                    Writer.WriteElementString("top", "15");
                    Writer.WriteElementString("buttom", "15");
                    Writer.WriteElementString("left", "15");
                    Writer.WriteElementString("right", "15");
                    Writer.WriteElementString("margin_top", "5");
                    Writer.WriteElementString("margin_left", "5");
                    Writer.WriteElementString("first", " ");
                    Writer.WriteElementString("second", " ");
                    Writer.WriteElementString("third", " ");
                    Writer.WriteElementString("force", " ");
                    Writer.WriteElementString("fifth", " ");
                    Writer.WriteElementString("preview", "True");
                    Writer.WriteElementString("vertical", "False");
                    Writer.WriteElementString("autocash", "False");
                    Writer.WriteElementString("colors", "True");
                    Writer.WriteElementString("billalert", "False");
                    Writer.WriteElementString("remainunit", "False");
                    Writer.WriteElementString("limitprice", "False");
                    Writer.WriteElementString("stackprice", "True");
                    Writer.WriteElementString("exitcheck", "True");
                    Writer.WriteElementString("business_sum_visible", "True");
                    Writer.WriteEndElement();

                    //office table
                    Writer.WriteStartElement("office");
                    // The office element carries num and name as attributes and the .mdb path as
                    // its text, which is the layout the reader and default_setting expect.
                    Writer.WriteAttributeString("num", "1");
                    Writer.WriteAttributeString("name", "기본사업장");
                    offices.Add(mdbpoint);
                    Writer.WriteString(mdbpoint);
                    Writer.WriteEndElement();

                    //tran table
                    Writer.WriteStartElement("tran");
                    Writer.WriteElementString("tranremain1", "True");
                    Writer.WriteElementString("tranremain2", "True");
                    Writer.WriteElementString("tranremain3", "True");
                    Writer.WriteElementString("tranuser", "True");
                    Writer.WriteElementString("tranpage", "True");
                    Writer.WriteElementString("trantax", "True");
                    Writer.WriteElementString("tranpreview", "True");
                    Writer.WriteElementString("trantool", "True");
                    Writer.WriteElementString("trannumber", "True");
                    Writer.WriteElementString("tranresult", "0");
                    Writer.WriteElementString("tranaccepter", "True");
                    Writer.WriteElementString("tranmemocheck", "False");
                    Writer.WriteElementString("tranmemo", " ");
                    Writer.WriteElementString("tranfont", "굴림");
                    Writer.WriteElementString("p_code", "0.5");
                    Writer.WriteElementString("p_name", "2.5");
                    Writer.WriteElementString("p_stan", "6.0");
                    Writer.WriteElementString("p_dstan", "50.0");
                    Writer.WriteElementString("p_unit", "7.5");
                    Writer.WriteElementString("p_count", "9.5");
                    Writer.WriteElementString("p_price", "12.0");
                    Writer.WriteElementString("p_gong", "14.5");
                    Writer.WriteElementString("p_tax", "16.5");
                    Writer.WriteElementString("p_memo", "17.5");
                    Writer.WriteElementString("taxpreview", "True");
                    Writer.WriteElementString("taxtool2", "True");
                    Writer.WriteElementString("taxtool", "True");
                    Writer.WriteElementString("taxnumber", "True");
                    Writer.WriteElementString("taxitem", "0");
                    Writer.WriteElementString("taxfont", "굴림");
                    Writer.WriteElementString("alllistfont", "굴림");
                    Writer.WriteElementString("alllistfontsize", "9");
                    Writer.WriteEndElement();

                    // Closes the probe root element; Close then flushes the file to disk.
                    Writer.WriteEndElement();
                    Writer.Close();
                }
            }
            catch (System.Exception e)
            {
                // On any read or write error the fields keep whatever was set before the failure,
                // and the constructor goes on to its path check.
                exception(e.ToString());
            }
        }

        private string set_default_db()
        {
            // The default database is office.mdb in the Data folder under the startup folder.
            return Application.StartupPath + "\\Data\\office.mdb";
        }

        /// <summary>
        /// Lets the user choose a folder, stores folder\office.mdb in mdbpoint, and writes that
        /// path into probe.xml for the office named by select.
        /// </summary>
        private void default_setting()
        {
            try
            {
                //폴더 다이알로그를 생성
                FolderBrowserDialog bDlg = new FolderBrowserDialog();
                // The browser starts at the desktop.
                bDlg.RootFolder = Environment.SpecialFolder.Desktop;
                if (bDlg.ShowDialog() == DialogResult.OK)
                {
                    //자료셋을 생성
                    DataSet data = new DataSet("config");
                    //자료셋에 xml 파일을 읽음
                    data.ReadXml(Application.StartupPath + @"\probe.xml");
                    //office 테이블의 레코드 갯수만큼 반복
                    for (int i = 0; i < data.Tables["office"].Rows.Count; i++)
                    {
                        //basic 테이블의 select필드값이 office 테이블의 num 필드값과 같을시
                        if (data.Tables["basic"].Rows[0]["select"].ToString() == data.Tables["office"].Rows[i]["num"].ToString())
                        {
                            //office 테이블의 office_Text필드에 새로지정된 경로 입력
                            data.Tables["office"].Rows[i]["office_Text"] = bDlg.SelectedPath + (@"\office.mdb");
                        }
                    }
                    // mdbpoint is set even when no office row matched, so this run uses the chosen
                    // file anyway.
                    mdbpoint = bDlg.SelectedPath + (@"\office.mdb");
                    //새로운 경로값을 기록
                    data.WriteXml(Application.StartupPath + @"\probe.xml");
                }
                else
                {
                    // Cancelling the folder choice ends the process at once, so the constructor
                    // never finishes without a path.
                    Environment.Exit(0);
                }
            }
            catch (System.Exception e)
            {
                // If probe.xml lacks the basic or office tables, indexing throws before 419.
                // mdbpoint is then unchanged, and the constructor loop asks again.
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Opening a connection that is already open throws; the error is logged and the connection
        /// stays as it was.
        /// </summary>
        public  void Oledb_Open()
        {
            try
            {
                Oledbconn.Open();
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Returns false when the connection is open and true otherwise, including when reading the
        /// state throws.
        /// </summary>
        public bool Oledb_run()
        {
            try
            {
                //데이타베이스 연결상태 확인
                if (Oledbconn.State.ToString() == "Open")
                    return false;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return true;

        }

        /// <summary>
        /// Closes only when open, so it can be called on a closed connection without raising an
        /// error.
        /// </summary>
        public  void Oledb_Close()
        {
            try
            {
                //데이타베이스 연결 종료
                if (Oledbconn.State.ToString() == "Open")
                    Oledbconn.Close();
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
        }

        /// <summary>
        /// Returns the num of the Users row matching the name and password, or -1 when there is no
        /// match or a read fails.
        /// </summary>
        public int Login(string id, string pass)
        {
            int result = -1;
            try
            {
                // With OLE DB the @ parameters are bound by position, so the order in which they
                // are added must follow their order in the SQL text.
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@id", id);
                Oledbcomm.Parameters.AddWithValue("@pass", pass);
                Oledbcomm.CommandText = "select num from Users where uname=@id and upass=@pass";
                Oledbreader = Oledbcomm.ExecuteReader();
                // If several rows match, the num of the last row read is returned.
                while (Oledbreader.Read())
                {
                    try
                    {
                        result = Convert.ToInt32(Oledbreader[0].ToString());
                    }
                    catch (System.Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                // The reader must be closed before the shared command runs another query.
                Oledbreader.Close();
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }

        /// <summary>
        /// Returns false at once when login is off. Otherwise it reads the ulevel text of the user
        /// in user_num and checks it as a comma-separated list.
        /// </summary>
        public bool can_open(string id, string group, string type)
        {
            string values = "";
            if (!login) return false;
            try
            {
                Oledbcomm.CommandText = "select ulevel from Users where num=" + user_num;
                Oledbreader = Oledbcomm.ExecuteReader();
                while (Oledbreader.Read())
                {
                    try
                    {
                        values = Oledbreader[0].ToString();
                    }
                    catch (System.Exception e)
                    {
                        exception(e.ToString());
                    }
                }
                Oledbreader.Close();

                // Each item must equal type exactly. Example: ulevel "A,B,C" with type "B" gives
                // true, but "A, B" does not, because the item is " B".
                foreach (string tmp in values.Split(','))
                {
                    if (tmp == type)
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        //상품 코드, 상품명, 분류, 규격, 세부규격, 단위, 매입가, 매출가, 소비자가, 우수리설정, 비고, 상태, 사용유무, 세금, 이익률, 이익률기준, 부가, 액션, 타입, 재고, 바코드, 이미지
        public bool Db_product_input(string[] product_list, int num)
        {
            // Inserts a product when num is -1 and otherwise updates the row with that num; the
            // result is true only if that statement changed exactly one row.
            bool result = false;
            try
            {
                // Parameters are bound by position, so the order added below follows the SQL text.
                // product_list needs at least 21 entries; index 13 is not used here.
                Oledbcomm.Parameters.Clear();
                
                
                Oledbcomm.Parameters.AddWithValue("@code", product_list[0]);
                Oledbcomm.Parameters.AddWithValue("@name", product_list[1]);
                Oledbcomm.Parameters.AddWithValue("@c_num", product_list[2]);
                Oledbcomm.Parameters.AddWithValue("@standard", product_list[3]);
                Oledbcomm.Parameters.AddWithValue("@dstandard", product_list[4]);
                Oledbcomm.Parameters.AddWithValue("@unit", product_list[5]);
                Oledbcomm.Parameters.AddWithValue("@stock_price", product_list[6]);
                Oledbcomm.Parameters.AddWithValue("@sale_price", product_list[7]);
                Oledbcomm.Parameters.AddWithValue("@retail_price", product_list[8]);
                Oledbcomm.Parameters.AddWithValue("@right_unit", product_list[9]);
                Oledbcomm.Parameters.AddWithValue("@info", product_list[10]);
                Oledbcomm.Parameters.AddWithValue("@status", product_list[11]);
                // pdate appears only in the insert statement, so it is added only then; adding it
                // on update would shift every later value one column.
                if (num == -1)
                    Oledbcomm.Parameters.AddWithValue("@pdate", product_list[12]);
                Oledbcomm.Parameters.AddWithValue("@t_num", product_list[14]);
                Oledbcomm.Parameters.AddWithValue("@rate", product_list[15]);
                Oledbcomm.Parameters.AddWithValue("@rate_option", product_list[16]);
                Oledbcomm.Parameters.AddWithValue("@add_unit", product_list[17]);
                Oledbcomm.Parameters.AddWithValue("@act", product_list[18]);
                Oledbcomm.Parameters.AddWithValue("@type", product_list[19]);
                Oledbcomm.Parameters.AddWithValue("@bacode", product_list[20]);
                string setstr = "";
                if (num != -1)
                {
                    setstr = "update Products set ";
                    setstr += "pcode=@code";
                    setstr += ",pname=@name";
                    setstr += ",c_num=@c_num";
                    setstr += ",pstandard=@standard";
                    setstr += ",pdstandard=@dstandard";
                    setstr += ",punit=@unit";
                    setstr += ",pstock_price=@stock_price";
                    setstr += ",psale_price=@sale_price";
                    setstr += ",pretail_price=@retail_price";
                    setstr += ",pright_unit=@right_unit";
                    setstr += ",pinfo=@info";
                    setstr += ",pstatus=@status";
                    setstr += ",t_num=@t_num";
                    setstr += ",prate=@rate";
                    setstr += ",prate_option=@rate_option";
                    setstr += ",padd_unit=@add_unit";
                    setstr += ",pact=@act";
                    setstr += ",ptype=@type";
                    setstr += ",pbacode=@bacode";
                    setstr += " where num=" + num;
                }
                else
                {
                    setstr = "insert into Products(pcode,pname,c_num,pstandard,pdstandard,punit,pstock_price,psale_price,pretail_price,pright_unit,pinfo,";
                    setstr += "pstatus,pdate,t_num,prate,prate_option,padd_unit,pact,ptype,pbacode";
                    setstr += ") values(";
                    setstr += "@code";
                    setstr += ",@name";
                    setstr += ",@c_num";
                    setstr += ",@standard";
                    setstr += ",@dstandard";
                    setstr += ",@unit";
                    setstr += ",@stock_price";
                    setstr += ",@sale_price";
                    setstr += ",@retail_price";
                    setstr += ",@right_unit";
                    setstr += ",@info";
                    setstr += ",@status";
                    setstr += ",@pdate";
                    setstr += ",@t_num";
                    setstr += ",@rate";
                    setstr += ",@rate_option";
                    setstr += ",@add_unit";
                    setstr += ",@act";
                    setstr += ",@type";
                    setstr += ",@bacode";
                    setstr += ")";
                }
                Oledbcomm.CommandText = setstr;
                if (Oledbcomm.ExecuteNonQuery() == 1)
                {
                    Oledbcomm.Parameters.Clear();
                    // @@IDENTITY returns the key just created on this connection, so it must run
                    // straight after the insert, on the same connection.
                    if (num == -1)
                    {
                        Oledbcomm.CommandText = "select @@IDENTITY";
                        long index = ConvertInt64(Oledbcomm.ExecuteScalar());
                        Oledbcomm.Parameters.AddWithValue("@bsdate", product_list[12]);
                        Oledbcomm.Parameters.AddWithValue("@stock_price", product_list[6]);
                        // Each new product gets a BuySell_products row with atype 99 that holds
                        // its starting buy price, with remain_unit, unit and unit_price set to 0.
                        Oledbcomm.CommandText = "insert into BuySell_products(p_num,atype,bsdate,stock_price,remain_unit,unit,unit_price) values(" + index + ",99,@bsdate,@stock_price,0,0,0)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    else
                    {
                        // On update, the price in the atype 99 row is changed only while its unit
                        // is still "0". If that row is missing, the null result throws, and false
                        // is returned even though Products was updated.
                        Oledbcomm.CommandText = "select unit from BuySell_products where atype=99 and p_num=" + num;
                        if (Oledbcomm.ExecuteScalar().ToString() == "0")
                        {
                            Oledbcomm.Parameters.AddWithValue("@stock_price", product_list[6]);
                            Oledbcomm.CommandText = "update BuySell_products set stock_price=@stock_price where atype=99 and p_num=" + num;
                            Oledbcomm.ExecuteNonQuery();
                        }
                    }
                    result = true;
                }
                // Units other than blank, "개" and "EA" are added to Products_punit once; the count
                // check prevents a second row for the same name.
                if (product_list[5] != "" && product_list[5] != "개" && product_list[5] != "EA")
                {
                    Oledbcomm.Parameters.Clear();
                    Oledbcomm.Parameters.AddWithValue("@punit", product_list[5]);

                    int count = 0;
                    Oledbcomm.CommandText = "select count(*) from Products_punit where punit_name=@punit";
                    count = Convert.ToInt32(Oledbcomm.ExecuteScalar().ToString());

                    if (count == 0)
                    {
                        Oledbcomm.CommandText = "insert into Products_punit(punit_name) values(@punit)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                    // The method returns the product result, whether or not a new unit was listed.
                    return result;
                }
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return result;
        }

        /// <summary>
        /// Inserts into Part when num is -1 and otherwise updates that row; true only when exactly
        /// one row changed, so updating a num that does not exist returns false.
        /// </summary>
        public bool Db_upart_input(string code, string name, string content, int num, string code1)
        {
            string setstr = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@code", code);
                Oledbcomm.Parameters.AddWithValue("@name", name);
                Oledbcomm.Parameters.AddWithValue("@content", content);
                if (num != -1)
                {
                    setstr = "update Part set ";
                    setstr += " part_code=@code";
                    setstr += ",part_name=@name";
                    setstr += ",part_content=@content";
                    setstr += " where num=" + num;
                    Oledbcomm.CommandText = setstr;
                }
                else
                {
                    Oledbcomm.CommandText = "insert into Part(part_code, part_name, part_content) values(@code,@name,@content)";
                }
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        public bool Db_bank_input(string bacode, string baname, string banumber, string baurl, bool baact, int num, string code, string number, string person)
        {
            string setstr = "";
            try
            {
                // baact is stored as 1 or 0 and placed directly in the SQL text, not as a
                // parameter.
                int act_num = 0;
                if (baact)
                    act_num = 1;
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@code", bacode);
                Oledbcomm.Parameters.AddWithValue("@name", baname);
                Oledbcomm.Parameters.AddWithValue("@number", banumber);
                Oledbcomm.Parameters.AddWithValue("@url", baurl);
                // The five parameters are added in the same order they appear in both the update
                // and the insert statements.
                Oledbcomm.Parameters.AddWithValue("@person", person);

                if (num != -1)
                {
                    setstr = "update Bank set ";
                    setstr += "bacode=@code";
                    setstr += ",baname=@name";
                    setstr += ",banumber=@number";
                    setstr += ",baurl=@url";
                    setstr += ",person=@person";
                    setstr += ",baact=" + act_num;
                    setstr += " where num=" + num;
                    Oledbcomm.CommandText = setstr;
                }
                else
                {
                    Oledbcomm.CommandText = "insert into Bank(bacode,baname,banumber,baurl,person,baact) values(@code,@name,@number,@url,@person," + act_num + ")";
                }
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// number 0 creates a Category; any other value renames that Category. Returns true
        /// whenever no exception occurs, even if no row changed.
        /// </summary>
        public bool Db_ppart_input(string code, string name, long number)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@code", code);
                Oledbcomm.Parameters.AddWithValue("@name", name);
                if (number == 0)
                {
                    // The margin groups are read before the insert so that the new category can be
                    // linked to every existing group.
                    Oledbcomm.CommandText = "select num from Margin_group";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    this.dt = new DataTable();
                    Oledbadapter.Fill(this.dt);
                    Oledbcomm.CommandText = "insert into Category(ccode,cname) values(@code,@name)";
                    Oledbcomm.ExecuteNonQuery();
                    Oledbcomm.CommandText = "select @@IDENTITY";
                    long index = ConvertInt64(Oledbcomm.ExecuteScalar());
                    
                    for (int i = 0; i < this.dt.Rows.Count; i++)
                    {
                        // One Margin_cate row is added per margin group, with margin 0. Example:
                        // three groups give three rows for the new category.
                        Oledbcomm.CommandText = "insert into Margin_cate(mg_num,cate_num,margin) values(" + this.dt.Rows[i]["num"].ToString() + "," + index + ",0)";
                        Oledbcomm.ExecuteNonQuery();
                    }
                }
                else
                {
                    Oledbcomm.CommandText = "update Category set ccode=@code, cname=@name where num=" + number;
                    Oledbcomm.ExecuteNonQuery();
                }
                return true;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// table and number go directly into the SQL text. Unlike the other methods, an exception
        /// here returns false without being logged.
        /// </summary>
        public bool Db_m_cate_update(long number, string margin, string table)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@margin", margin);
                Oledbcomm.CommandText = "update " + table + " set margin=@margin where num=" + number;
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// number 0 creates a margin group and gives it a 0 margin row for every Category and every
        /// Tcategory; any other value renames that group.
        /// </summary>
        public bool Db_m_group_input(string code, string name, long number)
        {
            DataTable tcate = new DataTable("tcate");
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@code", code);
                Oledbcomm.Parameters.AddWithValue("@name", name);
                if (number == 0)
                {
                    Oledbcomm.CommandText = "insert into Margin_group(mg_code,mg_name) values(@code,@name)";
                    Oledbcomm.ExecuteNonQuery();
                    Oledbcomm.CommandText = "select @@IDENTITY";
                    long index = ConvertInt64(Oledbcomm.ExecuteScalar());

                    Oledbcomm.CommandText = "select num from Category";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    this.dt = new DataTable();
                    Oledbadapter.Fill(this.dt);
                    // Builds one Margin_cate row per category, with the new group's key from
                    // @@IDENTITY above.
                    for (int i = 0; i < this.dt.Rows.Count; i++)
                    {
                        if (this.dt.Rows[i]["num"].ToString() != "")
                            Oledbcomm.CommandText = "insert into Margin_cate(mg_num,cate_num,margin) values(" + index + "," + this.dt.Rows[i]["num"].ToString() + ",0)";

                        Oledbcomm.ExecuteNonQuery();
                    }

                    Oledbcomm.CommandText = "select num from Tcategory";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    // tcate is a separate local table, so the category rows already in dt are not
                    // mixed with these.
                    Oledbadapter.Fill(tcate);
                    for (int i = 0; i < tcate.Rows.Count; i++)
                    {
                        if (tcate.Rows[i]["num"].ToString() != "")
                        {
                            Oledbcomm.CommandText = "insert into Margin_tcate(mg_num,tcate_num,margin) values(" + index + "," + tcate.Rows[i]["num"].ToString() + ",0)";
                            Oledbcomm.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    Oledbcomm.CommandText = "update Margin_group set mg_code=@code, mg_name=@name where num=" + number;
                    Oledbcomm.ExecuteNonQuery();
                }
                return true;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Works like Db_ppart_input but for Tcategory: a new theme gets one 0 margin Margin_tcate
        /// row per margin group.
        /// </summary>
        public bool Db_tema_input(string code, string name, long number)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@code", code);
                Oledbcomm.Parameters.AddWithValue("@name", name);
                if (number == 0)
                {
                    Oledbcomm.CommandText = "select num from Margin_group";
                    Oledbadapter.SelectCommand = Oledbcomm;
                    this.dt = new DataTable();
                    Oledbadapter.Fill(this.dt);
                    Oledbcomm.CommandText = "insert into Tcategory(tcode,tname) values(@code,@name)";
                    Oledbcomm.ExecuteNonQuery();
                    Oledbcomm.CommandText = "select @@IDENTITY";
                    long index = ConvertInt64(Oledbcomm.ExecuteScalar());
                    
                    for (int i = 0; i < this.dt.Rows.Count; i++)
                    {
                        // Rows with a blank num are skipped, so no link row is written for them.
                        if (this.dt.Rows[i]["num"].ToString() != "")
                        {
                            Oledbcomm.CommandText = "insert into Margin_tcate(mg_num,tcate_num,margin) values(" + this.dt.Rows[i]["num"].ToString() + "," + index + ",0)";
                            Oledbcomm.ExecuteNonQuery();
                        }

                    }
                }
                else
                {
                    Oledbcomm.CommandText = "update Tcategory set tcode=@code, tname=@name where num=" + number;
                    Oledbcomm.ExecuteNonQuery();
                }
                return true;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Inserts into Card when num is -1 and otherwise updates it. baamount is written into the
        /// SQL as text, and the result is true only when one row changed.
        /// </summary>
        public bool Db_card_input(string bacode, string baname, double baamount, int num, string code)
        {
            string setstr = "";
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@code", bacode);
                Oledbcomm.Parameters.AddWithValue("@name", baname);
                if (num != -1)
                {
                    setstr = "update Card set ";
                    setstr += "bacode=@code";
                    setstr += ",baname=@name";
                    setstr += ",baamount=" + baamount;
                    setstr += " where num=" + num;
                    Oledbcomm.CommandText = setstr;
                }
                else
                {
                    Oledbcomm.CommandText = "insert into Card(bacode,baname,baamount) values(@code,@name," + baamount + ")";
                }
                if (Oledbcomm.ExecuteNonQuery() == 1) return true;
            }
            catch (System.Exception e)
            {
                exception(e.ToString());
            }
            return false;
        }

        #endregion
    }
}
