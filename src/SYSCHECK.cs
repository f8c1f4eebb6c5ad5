/*
 * Stores a license key and code in a current-user registry subkey, validates them against
 * SHA-1-derived keys and an external serial checker, and can confirm a key with a TCP server using
 * an RC4-style stream cipher. check_version reads the two stored values, maps some fixed values to
 * negative status codes recorded in sys, and otherwise defers to EASYSERIAL and then to Make_key
 * with the Make_header2 prefixes. Base-36 conversion helpers, rounding to whole numbers, and HKLM
 * reads for the OS name and .NET framework version support these checks. Caught exceptions are
 * appended to an XML err.log beside the executable. The class also sets Internet Explorer browser
 * emulation for the running executable from the installed IE major version.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace selvalin
{
    public class SYSCHECK
    {
        public int ins = 0;
        /// <summary>
        /// sys holds the status text that check_version records for its negative results; sys_s5
        /// feeds server_check through system_s5.
        /// </summary>
        private string sys, sys_s5;

        /// <summary>
        /// Set to true only by check_version, when the stored keys value equals one particular
        /// literal.
        /// </summary>
        public bool isNaver = false;

        public SYSCHECK()
        {
             // sys_s5 starts empty, while sys stays null until check_version writes one of its
             // status strings.
             sys_s5 = "";
        }

        /// <summary>
        /// Subkey under HKEY_CURRENT_USER read and written by regi_insert, regi_value and
        /// check_version; check deletes it by name.
        /// </summary>
        string regist = @"SOFTWARE\EasyPanme2015Standard";

        const string InternetExplorerRootKey = @"Software\Microsoft\Internet Explorer";

        const string BrowserEmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        public string system
        {
            get
            {
                return sys;
            }
        }

        public string system_s5
        {
            get
            {
                return sys_s5;
            }
        }

        public string S5(string da)
        {
            
            // Hashes the text's Default-encoding bytes with SHA-1 and appends each of the 20
            // digest bytes in decimal with no separators, so the result has 20 to 60 digits, for
            // example bytes 7 and 200 give "7200". It is cut to 40 digits. Null or empty input
            // gives "", and on an exception the partial string is returned after logging.
            string end = "";
            try
            {
                if (da == null || da == "")
                {
                    return "";
                }

                byte[] array = System.Text.Encoding.Default.GetBytes(da);
                SHA1 ash1 = new SHA1Managed();
                array = ash1.ComputeHash(array);
                foreach (byte b in array)
                {
                    end += b.ToString();
                }
                if (end.Length > 40)
                {
                    return end.Substring(0, 40);
                }
                
            }
            catch (Exception e) { exception(e.ToString()); }
            return end;
        }

        public string check_system()
        {
            string kk = "";
            return kk;
        }

        public bool regi_insert(string[] insert)
        {
            try
            {
                // CreateSubKey opens the subkey or creates it. insert must hold at least two
                // elements; a shorter array throws, is logged, and false is returned.
                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.CreateSubKey(regist);
                regKey.SetValue("keys", insert[0]);
                regKey.SetValue("count", insert[1]);
                return true;
            }
            catch (Exception e) { exception(e.ToString()); }
            return false;
        }

        public string[] regi_value()
        {
            // Returns {keys, count}, or two empty strings when the subkey has no values. If only
            // one value exists, GetValue returns null and ToString throws; the empty catch then
            // returns the array with whatever was filled before the throw.
            string[] nothing = { "", "" };
            try
            {
                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.CreateSubKey(regist);
                if (regKey == null)
                {
                    return nothing;
                }
                if (regKey.ValueCount == 0)
                {
                    return nothing;
                }
                nothing[0] = regKey.GetValue("keys").ToString();
                nothing[1] = regKey.GetValue("count").ToString();
            }
            catch { }
            return nothing;
        }
      
        private string regi_search()
        {
             return "";
        }
        public bool server_check()
        {
            // cc must hold at least 20 characters: its first 20 are the seed sent to the server,
            // and the trimmed remainder is the digit string the server's reply must match.
            string aa;
            string o1 = "195 155 195 163 195 152 9 195 145";
            string cc = regi_search(),seed;
            string bb = "z";
            aa = seed = "";   
            
            if (cc.Length < 20)
            {
                return false;
            }
            // show_seed runs outside the try blocks, so an exception from it reaches the caller.
            aa = show_seed(system_s5);
            seed = cc.Substring(0, 20);
            bb = cc.Substring(20).Trim();
            
            try
            {

                // The outer catch covers a failure to create the socket; failures after that reach
                // the inner catch.
                Socket sck1 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                try
                {
                    System.Net.IPEndPoint server = new System.Net.IPEndPoint(System.Net.IPAddress.Parse("203.0.113.10"), 65510);
                    sck1.Connect(server);
                    byte[] buffer = new byte[12];
                    // The greeting is read as at most 12 bytes in one Receive call and decoded as
                    // UTF-8.
                    int len = sck1.Receive(buffer, 12, SocketFlags.None);
                    char[] buffers = System.Text.Encoding.UTF8.GetChars(buffer, 0, len);
                    
                    string returna = new string(buffers);
                    // Characters 4 to 8 of the greeting must equal the deciphered fixed byte list.
                    // A greeting shorter than 9 characters makes Substring throw and ends in the
                    // inner catch.
                    if (returna.Substring(4, 5) == zion_runner(o1))
                    {
                        
                        // The packet is four header characters followed by aa and seed; the third
                        // header character is 1 and the first is overwritten with the total
                        // character count. For a 10-character aa and 20-character seed the count
                        // is 34.
                        char[] key_arr = (new string(new char[] {'\0','\0',(char)1,'\0'}) + aa + seed).ToCharArray();
                        key_arr[0] = (char)key_arr.Length;

                        // UTF-8 encoding turns any character at or above 128, including a count
                        // byte over 127, into two bytes.
                        byte[] serverBuf = System.Text.Encoding.UTF8.GetBytes(key_arr); 
                    
                        sck1.Send(serverBuf, 0, serverBuf.Length, SocketFlags.None);//코드번호 1 보내기 
                        byte[] buf = new byte[20];
                        len = sck1.Receive(buf, 20, SocketFlags.None);
                        sck1.Shutdown(SocketShutdown.Both);
                        sck1.Close();
                        string out11 = "";
                        // All 20 buffer bytes are decoded, not just len; the trailing zero bytes
                        // become '\0', which char.IsNumber rejects, so only digits reach out11.
                        char[] out11s = System.Text.Encoding.UTF8.GetChars(buf);
                        for (int i = 0; i < out11s.Length; i++)
                        {
                            if (char.IsNumber(out11s[i]))
                            {
                                out11 += out11s[i].ToString();
                            }
                        }
                        if (out11 == bb)
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                    // On any error after the socket exists, it is closed, and the result is true
                    // only when regi_search returns a non-empty string.
                    if (sck1.Connected)
                    {
                        sck1.Close();
                    }
                    if (regi_search() != "")
                    {
                        return true;
                    }
                    return false;
                }

        }
        catch (Exception e) { exception(e.ToString()); }
        return false;
        }


        public char[] zion(char[] inp)
        {
            // RC4-style cipher keyed by the fixed string: the key-scheduling loop fills a
            // 256-entry permutation with the key repeated cyclically, then each input character is
            // XORed with one keystream value. Running it again on its output restores the input.
            // Characters above 255 keep their high bits, since the keystream values are below 256;
            // only 256 of the 257 slots are used.
            long len = (long)inp.Length;
            char[] s = new char[257];
            char[] k = new char[257];
            long i, j, t, x;

            char[] pdArray = "www.vendor-home.example".ToCharArray();
            long pd_len = (long)pdArray.Length;
            char temp = '\0', temp2 = '\0';
            for (i = 0; i < 256; i++)
            {
                s[i] = (char)i;
            }
            
            j = 0;
            // k repeats the key: with a 23-character key, k[23] is the key's first character
            // again.
            for (i = 0; i < 256; i++)
            {
                if (j == pd_len) j = 0;
                k[i] = (char)pdArray[j++];
            }
            j = 0;
            for (i = 0; i < 256; i++)
            {
                j = (j + s[i] + k[i]) % 256;
                temp = s[i];
                s[i] = s[j];
                s[j] = temp;
            }
            i = j = 0;
            char[] out1 = new char[inp.Length];
            for (x = 0; x < len; x++)
            {

                // Keystream step: advance i, add s[i] to j, swap, then output s[(s[i] + s[j]) %
                // 256].
                i = (i + 1) % 256;
                j = (j + s[i]) % 256;
                temp = s[i];
                s[i] = s[j];
                s[j] = temp;

                t = (s[i] + s[j]) % 256;
                temp2 = s[t];
                out1[x] = (char)(inp[x] ^ temp2);

            }
            return out1;
        }
        /// <summary>
        /// 문자열을 공백 단위로 구분하여 바이트로 변환하여 암호화/복호화 합니다.
        /// </summary>
        /// <param name="str">공백으로 구분한 숫자 문자열</param>
        /// <returns>암호화/복호화 확인</returns>
        public string zion_runner(string str)
        {
            try
            {
                // Each space-separated token must be a decimal number from 0 to 255; anything else
                // makes Convert.ToByte throw, which is logged and gives "". The bytes are decoded
                // as UTF-8 before ciphering, so "65 66" becomes "AB" and then passes through zion.
                string[] str_array = str.Split(' ');
                byte[] byteArray = new byte[str_array.Length];
                for (long i = 0; i < str_array.Length; i++)
                {
                    byteArray[i] = Convert.ToByte(str_array[i].Trim());
                }
                char[] out1 = zion(System.Text.Encoding.UTF8.GetChars(byteArray));
                return new string(out1);
            }
            catch (Exception e) { exception(e.ToString()); }
            return "";
        }

        public string zion_runner2(string str)
        {
            // Works opposite to zion_runner: ciphers the text, then writes the UTF-8 bytes of the
            // result as space-separated decimals. A ciphered character from 128 to 255 yields two
            // bytes, which zion_runner decodes back to one character, so zion_runner restores
            // input characters below 256.
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(zion(str.ToCharArray()));
            string arrays = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                arrays = arrays + byteArray[i].ToString() + " ";
            }
            return arrays.Trim();
        }

        private char convert(char aa)
        {
            int bb = Convert.ToInt32(aa);
            if (char.IsNumber(aa))
            {
                bb = bb + 10;
            }
            else
            {
                bb = bb + 55;
            }

            return (char)bb;

        }
        private string co(long aaa)
        {
            // Maps a digit value to its base-36 character: 10 + 55 = 65 gives 'A', 35 gives 'Z';
            // values up to 9, and negative values, give their decimal text.
            if (aaa > 9)
            {
                return ((char)(aaa + 55)).ToString();
            }
            return aaa.ToString();
        }

        /// <param name="aaa">36진법 문자열</param>
        /// <returns>long</returns>
        public long co2(string aaa)
        {
            // Parses base-36 text from left to right, multiplying each digit by 36 raised to the
            // number of characters after it: "1Z" gives 1*36 + 35 = 71. Only uppercase letters map
            // to 10..35; 'a' gives 42. Empty text, or any exception, gives 0, and long arithmetic
            // past its range wraps without an error.
            Int32 len = aaa.Length;
            int po = 0;
            long order = 0;
            try
            {
                char[] ar = new char[aaa.Length];
                for (int i = 0; i < aaa.Length; i++)
                {
                    po = 0;
                    len--;

                    if (char.IsNumber(aaa, i))
                    {
                        po = Convert.ToInt32(aaa[i].ToString());
                    }
                    else
                    {
                        po = aaa[i] - 55;//'A' 65 -> 10
                    }


                    long mul = 1;
                    if (len != 0)
                    {
                        mul = 1;
                        for (int k = 0; k < len; k++)
                        {
                            mul *= 36;
                        }
                    }
                    order += po * mul;
                }
                return order;
            }
            catch { return 0; }
        }
        /// <param name="aaa">10진수 값</param>
        /// <returns>36진법으로 변환 결과</returns>
        public string con_36(string aaa)
        {
            string bbb = "";

            // Rounds the decimal text with ConvertInt64, then collects remainders of repeated
            // division by 36 and emits them in reverse: 71 gives 35 ('Z'), then 1, so "1Z". Zero
            // gives "0"; a negative value skips the loop and co returns its decimal text.
            long i = ConvertInt64(aaa);
            ArrayList ar = new ArrayList();
            try
            {

                while (i >= 36L)
                {
                    ar.Add(co(i % ((long)36)));
                    i = i / 36L;
                }
                ar.Add(co(i));
                for (i = ar.Count - 1; i > -1; i--)
                {
                    bbb += ar[(int)i].ToString();
                }
            }
            catch (Exception e) { exception(e.ToString()); }
            return bbb;

        }
        /// <param name="aaa">31xxxx 형태의 값</param>
        /// <returns>xxxx 형태의 값</returns>
        private string show_seed(string aaa)
        {
            // Keeps every second character: when the first character is an even digit it takes
            // positions 1, 3, 5..., otherwise positions 0, 2, 4.... For "41a2b3" the 4 selects
            // positions 1, 3 and 5, giving "123". The first character must be a digit; otherwise,
            // or on empty input, the exception reaches the caller.
            int ik = 0;
            char[] arrs = new char[aaa.Length / 2];

            if (Convert.ToInt32(aaa.Substring(0, 1)) % 2 == 0)
            {
                for (int i = 1; i < aaa.Length; i += 2)
                {
                    arrs[ik] = aaa[i];
                    ik++;
                }
            }
            else
            {
                for (int i = 0; i < aaa.Length; i += 2)
                {
                    arrs[ik] = aaa[i];
                    ik++;
                }
            }
            return new string(arrs);
        }
        public bool check_true(string count, string key)
        {

            // Make_header2(3), (4), (5) and Make_header2_old(1) all return the same prefix, so
            // keys starting with that prefix are rejected. key must be at least 7 characters, or
            // Substring throws to the caller.
            if (key.Substring(0, 7) == Make_header2(3) || key.Substring(0, 7) == Make_header2(4) || key.Substring(0, 7) == Make_header2(5) || key.Substring(0, 7) == Make_header2_old(1))
            {
                return false;
            }

            if (key == Make_key(count))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Builds a 20-symbol key in five dash-separated groups of four from the SHA-1 digest of
        /// the UTF-8 text. The first 40 decimal digits are read as 20 pairs, each divided by 3,
        /// which gives 0..33; values over 9 become 'A' to 'X'. Pair "35" gives 11, written 'B', and
        /// "07" gives 2. A digest whose decimal text is shorter than 40 digits makes Substring
        /// throw.
        /// </summary>
        private string Make_key(string aaa)
        {
            
            string bb = "";
            string aa = "";
            char aac = '\0';
            byte[] array = System.Text.Encoding.UTF8.GetBytes(aaa);
            SHA1 ash1 = new SHA1Managed();
            array = ash1.ComputeHash(array);
            foreach (byte b in array)
            {
                aa += b.ToString();

            }
            aa = aa.Substring(0,40);
            int xx = 0;
            bb = "";
            for (int i = 0; i < 20; i++)
            {
                xx = 0;
                xx = Convert.ToInt32(aa.Substring(i * 2, 2)) / 3;
                if ((i != 0) && (i % 4 == 0))
                {
                    bb += "-";
                }
                if (xx > 9)
                {
                    aac = Convert.ToChar(xx + 55);
                    bb += aac.ToString();
                }
                else
                {
                    bb += xx;
                }
            }
           
            
            return bb;
        }

        /// <summary>
        /// Codes 7 to 13 each map to a seven-character prefix ending in '-'; any other code returns
        /// the same prefix as 13.
        /// </summary>
        private string Make_header2(int count)
        {
            switch (count)
            {
                case 7:
                    return "BZPB1S-";
                case 8:
                    return "BZPN3S-";
                case 9:
                    return "BZPN5S-";

                case 10:
                    return "BZPB1N-";
                case 11:
                    return "BZPN3N-";
                case 12:
                    return "BZPN5N-";

                case 13:
                    return "BZPB1L-";
                default:
                    return "BZPB1L-";

            }
        }

        private string Make_header2_old(int count)
        {
            return "BZPB1L-";
        }
        
        public bool check()
        {
            
            // No catch here: DeleteSubKey throws when the subkey does not exist or has child
            // subkeys, so true means the subkey was removed.
            RegistryKey regKey = Registry.CurrentUser;
            regKey = regKey.CreateSubKey(@"SOFTWARE");
            regKey.DeleteSubKey("EasyPanme2015Standard");

            return true;
        }

        /// <summary>
        /// Results: 0 for no, incomplete or unmatched data or any exception; -1, -2 and -3 for
        /// fixed keys values, also stored in sys; any nonzero code from EASYSERIAL.check_serial; 1
        /// or 2 for a count whose prefix comes from Make_header2 10 to 12 and whose keys equals
        /// Make_key(count). The fixed-value checks run before the serial checker, so those values
        /// never reach it.
        /// </summary>
        public int check_version()
        {
            int ck = 0;
            string keys = "";
            string count1 = "";

            try
            {
                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.CreateSubKey(regist);
                if (regKey == null)
                {
                    return 0;
                }
                if (regKey.ValueCount == 0)
                {
                    return 0;
                }
                // A missing value gives null and ToString throws, which is logged and gives 0.
                keys = regKey.GetValue("keys").ToString();
                count1 = regKey.GetValue("count").ToString();

                // This value is replaced in the registry, so a later call takes the -2 branch
                // instead.
                if (keys == "www.partner-shop.example")
                {
                    regKey.SetValue("keys", "www.vendor-home.example");
                    sys = "-1";
                    return -1;
                }
                if(keys == "www.naver.com")
                {
                    isNaver = true;
                    // The modal dialog decides the outcome: OK rewrites keys like the branch above
                    // and returns -1, any other result returns -3 without changing the registry.
                    frmDemoInsert dt = new frmDemoInsert();
                    
                    DialogResult showcheckDemoinsert = dt.ShowDialog();
                    if (showcheckDemoinsert == DialogResult.OK)
                    {
                        regKey.SetValue("keys", "www.vendor-home.example");
                        sys="-1";
                        return -1;
                    }
                    else
                    {
                        sys = "-3";
                        return -3;
                    }
                    
                    
                }
                if (keys == "www.vendor-home.example")
                {
                    sys = "-2";
                    return -2;
                }
                EASYSERIAL easyserial = new EASYSERIAL();

                ck = easyserial.check_serial(keys, count1);
                if (ck != 0)
                {
                    return ck;
                }



                    // count1 shorter than 7 characters throws here and the method returns 0 after
                    // logging.
                    if (count1.Substring(0, 7) == Make_header2(10) || count1.Substring(0, 7) == Make_header2(11) || count1.Substring(0, 7) == Make_header2(12))
                    {
                        if (Make_key(count1) == keys)
                        {
                            // The fourth prefix character decides the result: "BZPB1N-" has 'B'
                            // and gives 1, while the two prefixes with 'N' give 2.
                            if ((count1.Substring(3, 1) == "B") || (count1.Substring(3, 1) == "b"))
                            {
                                return 1;
                            }
                            else
                            {
                                return 2;
                            }
                        }
                    }

            }
            catch (Exception e) { exception(e.ToString()); }

            return 0;
        }




        public long ConvertInt64(object value)
        {
            // Empty text gives 0. Otherwise the value is rounded half away from zero, so "2.5"
            // gives 3 and "-2.5" gives -3. If that fails, the text before the first '.' is parsed,
            // and a failure there, or a null value, throws to the caller.
            if ((value as string) == "")
            {
                return 0;
            }

            try
            {
                return Convert.ToInt64(Roundup(value.ToString(), 0));
            }
            catch { }

            return Convert.ToInt64(value.ToString().Split('.')[0]);
        }

        private string Roundup(string value, int digits)
        {
            try
            {
                // Scales by 10^digits, adds 0.5 to the absolute value, floors, scales back and
                // restores the sign: 2.345 with 2 digits gives floor(234.5 + 0.5) / 100 = 2.35.
                // Text that is not a number is returned unchanged.
                double aDouble = Convert.ToDouble(value);
                int signOfOriginalValue = Math.Sign(aDouble);

                double tempValue = Math.Pow(10, digits);
                double tempVar = Math.Floor(Math.Abs(aDouble) * tempValue + 0.5);
                double tempValue2 = signOfOriginalValue * (tempVar / tempValue);

                return tempValue2.ToString();
            }
            catch
            {
            }
            return value;
        }



        // Local Machine 값 읽어오기
        public string HKLM_GetString(string path, string key)
        {

            // Returns "" when the key is missing; a missing value makes ToString throw on null,
            // which is logged and also gives "".
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);

                if (rk == null) return "";

                return rk.GetValue(key).ToString();

            }
            catch(Exception e) { exception(e.ToString()); return ""; }
        }

        /// <summary>
        /// Produces "ProductName_Version_Release" when the v4 Full key has a version, otherwise
        /// "ProductName_ClientVersion" or "ProductName_NONE".
        /// </summary>
        public string GetFrameWorkInformation()
        {
            string OsInformation = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
            string Version = HKLM_GetString(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Version");            

            try
            {
                if (Version == "")
                {
                    Version= HKLM_GetString(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4.0\Client", "Version");

                    if (Version == "")
                    {
                        Version = "NONE";
                    }
                }
                else
                {
                    // An empty or non-numeric Release makes Convert.ToInt32 throw before the
                    // assignment, so Version keeps the plain Full version.
                    Version = Version + "_" +  Convert.ToInt32(HKLM_GetString(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release"), 10);


                }
            }
            catch (Exception e) { exception(e.ToString());  }
                       
            return OsInformation + "_" + Version;

        }

        private void exception(string text)
        {
            try
            {
                // Rereads the whole log into a DataSet, makes sure table "log" with column "list"
                // exists, appends a row of the current time and the text, and rewrites the file.
                // Every failure, including a malformed existing log, is swallowed so logging never
                // throws to its callers.
                System.Data.DataSet ds = new DataSet();
                if(new FileInfo(System.Windows.Forms.Application.StartupPath +  @"\err.log").Exists)
                {
                    ds.ReadXml(System.Windows.Forms.Application.StartupPath + @"\err.log");
                }
                if(!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }
                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }
                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() +"\n"+ text;
                ds.Tables["log"].Rows.Add(dr);
                ds.WriteXml(System.Windows.Forms.Application.StartupPath + @"\err.log");
            }
            catch { }
        }

        
        /// <summary>
        /// Gets the major version number of the installed Internet Explorer.
        /// </summary>
        public int GetInternetExplorerMajorVersion()
        {
            // svcVersion is preferred over Version, and the major number is the text before the
            // first '.', so "11.0.9600" gives 11. A missing key or value, text without a dot, an
            // unparsable number or a denied read gives 0.
            int result = 0;

            try
            {
                RegistryKey ieKey = Registry.LocalMachine.OpenSubKey(InternetExplorerRootKey);

                if (ieKey != null)
                {
                    object value = ieKey.GetValue("svcVersion", null) ?? ieKey.GetValue("Version", null);

                    if (value != null)
                    {
                        string version = value.ToString();
                        int separator = version.IndexOf('.');
                        if (separator != -1)
                        {
                            int.TryParse(version.Substring(0, separator), out result);
                        }
                    }
                }

            }
            catch (SecurityException)
            {
                // The user does not have the permissions required to read from the registry key.
            }
            catch (UnauthorizedAccessException)
            {
                // The user does not have the necessary registry rights.
            }

            return result;
        }
        

        /// <summary>
        /// Enumerates the Internet Explorer browser emulation versions.
        /// </summary>
        public enum BrowserEmulationVersion
        {
            /// <summary>
            /// Default is the value that makes SetBrowserEmulationVersion remove the program's
            /// entry instead of writing one.
            /// </summary>
            Default = 0,
            Version7 = 7000,
            Version8 = 8000,
            Version8Standards = 8888,
            Version9 = 9000,
            Version9Standards = 9999,
            Version10 = 10000,
            Version10Standards = 10001,
            Version11 = 11000,
            Version11Edge = 11001
        }


        public BrowserEmulationVersion GetBrowserEmulationVersion()
        {
            BrowserEmulationVersion result = BrowserEmulationVersion.Default;

            try
            {
                // The key is opened for writing even though it is only read. The value name is the
                // executable's file name taken from the first command-line argument. Integers not
                // listed in the enum are still returned as cast; a non-numeric value throws to the
                // caller, as only permission errors are caught.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(BrowserEmulationKey, true);

                if (key != null)
                {
                    string programName = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
                    object value = key.GetValue(programName, null);

                    if (value != null)
                    {
                        result = (BrowserEmulationVersion)Convert.ToInt32(value);
                    }
                }
            }
            catch (SecurityException)
            {
                // The user does not have the permissions required to read from the registry key.
            }
            catch (UnauthorizedAccessException)
            {
                // The user does not have the necessary registry rights.
            }

            return result;
        }


        public bool IsBrowserEmulationSet()
        {
            return GetBrowserEmulationVersion() != BrowserEmulationVersion.Default;
        }
        
        /// <summary>
        /// Sets the desired Internet Explorer browser emulation version.
        /// </summary>
        /// <param name="browserEmulationVersion">The desired Internet Explorer browser emulation version.</param>
        public bool SetBrowserEmulationVersion(BrowserEmulationVersion browserEmulationVersion)
        {
            bool result = false;

            try
            {
                // Creates the key when missing and reports true once the value has been written or
                // removed; removal does not fail when the value is absent.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(BrowserEmulationKey);

                if (key != null)
                {
                    string programName = Path.GetFileName(Environment.GetCommandLineArgs()[0]);

                    if (browserEmulationVersion != BrowserEmulationVersion.Default)
                    {
                        // if it's a valid value, update or create the value
                        key.SetValue(programName, (int)browserEmulationVersion, RegistryValueKind.DWord);
                    }
                    else
                    {
                        // otherwise, remove the existing value
                        key.DeleteValue(programName, false);
                    }

                    result = true;
                }
            }
            catch (SecurityException)
            {
                // The user does not have the permissions required to read from the registry key.
            }
            catch (UnauthorizedAccessException)
            {
                // The user does not have the necessary registry rights.
            }
            return result;
        }

        /// <summary>
        /// Determines and sets the appropriate browser emulation version based on the version of the installed Internet Explorer.
        /// </summary>
        public bool SetBrowserEmulationVersion()
        {
            // Version 11 and above map to Version11; 10, 9 and 8 map to their own codes;
            // everything else, including the 0 returned when no version is found, falls back to
            // Version7. An installed IE 9 therefore writes 9000.
            int ieVersion = GetInternetExplorerMajorVersion();

            BrowserEmulationVersion emulationCode;

            if (ieVersion >= 11)
            {
                emulationCode = BrowserEmulationVersion.Version11;
            }
            else
            {
                switch (ieVersion)
                {
                    case 10:
                        emulationCode = BrowserEmulationVersion.Version10;
                        break;
                    case 9:
                        emulationCode = BrowserEmulationVersion.Version9;
                        break;
                    case 8:
                        emulationCode = BrowserEmulationVersion.Version8;
                        break;
                    default:
                        emulationCode = BrowserEmulationVersion.Version7;
                        break;
                }
            }

            return SetBrowserEmulationVersion(emulationCode);



          }


        }
        
   }
