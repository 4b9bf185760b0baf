// Stand-in for Microsoft SQL Server for this project: a small TDS server on 127.0.0.1 that
// checks the SQL login against logins.txt (beside the exe, one login:password a line) and hands
// each statement to SQLite, one SQLite connection per client connection.
// Usage: mono SqlServer.exe <port> <database file> <schema script>
// A missing database file is created from the T-SQL schema script; later starts keep the data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    static class Program
    {
        internal static Dictionary<string, string> Logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal static string ConnectionString;

        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: mono SqlServer.exe <port> <database file> <schema script>");
                return 2;
            }
            int port = int.Parse(args[0], CultureInfo.InvariantCulture);
            string dbFile = Path.GetFullPath(args[1]);
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logins.txt")))
            {
                int i = line.IndexOf(':');
                if (i > 0) Logins[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            ConnectionString = "Data Source=" + dbFile + ";Version=3;Default Timeout=30";
            if (!File.Exists(dbFile)) CreateDatabase(dbFile, File.ReadAllText(args[2]));

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }

        // Runs the T-SQL schema script, with INT IDENTITY(1,1) PRIMARY KEY made an SQLite rowid key.
        static void CreateDatabase(string dbFile, string script)
        {
            // Any identity seed and increment become SQLite AUTOINCREMENT, which starts at 1 and
            // steps by 1, whereas SQL Server honours the numbers given in IDENTITY(seed,
            // increment).
            script = Regex.Replace(script, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            try
            {
                using (var db = new SqliteConnection(ConnectionString))
                {
                    db.Open();
                    using (var tr = db.BeginTransaction())
                    {
                        foreach (string sql in Sql.Translate(script))
                            using (var cmd = new SqliteCommand(sql, db, tr)) cmd.ExecuteNonQuery();
                        tr.Commit();
                    }
                }
            }
            catch
            {
                SqliteConnection.ClearAllPools();
                File.Delete(dbFile);
                throw;
            }
        }
    }

    // The T-SQL the client code writes, turned into SQLite statements (rewrites outside string literals).
    static class Sql
    {
        public static List<string> Translate(string text)
        {
            // Mask string literals as \u0001n\u0002 so that the rewrites and the split never touch them.
            var literals = new List<string>();
            var masked = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    while (i < text.Length && text[i] != '\n') i++;
                    masked.Append('\n');
                    continue;
                }
                if (c != '\'')
                {
                    masked.Append(c);
                    continue;
                }
                int j = i + 1;
                while (j < text.Length && !(text[j] == '\'' && (j + 1 >= text.Length || text[j + 1] != '\''))) j += text[j] == '\'' ? 2 : 1;
                string literal = text.Substring(i, Math.Min(j + 1, text.Length) - i);
                i = j;
                // A bit written as 'True'/'False' is stored and compared as 1/0.
                if (string.Equals(literal, "'True'", StringComparison.OrdinalIgnoreCase)) masked.Append('1');
                else if (string.Equals(literal, "'False'", StringComparison.OrdinalIgnoreCase)) masked.Append('0');
                else
                {
                    masked.Append('\u0001').Append(literals.Count).Append('\u0002');
                    literals.Add(literal);
                }
            }
            string sql = masked.ToString();
            sql = Regex.Replace(sql, @"(?<![\w@])N(?=\u0001)", "");
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w@.])(\d+(?:\.\d+)?)(?=[A-Za-z_])", "$1 ");
            // A '+' between CASE expressions becomes SQLite's '||', so numeric results of the two
            // CASEs are joined as text rather than added as SQL Server would add them.
            sql = Regex.Replace(sql, @"\bend\s*\+\s*case\b", "end || case", RegexOptions.IgnoreCase);

            // Split at ';' outside parentheses, and where INSERT/UPDATE starts while a statement is open.
            var statements = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '(') depth++;
                else if (c == ')') depth--;
                bool newStatement = c == ';' && depth == 0;
                if (!newStatement && depth == 0 && char.IsLetter(c) && (i == 0 || !IsWordChar(sql[i - 1]))
                    && current.ToString().Trim().Length > 0)
                {
                    Match m = Regex.Match(sql.Substring(i, Math.Min(7, sql.Length - i)), @"^(insert|update)\b", RegexOptions.IgnoreCase);
                    newStatement = m.Success;
                }
                if (newStatement)
                {
                    Add(statements, current.ToString(), literals);
                    current.Clear();
                    if (c == ';') continue;
                }
                current.Append(c);
            }
            Add(statements, current.ToString(), literals);
            return statements;
        }

        static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#';
        }

        static void Add(List<string> statements, string sql, List<string> literals)
        {
            if (sql.Trim().Length == 0) return;
            statements.Add(Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]));
        }

        // Parameter names used by a statement, outside string literals.
        public static List<string> Parameters(string sql)
        {
            var names = new List<string>();
            string code = Regex.Replace(sql, "'([^']|'')*'", "''");
            foreach (Match m in Regex.Matches(code, @"(?<![\w@])@\w+"))
                if (!names.Contains(m.Value)) names.Add(m.Value);
            return names;
        }
    }

    // One client connection: TDS messages in, tokens out.
    class Session
    {
        readonly TcpClient client;
        Stream stream;
        SqliteConnection db;
        bool inTransaction;
        int tdsVersion; // 0x70, 0x71 or 0x72 and later
        int packetSize = 4096;
        static readonly byte[] Collation = { 0x19, 0x04, 0xD0, 0x00, 0x00 }; // Cyrillic_General_CI_AS

        public Session(TcpClient client)
        {
            this.client = client;
        }

        public void Run()
        {
            try
            {
                stream = client.GetStream();
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    if (type == 0x12) PreLogin();
                    else if (type == 0x10) { if (!Login(message)) break; }
                    else if (db == null) break;
                    else if (type == 0x01) Batch(message);
                    else if (type == 0x03) Rpc(message);
                    else if (type == 0x06) Send(Done(0xFD, 0x20, 0, false));
                    else if (type == 0x0E) Transaction(message);
                    else break;
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally
            {
                if (db != null) db.Dispose();
                client.Close();
            }
        }

        // ---- packets ----

        byte[] ReadMessage(out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFull(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var body = new byte[length - 8];
                if (!ReadFull(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                // A connection reset (status 0x08 or 0x10) drops a transaction the client left open.
                if ((header[1] & 0x18) != 0 && inTransaction) Sqlite("ROLLBACK");
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadFull(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] data, byte type = 0x04)
        {
            int chunk = packetSize - 8;
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            stream.Flush();
        }

        // ---- login ----

        void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, terminator.
            var w = new Writer();
            byte[] version = { 10, 0, 0x06, 0x40, 0, 0 };
            int offset = 5 * 4 + 1;
            w.Byte(0); w.BigEndian16(offset); w.BigEndian16(version.Length); offset += version.Length;
            w.Byte(1); w.BigEndian16(offset); w.BigEndian16(1); offset += 1;
            w.Byte(2); w.BigEndian16(offset); w.BigEndian16(1); offset += 1;
            w.Byte(3); w.BigEndian16(offset); w.BigEndian16(4); offset += 4;
            w.Byte(0xFF);
            w.Bytes(version); w.Byte(2); w.Byte(0); w.Int32(0);
            Send(w.ToArray());
        }

        bool Login(byte[] m)
        {
            uint version = BitConverter.ToUInt32(m, 4);
            tdsVersion = version >= 0x72000000 ? 0x72 : version >= 0x71000000 ? 0x71 : 0x70;
            int requested = BitConverter.ToInt32(m, 8);
            string user = LoginString(m, 40, false);
            string password = LoginString(m, 44, true);
            string database = LoginString(m, 68, false);
            var w = new Writer();
            string expected;
            if (!Program.Logins.TryGetValue(user, out expected) || expected != password)
            {
                Error(w, 18456, 1, 14, "Login failed for user '" + user + "'.");
                w.Bytes(Done(0xFD, 0x02, 0, false));
                Send(w.ToArray());
                return false;
            }
            // Only the database name FinMon_ (or none) is accepted; SQL Server would open any
            // existing database the login may use, and reports 4060 only for one that is missing
            // or denied.
            if (database.Length > 0 && !string.Equals(database, "FinMon_", StringComparison.OrdinalIgnoreCase))
            {
                Error(w, 4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                w.Bytes(Done(0xFD, 0x02, 0, false));
                Send(w.ToArray());
                return false;
            }
            db = new SqliteConnection(Program.ConnectionString);
            db.Open();

            EnvChange(w, 1, "FinMon_", "master");
            if (tdsVersion >= 0x71)
            {
                w.Byte(0xE3); w.Int16(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(Collation); w.Byte(0);
            }
            string ps = (requested >= 512 && requested <= 32767 ? requested : 4096).ToString(CultureInfo.InvariantCulture);
            EnvChange(w, 4, ps, ps);
            // LOGINACK: interface, TDS version, program name, program version.
            string name = "Microsoft SQL Server";
            w.Byte(0xAD); w.Int16(1 + 4 + 1 + name.Length * 2 + 4); w.Byte(1);
            if (tdsVersion == 0x70) w.Bytes(new byte[] { 7, 0, 0, 0 });
            else if (tdsVersion == 0x71) w.Bytes(new byte[] { 0x71, 0, 0, 1 });
            else w.Bytes(new byte[] { 0x72, 0x09, 0, 2 });
            w.BVarChar(name); w.Bytes(new byte[] { 10, 0, 0x06, 0x40 });
            w.Bytes(Done(0xFD, 0, 0, false));
            Send(w.ToArray());
            packetSize = int.Parse(ps, CultureInfo.InvariantCulture);
            return true;
        }

        static string LoginString(byte[] m, int at, bool password)
        {
            int offset = BitConverter.ToUInt16(m, at), length = BitConverter.ToUInt16(m, at + 2) * 2;
            var b = new byte[length];
            Buffer.BlockCopy(m, offset, b, 0, length);
            if (password)
                for (int i = 0; i < b.Length; i++)
                {
                    int x = b[i] ^ 0xA5;
                    b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4));
                }
            return Encoding.Unicode.GetString(b);
        }

        static void EnvChange(Writer w, int type, string value, string old)
        {
            w.Byte(0xE3); w.Int16(1 + 1 + value.Length * 2 + 1 + old.Length * 2); w.Byte(type); w.BVarChar(value); w.BVarChar(old);
        }

        // The line number is 4 bytes from TDS 7.2 on, but 2 bytes while the client has no LOGINACK yet.
        void Error(Writer w, int number, int state, int severity, string message)
        {
            bool wide = tdsVersion >= 0x72 && db != null;
            int length = 4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + (wide ? 4 : 2);
            w.Byte(0xAA); w.Int16(length); w.Int32(number); w.Byte(state); w.Byte(severity);
            w.Int16(message.Length); w.Bytes(Encoding.Unicode.GetBytes(message));
            w.Byte(0); w.Byte(0);
            // The procedure name and server name are always empty and the line number is always 1,
            // whereas SQL Server reports the actual procedure, server and line of the error.
            if (wide) w.Int32(1); else w.Int16(1);
        }

        // curcmd: 0xC1 SELECT, 0xC3 INSERT, 0xC5 UPDATE, 0xE0 EXECUTE.
        byte[] Done(int token, int status, long count, bool more, int command = 0xC1)
        {
            var w = new Writer();
            w.Byte(token); w.Int16(status | (more ? 1 : 0)); w.Int16(command);
            if (tdsVersion >= 0x72) w.Int64(count); else w.Int32((int)count);
            return w.ToArray();
        }

        // ---- requests ----

        void Batch(byte[] m)
        {
            int p = tdsVersion >= 0x72 ? BitConverter.ToInt32(m, 0) : 0;
            string text = Encoding.Unicode.GetString(m, p, m.Length - p);
            Send(Execute(text, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false));
        }

        // Transaction manager request: 5 begins, 7 commits, 8 rolls back. The ENVCHANGE gives the
        // client the descriptor that it sends back with each request of the transaction.
        void Transaction(byte[] m)
        {
            int p = tdsVersion >= 0x72 ? BitConverter.ToInt32(m, 0) : 0;
            int request = BitConverter.ToUInt16(m, p);
            if (request == 5 && !inTransaction) Sqlite("BEGIN");
            if ((request == 7 || request == 8) && inTransaction) Sqlite(request == 7 ? "COMMIT" : "ROLLBACK");
            var w = new Writer();
            w.Byte(0xE3); w.Int16(11); w.Byte(request == 5 ? 8 : request == 7 ? 9 : 10);
            // The transaction descriptor is always 1, whereas SQL Server hands out a distinct
            // descriptor for each transaction.
            if (request == 5) { w.Byte(8); w.Int64(1); w.Byte(0); }
            else { w.Byte(0); w.Byte(8); w.Int64(1); }
            w.Bytes(Done(0xFD, 0, 0, false));
            Send(w.ToArray());
        }

        void Sqlite(string sql)
        {
            using (var cmd = new SqliteCommand(sql, db)) cmd.ExecuteNonQuery();
            inTransaction = sql == "BEGIN";
        }

        void Rpc(byte[] m)
        {
            int p = tdsVersion >= 0x72 ? BitConverter.ToInt32(m, 0) : 0;
            int nameLength = BitConverter.ToUInt16(m, p); p += 2;
            string proc;
            if (nameLength == 0xFFFF) { proc = BitConverter.ToUInt16(m, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, p); p += 2; }
            else { proc = Encoding.Unicode.GetString(m, p, nameLength * 2); p += nameLength * 2; }
            p += 2; // option flags
            var values = new List<object>();
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (p < m.Length)
            {
                int n = m[p++];
                string name = Encoding.Unicode.GetString(m, p, n * 2); p += n * 2;
                p++; // status flags
                object value = ReadValue(m, ref p);
                values.Add(value);
                if (name.Length > 0) parameters[name] = value;
            }
            // Only sp_executesql runs. Any other procedure gets return status 0 and no result,
            // where SQL Server would run it or report that it cannot be found.
            if (proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase) && values.Count > 0)
                Send(Execute(Convert.ToString(values[0]), parameters, true));
            else
            {
                var w = new Writer();
                w.Byte(0x79); w.Int32(0);
                w.Bytes(Done(0xFE, 0, 0, false));
                Send(w.ToArray());
            }
        }

        object ReadValue(byte[] m, ref int p)
        {
            byte type = m[p++];
            int length;
            switch (type)
            {
                case 0x30: return (int)m[p++];
                case 0x34: p += 2; return (int)BitConverter.ToInt16(m, p - 2);
                case 0x38: p += 4; return BitConverter.ToInt32(m, p - 4);
                case 0x7F: p += 8; return BitConverter.ToInt64(m, p - 8);
                case 0x32: return m[p++] != 0;
                case 0x3E: p += 8; return BitConverter.ToDouble(m, p - 8);
                case 0x3B: p += 4; return (double)BitConverter.ToSingle(m, p - 4);
                case 0x3D: p += 8; return DateTimeValue(m, p - 8, 8);
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                case 0x6E: // MONEYN
                    p++;
                    length = m[p++];
                    p += length;
                    if (length == 0) return DBNull.Value;
                    if (type == 0x68) return m[p - 1] != 0;
                    if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(m, p - 4) : BitConverter.ToDouble(m, p - 8);
                    if (type == 0x6F) return DateTimeValue(m, p - length, length);
                    if (type == 0x6E) return length == 4 ? BitConverter.ToInt32(m, p - 4) / 10000m
                        : ((long)BitConverter.ToInt32(m, p - 8) << 32 | BitConverter.ToUInt32(m, p - 4)) / 10000m;
                    return length == 1 ? m[p - 1] : length == 2 ? BitConverter.ToInt16(m, p - 2)
                        : length == 4 ? BitConverter.ToInt32(m, p - 4) : (object)BitConverter.ToInt64(m, p - 8);
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        p += 2;
                        int scale = m[p++];
                        length = m[p++];
                        if (length == 0) return DBNull.Value;
                        bool negative = m[p] == 0;
                        var bits = new int[4];
                        for (int i = 0; i < length - 1; i++) bits[i / 4] |= m[p + 1 + i] << (8 * (i % 4));
                        p += length;
                        return new decimal(bits[0], bits[1], bits[2], negative, (byte)scale);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = BitConverter.ToUInt16(m, p); p += 2;
                        if (type != 0xA5 && type != 0xAD && tdsVersion >= 0x71) p += 5;
                        byte[] data;
                        if (max == 0xFFFF)
                        {
                            long total = BitConverter.ToInt64(m, p); p += 8;
                            if (total == -1) return DBNull.Value;
                            var all = new MemoryStream();
                            int chunk;
                            while ((chunk = BitConverter.ToInt32(m, p)) != 0) { all.Write(m, p + 4, chunk); p += 4 + chunk; }
                            p += 4;
                            data = all.ToArray();
                        }
                        else
                        {
                            length = BitConverter.ToUInt16(m, p); p += 2;
                            if (length == 0xFFFF) return DBNull.Value;
                            data = new byte[length];
                            Buffer.BlockCopy(m, p, data, 0, length); p += length;
                        }
                        return Text(type, data);
                    }
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
                    {
                        p += 4;
                        if (type != 0x22 && tdsVersion >= 0x71) p += 5;
                        length = BitConverter.ToInt32(m, p); p += 4;
                        if (length == -1) return DBNull.Value;
                        var data = new byte[length];
                        Buffer.BlockCopy(m, p, data, 0, length); p += length;
                        return Text(type, data);
                    }
                default:
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        static object Text(byte type, byte[] data)
        {
            if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(data);
            if (type == 0xA5 || type == 0xAD || type == 0x22) return data;
            return Encoding.UTF8.GetString(data);
        }

        static DateTime DateTimeValue(byte[] m, int p, int length)
        {
            if (length == 4)
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2));
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, p)).AddMilliseconds(BitConverter.ToInt32(m, p + 4) * 10 / 3.0);
        }

        // ---- execution ----

        byte[] Execute(string text, Dictionary<string, object> parameters, bool rpc)
        {
            var w = new Writer();
            int doneToken = rpc ? 0xFF : 0xFD;
            int last = -1; // position of the last statement's DONE, whose "more" bit the batch end clears
            try
            {
                List<string> statements = Sql.Translate(text);
                // The reset batch runs nothing. Apart from the rollback in ReadMessage, no session
                // state is reset, unlike SQL Server's sp_reset_connection.
                if (Regex.IsMatch(text.Trim(), @"^(exec\s+)?sp_reset_connection$", RegexOptions.IgnoreCase)) statements.Clear();
                foreach (string sql in statements)
                    using (var cmd = new SqliteCommand(sql, db))
                    {
                        foreach (string name in Sql.Parameters(sql))
                        {
                            object value;
                            if (!parameters.TryGetValue(name, out value))
                                throw new ArgumentException("Must declare the scalar variable \"" + name + "\".");
                            // SQLite gets decimal parameters as double, so values beyond about 15
                            // significant digits lose precision that a SQL Server decimal would
                            // keep.
                            if (value is decimal) value = (double)(decimal)value;
                            cmd.Parameters.Add(new SqliteParameter(name, value));
                        }
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            last = w.Length;
                            if (reader.FieldCount == 0)
                            {
                                reader.Close();
                                string verb = sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
                                w.Bytes(Done(doneToken, 0x10, Math.Max(reader.RecordsAffected, 0), true,
                                    verb == "INSERT" ? 0xC3 : verb == "UPDATE" ? 0xC5 : 0xC1));
                            }
                            else
                            {
                                int count = Rows(w, reader);
                                last = w.Length;
                                w.Bytes(Done(doneToken, 0x10, count, true));
                            }
                        }
                    }
            }
            catch (Exception e)
            {
                string message = Regex.Replace(e.Message, @"^SQLite error\s*", "");
                // Every failure is reported as number 50000 or 137 with SQLite's message, not the
                // specific SQL Server error number and text.
                Error(w, e is SqliteException ? 50000 : 137, 1, 16, Regex.Replace(message, @"\s+", " ").Trim());
                last = w.Length;
                w.Bytes(Done(doneToken, 0x02, 0, true));
            }
            if (rpc)
            {
                w.Byte(0x79); w.Int32(0);
                w.Bytes(Done(0xFE, 0, 0, false, 0xE0));
            }
            else if (last < 0)
                w.Bytes(Done(0xFD, 0, 0, false));
            byte[] result = w.ToArray();
            if (!rpc && last >= 0) result[last + 1] &= 0xFE;
            return result;
        }

        enum Kind { Int, Bit, Decimal, Float, DateTime, Text, LongText }

        // COLMETADATA and ROW tokens for one result set; returns the row count.
        int Rows(Writer w, SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            var kinds = new Kind[n];
            var precision = new int[n];
            var scale = new int[n];
            var declared = new bool[n];
            for (int i = 0; i < n; i++)
            {
                string decl = (reader.GetDataTypeName(i) ?? "").ToUpperInvariant();
                declared[i] = decl.Length > 0;
                precision[i] = 38; scale[i] = 2;
                Match dm = Regex.Match(decl, @"^(DECIMAL|NUMERIC)\s*\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
                if (dm.Success) { precision[i] = int.Parse(dm.Groups[2].Value); scale[i] = dm.Groups[3].Success ? int.Parse(dm.Groups[3].Value) : 0; }
                // A column with no declared type, such as an expression, is sent as decimal(38,2)
                // unless a string appears in it, while SQL Server derives an expression's type
                // from its operands.
                kinds[i] = !declared[i] ? Kind.Decimal
                    : decl.Contains("INT") ? Kind.Int
                    : decl.StartsWith("BIT") ? Kind.Bit
                    : decl.StartsWith("DEC") || decl.StartsWith("NUM") || decl.Contains("MONEY") ? Kind.Decimal
                    : decl.Contains("FLOAT") || decl.Contains("REAL") ? Kind.Float
                    : decl.Contains("DATE") || decl.Contains("TIME") ? Kind.DateTime
                    : Kind.Text;
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = reader.GetValue(i);
                    if (!declared[i] && row[i] is string) kinds[i] = Kind.Text; // expressions: text or number
                    if (row[i] is string && ((string)row[i]).Length > 4000 && tdsVersion >= 0x72) kinds[i] = Kind.LongText;
                }
                rows.Add(row);
            }

            w.Byte(0x81); w.Int16(n);
            for (int i = 0; i < n; i++)
            {
                if (tdsVersion >= 0x72) w.Int32(0); else w.Int16(0);
                w.Int16(0x09); // nullable, updatable unknown
                switch (kinds[i])
                {
                    case Kind.Int: w.Byte(0x26); w.Byte(4); break;
                    case Kind.Bit: w.Byte(0x68); w.Byte(1); break;
                    case Kind.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte(precision[i]); w.Byte(scale[i]); break;
                    case Kind.Float: w.Byte(0x6D); w.Byte(8); break;
                    case Kind.DateTime: w.Byte(0x6F); w.Byte(8); break;
                    default: w.Byte(0xE7); w.Int16(kinds[i] == Kind.LongText ? 0xFFFF : 8000); if (tdsVersion >= 0x71) w.Bytes(Collation); break;
                }
                w.BVarChar(reader.GetName(i));
            }
            foreach (object[] row in rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < n; i++) Value(w, kinds[i], scale[i], row[i]);
            }
            return rows.Count;
        }

        static void Value(Writer w, Kind kind, int scale, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (kind)
            {
                case Kind.Int:
                    if (isNull) w.Byte(0); else { w.Byte(4); w.Int32(Convert.ToInt32(v, CultureInfo.InvariantCulture)); }
                    break;
                case Kind.Bit:
                    if (isNull) w.Byte(0); else { w.Byte(1); w.Byte(Convert.ToBoolean(v, CultureInfo.InvariantCulture) ? 1 : 0); }
                    break;
                case Kind.Float:
                    if (isNull) w.Byte(0); else { w.Byte(8); w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture))); }
                    break;
                case Kind.DateTime:
                    if (isNull) { w.Byte(0); break; }
                    DateTime d = v is DateTime ? (DateTime)v : DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    TimeSpan t = d - new DateTime(1900, 1, 1);
                    w.Byte(8); w.Int32((int)Math.Floor(t.TotalDays)); w.Int32((int)Math.Round((t.TotalDays - Math.Floor(t.TotalDays)) * 86400 * 300));
                    break;
                case Kind.Decimal:
                    {
                        if (isNull) { w.Byte(0); break; }
                        decimal x = Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture), scale, MidpointRounding.AwayFromZero);
                        for (int i = 0; i < scale; i++) x *= 10;
                        int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(x)));
                        w.Byte(17); w.Byte(x < 0 ? 0 : 1); w.Int32(bits[0]); w.Int32(bits[1]); w.Int32(bits[2]); w.Int32(0);
                        break;
                    }
                case Kind.LongText: // nvarchar(max): total length, one chunk, terminator
                    if (isNull) { w.Int64(-1); break; }
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    w.Int64(text.Length); w.Int32(text.Length); w.Bytes(text); w.Int32(0);
                    break;
                default:
                    if (isNull) { w.Int16(0xFFFF); break; }
                    string s = v is byte[] ? Encoding.UTF8.GetString((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture);
                    // Before TDS 7.2, text longer than 4000 characters is cut to 4000, where SQL
                    // Server sends the whole value (as ntext to such clients).
                    if (s.Length > 4000) s = s.Substring(0, 4000);
                    w.Int16(s.Length * 2); w.Bytes(Encoding.Unicode.GetBytes(s));
                    break;
            }
        }
    }

    // Little-endian token writer.
    class Writer
    {
        readonly MemoryStream s = new MemoryStream();
        public void Byte(int b) { s.WriteByte((byte)b); }
        public void Bytes(byte[] b) { s.Write(b, 0, b.Length); }
        public void Int16(int v) { Byte(v); Byte(v >> 8); }
        public void Int32(int v) { Int16(v); Int16(v >> 16); }
        public void Int64(long v) { Int32((int)v); Int32((int)(v >> 32)); }
        public void BigEndian16(int v) { Byte(v >> 8); Byte(v); }
        public void BVarChar(string v) { Byte(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }
        public int Length { get { return (int)s.Length; } }
        public byte[] ToArray() { return s.ToArray(); }
    }
}
