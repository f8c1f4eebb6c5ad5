using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace selvalin
{
    public partial class DBCONN
    {
        // The shop database layout this program reads and writes (Admin.db_version).
        private const long db_version = 10;
        // The layout of config.xml, the saved form positions.
        private const string config_version = "10";

        /// <summary>
        /// Rounds text or a number to a whole number the same way SYSCHECK does.
        /// </summary>
        public long ConvertInt64(object value)
        {
            return sys.ConvertInt64(value);
        }

        /// <summary>
        /// Money or quantity text for the list columns: thousands separators, with the decimals of
        /// the price setting (p_num) when price is true and of the unit setting (u_num) otherwise.
        /// Text that is not a number comes back as it was.
        /// </summary>
        public string com_clong(string value, bool price)
        {
            double number;
            if (!double.TryParse(value, out number)) return value;
            int digits = price ? p_num : u_num;
            return number.ToString(digits > 0 ? "#,##0." + new string('0', digits) : "#,##0");
        }

        /// <summary>
        /// Unit cost of taking units of product p_num out of stock. The stock setting is the index of
        /// the settings dialog's choice (선입선출법, 총평균법): 1, the default, costs at the total
        /// average of every inbound lot, any other value first-in-first-out (the oldest lots first).
        /// When take is true the units are taken from the lots' remain_unit, oldest first, so
        /// delete_products_part_bom can hand them back.
        /// </summary>
        public double stack_price(string p_num, double units, bool take)
        {
            DataTable lots = new DataTable("lots");
            double cost = 0, need = units, all_units = 0, all_price = 0;
            last_price = 0;
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.AddWithValue("@p_num", ConvertInt64(p_num));
                Oledbcomm.CommandText = "select num,unit,remain_unit,unit_price from BuySell_products where p_num=@p_num and sub_type in (7,8,9,10,11,12,21) order by bsdate,num";
                Oledbadapter.SelectCommand = Oledbcomm;
                Oledbadapter.Fill(lots);
                foreach (DataRow lot in lots.Rows)
                {
                    double unit_price = Convert.ToDouble(lot["unit_price"]);
                    remain_unit = Convert.ToDouble(lot["remain_unit"]);
                    all_units += Convert.ToDouble(lot["unit"]);
                    all_price += Convert.ToDouble(lot["unit"]) * unit_price;
                    last_price = unit_price;
                    double part = Math.Min(remain_unit, need);
                    if (part <= 0) continue;
                    cost += part * unit_price;
                    need -= part;
                    if (take)
                    {
                        Oledbcomm.Parameters.Clear();
                        Oledbcomm.Parameters.AddWithValue("@remain_unit", remain_unit - part);
                        Oledbcomm.Parameters.AddWithValue("@num", lot["num"]);
                        Oledbcomm.CommandText = "update BuySell_products set remain_unit=@remain_unit where num=@num";
                        Oledbcomm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            Oledbcomm.Parameters.Clear();
            if (stock == 1) return all_units == 0 ? 0 : all_price / all_units;
            // Units beyond what the lots still hold are costed at the newest lot's price.
            cost += need * last_price;
            return units == 0 ? 0 : cost / units;
        }

        public DataTable Db_load_admin()
        {
            return ExcuteQuery("select * from Admin");
        }

        /// <summary>
        /// The serial and web id kept in the Admin row: element 0 is the serial, element 1 the web id.
        /// </summary>
        public string[] Db_load_admin_serial()
        {
            DataTable admin = Db_load_admin();
            if (admin.Rows.Count == 0) return new string[] { "", "" };
            return new string[] { admin.Rows[0]["serial"].ToString(), admin.Rows[0]["web_id"].ToString() };
        }

        public bool Db_admin_input_web_id(string web_id)
        {
            Oledbcomm.Parameters.Clear();
            Oledbcomm.Parameters.AddWithValue("@web_id", web_id);
            bool result = ExcuteNonQuery("update Admin set web_id=@web_id");
            Oledbcomm.Parameters.Clear();
            return result;
        }

        /// <summary>
        /// Reads the database layout version into version; false when it is not the one this
        /// program was built for.
        /// </summary>
        public bool ChecK_db_version()
        {
            version = ConvertInt64(ExcuteScalar("select db_version from Admin"));
            return version == db_version;
        }

        /// <summary>
        /// Makes sure config.xml holds the form-position layout of this version: a missing file, or
        /// one of another version, is written anew with no saved positions. True when it was current.
        /// </summary>
        public bool Check_config_version()
        {
            string file = Application.StartupPath + "\\config.xml";
            DataSet config = new DataSet("config");
            try
            {
                if (File.Exists(file))
                {
                    config.ReadXml(file);
                    if (config.Tables.Contains("version") && config.Tables["version"].Rows[0]["number"].ToString() == config_version)
                        return true;
                }
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
            config = new DataSet("config");
            config.Tables.Add("version").Columns.Add("number");
            config.Tables["version"].Rows.Add(config_version);
            DataTable form = config.Tables.Add("form");
            foreach (string column in SelvaLin_Common.form_columns)
                form.Columns.Add(column);
            config.WriteXml(file, XmlWriteMode.WriteSchema);
            return false;
        }
    }
}
