// Stand-in for the Jet 4.0 SQL engine behind the OLE DB classes in OleDb.cs: turns the Jet SQL the program writes into
// SQLite SQL, binds values as Jet would and gives results back with Jet's column names and date values.
// Dates are kept as text, "yyyy-MM-dd" plus " HH:mm:ss" only when there is a time, so that text order is date order.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    static class JetSql
    {
        static readonly Regex Tokens = new Regex(@"\s+|'(?:[^']|'')*'|#[^#']*#|@@\w+|@\w+|\?|\d+(?:\.\d+)?(?:[eE][-+]?\d+)?|(?:\w+|\[[^\]]*\]|`[^`]*`)(?:\.(?:\w+|\[[^\]]*\]|`[^`]*`|\*))*|<>|<=|>=|!=|\|\||.", RegexOptions.Singleline);
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "select", "from", "where", "and", "or", "not", "as", "on", "join", "left", "right", "inner", "outer", "full", "cross",
            "in", "is", "like", "between", "order", "by", "group", "having", "asc", "desc", "distinct", "case", "when", "then",
            "else", "end", "set", "values", "into", "update", "delete", "insert", "union", "all", "exists", "top", "escape" };
        static readonly Regex SourceAlias = new Regex(@"(?i)\b(?:from|join)[\s(]+([\w\[\]`]+)(?:\s+(?:as\s+)?(?!(?:left|right|inner|outer|join|on|where|order|group|having|union)\b)([\w\[\]`]+))?");
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly HashSet<string> Comparisons = new HashSet<string> { "=", "<>", "<", ">", "<=", ">=" };

        internal static void Register()
        {
            foreach (var t in new[] { typeof(CDate), typeof(CStr), typeof(Now), typeof(Add), typeof(Num) }) SqliteFunction.RegisterFunction(t);
        }

        internal static string Text(DateTime d) => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", Inv);

        internal static DateTime? ParseDate(string s)
        {
            DateTime d;
            return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d) ? d : (DateTime?)null;
        }

        // A #date# literal: m/d/y, or d/m/y when the first part can't be a month, or y-m-d.
        static string DateLiteral(string s)
        {
            var m = Regex.Match(s, @"^\s*(\d+)[/-](\d+)[/-](\d+)\s*(.*)$");
            if (!m.Success) return Text(DateTime.Parse(s, Inv));
            int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[2].Value), c = int.Parse(m.Groups[3].Value);
            if (m.Groups[1].Length == 4) { int y = a; a = b; b = c; c = y; }
            else if (a > 12) { int t = a; a = b; b = t; }
            if (c < 100) c += c < 30 ? 2000 : 1900;
            var d = new DateTime(c, a, b);
            return Text(m.Groups[4].Length > 0 ? d + DateTime.Parse("2000-01-01 " + m.Groups[4].Value, Inv).TimeOfDay : d);
        }

        // Values as Jet would store them: dates (and text in a date form) as date text, bool as 1/0.
        internal static object Bind(object v)
        {
            DateTime d;
            if (v == null) return DBNull.Value;
            if (v is DateTime) return Text((DateTime)v);
            // True binds as 1 here, while Jet stores a Yes/No true as -1, so code that compares
            // with -1 sees a different value.
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal) return (double)(decimal)v;
            if (v is char) return v.ToString();
            var s = v as string;
            if (s != null && (DateTime.TryParseExact(s, new[] { "yyyy-M-d", "yyyy-M-d H:m:s", "yyyy-M-d H:m" }, Inv, DateTimeStyles.None, out d)
                || DateTime.TryParseExact(s, new[] { "G", "g", "d" }, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))) return Text(d);
            return v;
        }

        /// <summary>
        /// Comparisons reach SQLite unchanged, so = on text is case-sensitive here under SQLite's
        /// default BINARY collation unless the column declares another one, while Jet compares text
        /// without regard to case.
        /// </summary>
        internal static string Translate(string sql, out int parameters)
        {
            sql = Regex.Replace(sql, @"(?i)\btrim\s*\(\s*both\s+' '\s+from\b", "trim(");
            var t = new Translator { toks = Tokens.Matches(sql).Cast<Match>().Select(m => m.Value).ToArray() };
            var s = t.Level();
            while (t.pos < t.toks.Length) s += t.toks[t.pos++] + t.Level();
            parameters = t.param;
            return s;
        }

        class Item { public string pre, text; public char kind; }   // kind: A operand, O + - * / %, K keyword, X other

        class Translator
        {
            public string[] toks;
            public int pos, param;

            // One parenthesis level; '+' chains become jet_add(a, b) calls, which add numbers and join text.
            public string Level()
            {
                var items = new List<Item>();
                while (pos < toks.Length && toks[pos] != ")")
                {
                    string pre = "";
                    if (char.IsWhiteSpace(toks[pos][0])) { pre = toks[pos++]; if (pos == toks.Length || toks[pos] == ")") { items.Add(new Item { pre = pre, text = "", kind = 'X' }); break; } }
                    string tk = toks[pos++], low = tk.ToLowerInvariant();
                    var it = new Item { pre = pre, text = tk, kind = 'A' };
                    if (tk == "(")
                    {
                        string inner = Level();
                        pos++;
                        var prev = items.LastOrDefault();
                        if (prev != null && prev.kind == 'N')
                        {
                            prev.text = prev.text.ToLowerInvariant() == "isnull" ? "((" + inner + ") IS NULL)" : prev.text + pre + "(" + inner + ")";
                            prev.kind = 'A';
                            continue;
                        }
                        it.text = "(" + inner + ")";
                    }
                    else if (tk[0] == '#') it.text = "'" + DateLiteral(tk.Trim('#')) + "'";
                    else if (low == "@@identity") it.text = "last_insert_rowid()";
                    else if (tk == "?" || tk[0] == '@') it.text = "@p" + param++;
                    else if (Keywords.Contains(tk)) it.kind = 'K';
                    else if (char.IsLetter(tk[0]) || tk[0] == '_' || tk[0] == '[' || tk[0] == '`') it.kind = 'N';
                    else if (tk.Length == 1 && "+-*/%".Contains(tk)) it.kind = 'O';
                    else if (!char.IsDigit(tk[0]) && tk[0] != '\'') it.kind = 'X';
                    items.Add(it);
                }
                for (int i = 2; i < items.Count; i++)
                    if (items[i - 2].kind == 'N' && Comparisons.Contains(items[i - 1].text) && items[i].kind == 'A' && char.IsDigit(items[i].text[0]))
                        items[i].text = "jet_num(" + items[i - 2].text + ", " + items[i].text + ")";
                var sb = new StringBuilder();
                for (int i = 0; i < items.Count;)
                {
                    int j = i;
                    string acc = Term(items, ref j);
                    if (acc == null) { sb.Append(items[i].pre).Append(items[i].text); i++; continue; }
                    bool plus = false;
                    while (j < items.Count && (items[j].text == "+" || items[j].text == "-"))
                    {
                        int k = j + 1;
                        string term = Term(items, ref k);
                        if (term == null) break;
                        plus |= items[j].text == "+";
                        acc = items[j].text == "+" ? "jet_add(" + acc + ", " + term + ")" : acc + " - " + term;
                        j = k;
                    }
                    sb.Append(items[i].pre);
                    if (plus) sb.Append(acc);
                    else for (int k = i; k < j; k++) sb.Append(k == i ? "" : items[k].pre).Append(items[k].text);
                    i = j;
                }
                return sb.ToString();
            }

            // unit (* / % unit)*, where unit is an operand after any unary signs; null when no operand starts at i.
            static string Term(List<Item> items, ref int i)
            {
                int k = i, end = -1;
                while (true)
                {
                    while (k < items.Count && (items[k].text == "-" || items[k].text == "+")) k++;
                    if (k == items.Count || (items[k].kind != 'A' && items[k].kind != 'N')) break;
                    end = ++k;
                    if (k == items.Count || items[k].kind != 'O' || !"*/%".Contains(items[k].text)) break;
                    k++;
                }
                if (end < 0) return null;
                var sb = new StringBuilder();
                for (int m = i; m < end; m++) sb.Append(m == i ? "" : items[m].pre).Append(items[m].text);
                i = end;
                return sb.ToString();
            }
        }

        // Reads the whole result. A name found in more than one source becomes alias.column (ordinals follow the FROM
        // order), an unnamed expression becomes Expr1000 + its ordinal, and declared DATE/TIME columns hold DateTime.
        internal static DataTable Load(SqliteDataReader r, string sql)
        {
            int n = r.FieldCount;
            var names = new string[n];
            var decl = new string[n];
            var declared = new Type[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = r.GetName(i);
                if (names[i] == "" || !(char.IsLetter(names[i][0]) || names[i][0] == '_') || names[i].IndexOfAny("()+-*/|'=<>,".ToCharArray()) >= 0)
                    names[i] = "Expr" + (1000 + i);
                decl[i] = (r.GetDataTypeName(i) ?? "").ToUpperInvariant();
                declared[i] = decl[i] == "" ? typeof(string) : r.GetFieldType(i) == typeof(float) ? typeof(double) : r.GetFieldType(i);
            }
            var dups = names.GroupBy(x => x, StringComparer.OrdinalIgnoreCase).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            if (dups.Count > 0)
            {
                var schema = r.GetSchemaTable();
                var aliases = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
                foreach (Match m in SourceAlias.Matches(sql))
                {
                    string table = m.Groups[1].Value.Trim('[', ']', '`');
                    if (!aliases.ContainsKey(table)) aliases[table] = new List<string>();
                    aliases[table].Add(m.Groups[2].Success ? m.Groups[2].Value.Trim('[', ']', '`') : table);
                }
                var seen = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < n; i++)
                {
                    var table = schema.Rows[i]["BaseTableName"] as string;
                    if (string.IsNullOrEmpty(table) || !dups.Contains(names[i], StringComparer.OrdinalIgnoreCase)) continue;
                    int k;
                    seen.TryGetValue(table + "." + names[i], out k);
                    seen[table + "." + names[i]] = k + 1;
                    List<string> list;
                    names[i] = (aliases.TryGetValue(table, out list) && k < list.Count ? list[k] : table) + "." + names[i];
                }
            }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                    row[i] = r.IsDBNull(i) ? DBNull.Value
                        : decl[i].Contains("DATE") || decl[i].Contains("TIME") ? (object)ParseDate(r.GetString(i)) ?? DBNull.Value
                        : decl[i].Contains("REAL") || decl[i].Contains("FLOA") || decl[i].Contains("DOUB") ? r.GetDouble(i)
                        : r.GetValue(i);
                rows.Add(row);
            }
            var t = new DataTable();
            for (int i = 0; i < n; i++)
            {
                var types = rows.Select(x => x[i]).Where(v => v != DBNull.Value).Select(v => v.GetType()).Distinct().ToList();
                // Whole numbers come back as long and fractions as double, so a column's type
                // follows the values read. Jet instead reports the declared field type, such as
                // Int32 for a Long Integer field and decimal for Currency.
                Type type = decl[i].Contains("DATE") || decl[i].Contains("TIME") ? typeof(DateTime)
                    : types.Count == 1 ? types[0]
                    : types.Count == 0 ? declared[i]
                    : types.All(x => x == typeof(long) || x == typeof(double)) ? typeof(double) : typeof(string);
                string name = names[i];
                for (int k = 1; t.Columns.Contains(name); k++) name = names[i] + k;
                t.Columns.Add(name, type);
            }
            t.BeginLoadData();
            foreach (var row in rows) t.LoadDataRow(row, true);
            t.EndLoadData();
            return t;
        }

        [SqliteFunction(Name = "cdate", Arguments = 1, FuncType = FunctionType.Scalar)]
        class CDate : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (a[0] is long || a[0] is double) return Text(DateTime.FromOADate(Convert.ToDouble(a[0])));
                var d = a[0] is string ? ParseDate((string)a[0]) : null;
                // Text that is not a date gives Null here, where Jet's CDate fails with a type
                // mismatch.
                return d == null ? (object)DBNull.Value : Text(d.Value);
            }
        }

        // A column compared with a number literal: Jet refuses a Text column there, so a text value fails as Jet's query does.
        [SqliteFunction(Name = "jet_num", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Num : SqliteFunction
        {
            public override object Invoke(object[] a) => a[0] is string ? new InvalidOperationException("Data type mismatch in criteria expression.") : a[1];
        }

        [SqliteFunction(Name = "cstr", Arguments = 1, FuncType = FunctionType.Scalar)]
        class CStr : SqliteFunction
        {
            public override object Invoke(object[] a) => a[0] is DBNull || a[0] == null ? DBNull.Value : (object)Convert.ToString(a[0]);
        }

        [SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
        class Now : SqliteFunction
        {
            public override object Invoke(object[] a) => Text(DateTime.Now);
        }

        // Jet's +: Null with a Null, a sum of numbers (or of a number and numeric text), else the joined text.
        [SqliteFunction(Name = "jet_add", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Add : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = a[0], y = a[1];
                double d;
                if (x == null || y == null || x is DBNull || y is DBNull) return DBNull.Value;
                if (x is string && y is string) return (string)x + (string)y;
                // When a number meets non-numeric text, this stub joins the two as text, while
                // Jet, like VBA, fails with a type mismatch.
                if (x is string && !double.TryParse((string)x, NumberStyles.Float, Inv, out d)) return (string)x + Convert.ToString(y);
                if (y is string && !double.TryParse((string)y, NumberStyles.Float, Inv, out d)) return Convert.ToString(x) + (string)y;
                if (x is long && y is long) return (long)x + (long)y;
                if (x is string || y is string) { long p, q; if (long.TryParse(x.ToString(), out p) && long.TryParse(y.ToString(), out q)) return p + q; }
                return Convert.ToDouble(x, Inv) + Convert.ToDouble(y, Inv);
            }
        }
    }
}
