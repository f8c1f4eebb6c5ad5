/*
 * Holds application-wide static state and helpers shared by the forms. The main form reference
 * lives here, and WebID is stored in clsEasyFax.WebID so both classes see one value.
 * Form_Location_Save writes a form's window state and bounds into the form table of config.xml in
 * the application folder. Form_Location_Load reads the same row back, keyed by the name the caller
 * passes. exception appends timestamped messages to err.log and is the error sink most helpers
 * here use. The rest are small helpers: an owner-drawn tooltip factory, a grid end-edit extension
 * and a list-to-DataTable conversion.
 */
using System;

using System.Linq;
using System.Windows.Forms;
using System.Data;

using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace selvalin
{
    /// <summary>
    /// 글로벌 변수는 선언되면 다 가자오다 쓰는 변수
    /// </summary>
    public static class SelvaLin_Common
    {
        // global폼 있는거 보면.... 걍 쓰면 될듯...
        //frm
        private static MAIN _main;
        /// <summary>
        /// Static reference to the MAIN form, null until something assigns it.
        /// </summary>
        public static MAIN main
        {
            get
            {
                return _main;
            }
            set
            {
                _main = value;
            }
        }
        
        /// <summary>
        /// Has no storage of its own: it reads and writes clsEasyFax.WebID.
        /// </summary>
        public static string WebID
        {
            get
            {
                return clsEasyFax.WebID;
            }
            set
            {
                clsEasyFax.WebID = value;
            }
        }

        /// <summary>
        /// 폼자리 & 폼크기 불러오기
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="xml_type"></param>
        public static void Form_Location_Load(DevExpress.XtraEditors.XtraForm frm, string xml_type)
        {
            System.Data.DataSet ds = new System.Data.DataSet("config");
            try
            {
                // A missing or malformed config.xml shows a message and leaves the form at its
                // designed position and size.
                ds.ReadXml(Application.StartupPath + "\\config.xml");
            }
            catch
            {
                MessageBox.Show("환경설정 파일을 읽을수 없습니다.");
                return;
            }
            // If config.xml has no form table, Tables["form"] is null and this throws to the
            // caller. Only the first row whose name equals xml_type is applied.
            for (int i = 0; i < ds.Tables["form"].Rows.Count; i++)
            {
                if (ds.Tables["form"].Rows[i]["name"].ToString() == xml_type)
                {
                    // Unknown or empty state values fall back to Maximized, the same as "Max".
                    switch (ds.Tables["form"].Rows[i]["state"].ToString())
                    {
                        case "Normal":
                            frm.WindowState = FormWindowState.Normal;
                            break;
                        case "Max":
                            frm.WindowState = FormWindowState.Maximized;
                            break;
                        case "Mini":
                            frm.WindowState = FormWindowState.Minimized;
                            break;
                        default:
                            frm.WindowState = FormWindowState.Maximized;
                            break;
                    }

                    // Each bound is parsed in its own try, so one bad value is logged while the
                    // others still apply. For example, an empty x, which Convert.ToInt32 rejects,
                    // leaves Left unchanged.
                    try
                    {
                        frm.Left = Convert.ToInt32(ds.Tables["form"].Rows[i]["x"].ToString());
                    }
                    catch(Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    try
                    {
                        frm.Top = Convert.ToInt32(ds.Tables["form"].Rows[i]["y"].ToString());
                    }
                    catch(Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    try
                    {
                        frm.Width = Convert.ToInt32(ds.Tables["form"].Rows[i]["width"].ToString());
                    }
                    catch(Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    try
                    {
                        frm.Height = Convert.ToInt32(ds.Tables["form"].Rows[i]["height"].ToString());
                    }
                    catch(Exception ex)
                    {
                        exception(ex.ToString());
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// config.xml 의 form 테이블 열 (폼 이름, 상태, 자리, 크기)
        /// </summary>
        public static readonly string[] form_columns = { "name", "state", "x", "y", "width", "height" };

        /// <summary>
        /// 폼자리 & 폼크기 저장하기 (Form_Location_Load 가 읽는 config.xml 의 form 테이블)
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="xml_type"></param>
        public static void Form_Location_Save(DevExpress.XtraEditors.XtraForm frm, string xml_type)
        {
            string file = Application.StartupPath + "\\config.xml";
            System.Data.DataSet ds = new System.Data.DataSet("config");
            try
            {
                // A missing file starts from an empty DataSet. The table and any missing columns
                // are then added, so an older file without a column gains it on save.
                if (File.Exists(file))
                {
                    ds.ReadXml(file);
                }
                if (!ds.Tables.Contains("form"))
                {
                    ds.Tables.Add("form");
                }
                DataTable form = ds.Tables["form"];
                foreach (string column in form_columns)
                {
                    if (!form.Columns.Contains(column))
                    {
                        form.Columns.Add(column);
                    }
                }
                DataRow row = null;
                // Reuses the row with the same name, or adds a new one, so saving updates an
                // existing entry instead of appending another.
                foreach (DataRow saved in form.Rows)
                {
                    if (saved["name"].ToString() == xml_type)
                    {
                        row = saved;
                        break;
                    }
                }
                if (row == null)
                {
                    row = form.NewRow();
                    row["name"] = xml_type;
                    form.Rows.Add(row);
                }
                // 최대화/최소화 상태면 보통 상태의 자리와 크기를 저장 (Load 는 상태를 먼저 정하고 자리를 넣음)
                System.Drawing.Rectangle bounds = frm.WindowState == FormWindowState.Normal ? frm.Bounds : frm.RestoreBounds;
                // States are written as Load reads them: Max, Mini or Normal. Example: a maximized
                // form whose restored bounds are 100,50 at 800x600 saves Max, 100, 50, 800, 600.
                switch (frm.WindowState)
                {
                    case FormWindowState.Maximized:
                        row["state"] = "Max";
                        break;
                    case FormWindowState.Minimized:
                        row["state"] = "Mini";
                        break;
                    default:
                        row["state"] = "Normal";
                        break;
                }
                row["x"] = bounds.X.ToString();
                row["y"] = bounds.Y.ToString();
                row["width"] = bounds.Width.ToString();
                row["height"] = bounds.Height.ToString();
                // Writing the schema with the data lets ReadXml rebuild the same columns on the
                // next load. Any failure in this method is logged rather than shown.
                ds.WriteXml(file, XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
        }

        /// <summary>
        /// 폼 아이콘 셋팅
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="formIcon"></param>
        public static void Set_Form_Icon(DevExpress.XtraEditors.XtraForm frm, string formIcon)
        {
            //폼 의 아이콘 정보 담기..
            try
            {
                // Icon(Type, string) looks the resource up in the form type's assembly, prefixed
                // with that type's namespace; formIcon "order" means
                // <namespace>.FormImages.order.ico. A missing resource is logged and the icon
                // stays unchanged.
                frm.Icon = new System.Drawing.Icon(frm.GetType(), "FormImages." + formIcon + ".ico");
            }
            catch(Exception ex)
            {
                exception(ex.ToString());
            }
        }
        
        //에러메세지 로그파일(err.log) 관리
        /// <summary>
        /// error msg 저장하는 메소드
        /// </summary>
        /// <param name="text"></param>
        public static void exception(string text)
        {
            try
            {
                // Each call reads the whole err.log as an XML DataSet, adds one row and rewrites
                // the file, so the cost grows with the log's size.
                DataSet log = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    log.ReadXml(Application.StartupPath + "\\err.log");
                }
                if (!log.Tables.Contains("log"))
                {
                    log.Tables.Add("log");
                }
                if (!log.Tables["log"].Columns.Contains("list"))
                {
                    log.Tables["log"].Columns.Add("list");
                }
                DataRow insertlog = log.Tables["log"].NewRow();
                // Each entry is the local timestamp, a newline, then the message.
                insertlog["list"] = (DateTime.Now.ToString() + "\n" + text);
                log.Tables["log"].Rows.Add(insertlog);
                log.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch (Exception)
            {
                // Errors while logging are swallowed, so a catch block that calls this does not
                // throw again.
                return;
            }
        }

        /// <summary>
        /// toolTip 초기화.
        /// </summary>
        /// <returns></returns>
        public static ToolTip init_ToolTip()
        {
            // Active false keeps it hidden until enabled. OwnerDraw true routes painting through a
            // Draw handler such as clsToolTip.toolTip1_Draw, whose DrawBackground fills with this
            // LemonChiffon BackColor.
            ToolTip toolTip = new ToolTip();
            toolTip.Active = false;
            toolTip.OwnerDraw = true;
            toolTip.BackColor = System.Drawing.Color.LemonChiffon;
            return toolTip;
        }

        //웨이브 레지 사용
        public static bool EasyPass_Reg()
        {
            bool chk = false;
            string returnVal = string.Empty;
            try
            {
                returnVal = "";

            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }
            return chk;
        }


        // devexpress 
        // grid Ctl 을 강제 종료 함...
        public static void EndEdit(this DevExpress.XtraGrid.GridControl gridControl)
        {
            // Presses the embedded navigator's EndEdit button in code, ending the edit of the
            // current row as a user click would.
            gridControl.EmbeddedNavigator.Buttons.DoClick(gridControl.EmbeddedNavigator.Buttons.EndEdit);
        }

        //datalist to datatable
        public static System.Data.DataTable ConvertToDataTable<TSource>(this IList<TSource> data)
        {
            // The table is named after the element type, and each public instance property becomes
            // a column. Nullable<T> properties get a column of T, because DataColumn does not
            // accept Nullable types; a DateTime? Due property gives a DateTime column.
            DataTable dataTable = new DataTable(typeof(TSource).Name);

            PropertyInfo[] properties = typeof(TSource).GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (PropertyInfo prop in properties)
            {
                dataTable.Columns.Add(prop.Name,
                    Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (var item in data)
            {
                // Values are read in the same properties order used for the columns, so each value
                // lands in its own column.
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                }

                dataTable.Rows.Add(values);
            }
            return dataTable;

        }

        public enum point_enum
        {
            /// <summary>
            /// Three members share 50, so casting 50 to point_enum gives only one of those names.
            /// </summary>
            FAX = 100,LMS = 50,SMS = 20, 거래명세서Email = 50,전자세금계산서 = 200,모바일 = 2000,급여명세서Email = 50
        }
    }
}
