// Stand-in for the Jet 4.0 OLE DB provider (System.Data.OleDb): the classes the program uses, handing the work on to
// SQLite through Mono.Data.Sqlite. "Data Source=" names the .mdb path, which holds a SQLite database; Provider and
// password are ignored. The Jet SQL is translated by JetSql (JetSql.cs).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        static OleDbConnection() { JetSql.Register(); }
        internal readonly SqliteConnection Inner;
        readonly string path;

        public OleDbConnection(string connectionString)
        {
            path = Regex.Match(connectionString, @"(?i)(?:^|;)\s*Data Source\s*=\s*([^;]*)").Groups[1].Value.Trim();
            if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true }.ConnectionString);
        }

        public ConnectionState State => Inner.State;

        // Like Jet, a missing file or one that is not a database fails here, and nothing is created.
        public void Open()
        {
            var head = new byte[16];
            using (var f = File.OpenRead(path))
                if (f.Read(head, 0, 16) < 16 || Encoding.ASCII.GetString(head) != "SQLite format 3\0")
                    throw new InvalidOperationException("Unrecognized database format '" + path + "'.");
            Inner.Open();
        }

        public void Close() => Inner.Close();
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    // Names are kept but, as in OLE DB, values bind by position in the order they were added.
    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter this[string name] => Find(p => p.ParameterName == name) ?? throw new IndexOutOfRangeException(name);

        public OleDbParameter AddWithValue(string name, object value)
        {
            var p = new OleDbParameter { ParameterName = name, Value = value };
            Add(p);
            return p;
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery() { using (var c = Prepare()) return c.ExecuteNonQuery(); }

        public object ExecuteScalar()
        {
            var t = Query();
            return t.Rows.Count > 0 && t.Columns.Count > 0 ? t.Rows[0][0] : null;
        }

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(Query());

        internal DataTable Query()
        {
            using (var c = Prepare())
            using (var r = c.ExecuteReader())
                return JetSql.Load(r, CommandText);
        }

        SqliteCommand Prepare()
        {
            int n;
            var c = new SqliteCommand(JetSql.Translate(CommandText, out n), Connection.Inner);
            if (n > Parameters.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
            for (int i = 0; i < n; i++) c.Parameters.Add(new SqliteParameter("@p" + i, JetSql.Bind(Parameters[i].Value)));
            return c;
        }
    }

    // The rows are read in full when the command runs; names and values are already in Jet's form (see JetSql.Load).
    public class OleDbDataReader
    {
        readonly DataTable table;
        int row = -1;

        internal OleDbDataReader(DataTable table) { this.table = table; }

        public bool IsClosed { get; private set; }
        public bool Read() => !IsClosed && ++row < table.Rows.Count;
        public void Close() => IsClosed = true;
        public object this[int i] => table.Rows[row][i];
        public object this[string name] => this[table.Columns[name]?.Ordinal ?? throw new IndexOutOfRangeException(name)];

        public DateTime GetDateTime(int i)
        {
            var v = this[i];
            return v is string s ? JetSql.ParseDate(s) ?? throw new InvalidCastException() : (DateTime)v;
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            var t = SelectCommand.Query();
            dataTable.Load(t.CreateDataReader());
            return t.Rows.Count;
        }
    }
}
