// SqlServer stand-in: a small replacement for Microsoft SQL Server, used in development and tests.
// It listens with TDS (the SQL Server wire protocol, as Mono's System.Data.SqlClient speaks it) on
// 127.0.0.1 and passes every statement it receives to PostgreSQL through Npgsql:
//   "exec name @a, @b" (or a bare "name") calls the PostgreSQL function name with the values in order;
//   a function returning setof refcursor gives one result set per cursor, a void function none;
//   other statements get the few T-SQL-isms the code uses mapped ([x] names, #temp tables, @p values).
// Usage: SqlServer [port, default 1433] [PostgreSQL host:port, default $PG_SERVER or 127.0.0.1:5432]
// The SQL login (user, password, database) is used as the PostgreSQL login.

using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

// Runs each accepted connection on its own background thread as a Session, with spids counting up
// from 51. A session reads one whole TDS message and does its PostgreSQL work, buffering every
// reply token in _out. The tokens go out in packets only at Flush, so a request's reply leaves
// together. Unlike SQL Server, it offers no encryption and reports one server version whatever the
// database. It serves only plain batches, the sp_executesql/sp_prepare family and transaction
// manager requests.
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string pg = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("PG_SERVER") ?? "127.0.0.1:5432";
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SqlServer stand-in listening on 127.0.0.1:{port}, PostgreSQL at {pg}");
int spid = 50;
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    var session = new Session(client, pg, (ushort)Interlocked.Increment(ref spid));
    new Thread(session.Run) { IsBackground = true }.Start();
}

/// <summary>One client connection: TDS messages in, PostgreSQL work, TDS tokens out.</summary>
sealed class Session(TcpClient client, string pg, ushort spid)
{
    enum Kind { Short, Int, Long, Bit, Real, Float, Decimal, DateTime, DateTimeOffset, NVarChar, NVarCharMax, VarBinaryMax, Guid }
    sealed class Result { public string[] Names; public Kind[] Kinds; public byte[] Scales; public List<object[]> Rows = new(); }
    sealed class TdsError(string message) : Exception(message) { }

    /// <summary>
    /// The same collation goes out for the database at login and for every text column, whereas SQL
    /// Server reports each database's and column's own collation.
    /// </summary>
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // Latin1_General_CI_AS
    static readonly Regex ExecRx = new(@"^\s*(?:exec(?:ute)?\s+)?((?:\[?\w+\]?\.)?\[?[A-Za-z_]\w*\]?)(?:\s+(.*?))?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex IdentityRx = new(@"^\s*(?:if\s+objectproperty\s*\(.*?\)\s*=\s*1\s+)?set\s+identity_insert\s+(\S+)\s+(on|off)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex IgnoredRx = new(@"^\s*(set\s+(nocount|ansi_\w+|quoted_identifier|arithabort|concat_null_yields_null|xact_abort|textsize|datefirst|dateformat|language|lock_timeout|transaction\s+isolation\s+level)\b.*|use\s+\S+)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    readonly NetworkStream _net = client.GetStream();
    readonly MemoryStream _out = new();
    readonly Dictionary<int, string> _prepared = new();
    BinaryWriter W => new(_out, Encoding.Unicode, true);
    int _packetSize = 4096;
    NpgsqlConnection _db;
    NpgsqlTransaction _tx;
    long _txId;

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte status, out byte[] data))
            {
                if (type == 0x12) PreLogin();
                else if (type == 0x10) { if (!Login(data)) { Flush(); return; } }
                else if (type == 0x06) Done(0xFD, 0x0020, 0);              // attention: DONE with ATTN
                else
                {
                    if ((status & 0x08) != 0) Reset();                      // pooled connection reused
                    if (type == 0x01) Request(false, () => Execute(Encoding.Unicode.GetString(data, SkipHeaders(data), data.Length - SkipHeaders(data)), new(), false));
                    else if (type == 0x03) Rpc(data);
                    else if (type == 0x0E) Request(false, () => TransactionRequest(data));
                    else Request(false, () => throw new TdsError($"Unsupported TDS message type {type}."));
                }
                Flush();
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"session {spid}: {e}"); }
        finally { _db?.Dispose(); client.Dispose(); }
    }

    // ---- packets ------------------------------------------------------------------------------

    bool ReadMessage(out byte type, out byte status, out byte[] data)
    {
        var body = new MemoryStream();
        var header = new byte[8];
        type = status = 0;
        for (bool first = true; ; first = false)
        {
            if (!ReadExact(header)) { data = null; return false; }
            if (first) { type = header[0]; status = header[1]; }
            var chunk = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExact(chunk)) { data = null; return false; }
            body.Write(chunk);
            if ((header[1] & 0x01) != 0) { data = body.ToArray(); return true; }
        }
    }

    bool ReadExact(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = _net.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Flush()
    {
        if (_out.Length == 0) return;
        var data = _out.ToArray();
        int max = _packetSize - 8, offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - offset);
            bool last = offset + n >= data.Length;
            _net.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, id++, 0 });
            _net.Write(data, offset, n);
            offset += n;
        } while (offset < data.Length);
        _out.SetLength(0);
    }

    static int SkipHeaders(byte[] data) => BitConverter.ToInt32(data, 0);   // ALL_HEADERS (TDS 7.2+)

    // ---- login --------------------------------------------------------------------------------

    void PreLogin()
    {
        // VERSION 15.0.2000, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, MARS off
        _out.Write(new byte[] { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
                                15, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00 });
    }

    bool Login(byte[] d)
    {
        string Text(int at, bool password = false)
        {
            int offset = BitConverter.ToUInt16(d, at), length = BitConverter.ToUInt16(d, at + 2) * 2;
            var bytes = d.AsSpan(offset, length).ToArray();
            if (password)
                for (int i = 0; i < bytes.Length; i++) { int b = bytes[i] ^ 0xA5; bytes[i] = (byte)((b << 4) | (b >> 4)); }
            return Encoding.Unicode.GetString(bytes);
        }
        uint version = BitConverter.ToUInt32(d, 4);
        int packetSize = (int)Math.Clamp(BitConverter.ToUInt32(d, 8), 512u, 32767u);
        string user = Text(40), password = Text(44, true), database = Text(68);
        // A login that names no database falls back to a database named after the user, as
        // PostgreSQL does, not to the login's default database as on SQL Server.
        if (database.Length == 0) database = user;
        var hostPort = pg.Split(':');
        try
        {
            _db = new NpgsqlConnection(new NpgsqlConnectionStringBuilder
            {
                Host = hostPort[0], Port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : 5432,
                Username = user, Password = password, Database = database, Pooling = false, CommandTimeout = 0,
            }.ConnectionString);
            _db.Open();
        }
        catch (Exception e)
        {
            Error(18456, $"Login failed for user '{user}'. {e.Message}", 14);
            Done(0xFD, 0x0002, 0);
            return false;
        }
        EnvChange(1, BVarChar(database), BVarChar("master"));
        EnvChange(7, BVarByte(Collation), BVarByte(Array.Empty<byte>()));
        var ack = new MemoryStream();
        using (var a = new BinaryWriter(ack, Encoding.Unicode, true))
        {
            a.Write((byte)1);
            a.Write(new[] { (byte)(version >> 24), (byte)(version >> 16), (byte)(version >> 8), (byte)version });
            a.Write(BVarChar("Microsoft SQL Server"));
            a.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        }
        using (var w = W) { w.Write((byte)0xAD); w.Write((ushort)ack.Length); w.Write(ack.ToArray()); }
        EnvChange(4, BVarChar(packetSize.ToString()), BVarChar("4096"));
        Done(0xFD, 0, 0);
        _packetSize = packetSize;                                            // the reply fits one packet of either size
        return true;
    }

    void Reset()
    {
        // sp_reset_connection: an open transaction is rolled back and temp tables are dropped.
        _tx?.Rollback();
        _tx = null;
        _prepared.Clear();
        using var cmd = new NpgsqlCommand("discard temp", _db);
        cmd.ExecuteNonQuery();
    }

    // ---- requests -----------------------------------------------------------------------------

    /// <summary>Runs one request; a failure becomes an ERROR token; ends with DONE or DONEPROC.</summary>
    void Request(bool rpc, Action body, bool more = false)
    {
        ushort status = (ushort)(more ? 0x0001 : 0);
        try { body(); }
        catch (Exception e)
        {
            string message = e is PostgresException p ? p.MessageText : e.Message;
            // Every failure is reported as error 50000 (from PostgreSQL) or 50001 (anything else)
            // at severity 16. Callers never see SQL Server's own numbers, such as 2627 for a
            // duplicate key, and the text is PostgreSQL's.
            Error(e is PostgresException ? 50000 : 50001, message, 16);
            status |= 0x0002;
        }
        // The return status is 0, or -6 after a failure; no value produced by the PostgreSQL work
        // reaches it.
        if (rpc) { using var w = W; w.Write((byte)0x79); w.Write(status == 0 || status == 1 ? 0 : -6); }   // RETURNSTATUS
        Done(rpc ? (byte)0xFE : (byte)0xFD, status, 0);
    }

    void Rpc(byte[] d)
    {
        int p = SkipHeaders(d);
        while (p < d.Length)
        {
            int nameLength = BitConverter.ToUInt16(d, p); p += 2;
            string name = null; int procId = 0;
            if (nameLength == 0xFFFF) { procId = BitConverter.ToUInt16(d, p); p += 2; }
            else { name = Encoding.Unicode.GetString(d, p, nameLength * 2); p += nameLength * 2; }
            p += 2;                                                          // option flags
            var values = new List<(string Name, object Value)>();
            while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF)
            {
                int n = d[p++];
                string pname = Encoding.Unicode.GetString(d, p, n * 2); p += n * 2;
                p++;                                                         // status flags
                values.Add((pname, ReadValue(d, ref p)));
            }
            bool more = p < d.Length;
            if (more) p++;                                                   // batch flag
            Request(true, () => RunProcedure(name?.ToLowerInvariant(), procId, values), more);
        }
    }

    void RunProcedure(string name, int procId, List<(string Name, object Value)> v)
    {
        // Only these system procedures are served. For sp_executesql the second value, the
        // parameter declarations, is skipped, so declared types are never checked and parameters
        // are found by name among the remaining values.
        if (procId == 10 || name == "sp_executesql")
            Execute((string)v[0].Value, v.Skip(2).ToList(), true);
        else if (procId == 11 || procId == 13 || name == "sp_prepare" || name == "sp_prepexec")
        {
            // Handles count from 1 on each connection and are forgotten on reset. Statements are
            // stored as text and translated afresh on every sp_execute.
            int handle = _prepared.Count == 0 ? 1 : _prepared.Keys.Max() + 1;
            _prepared[handle] = (string)v[2].Value;
            if (procId == 13 || name == "sp_prepexec") Execute((string)v[2].Value, v.Skip(3).ToList(), true);
            using var w = W;                                                 // RETURNVALUE @handle
            w.Write((byte)0xAC); w.Write((ushort)0); w.Write(BVarChar(v[0].Name)); w.Write((byte)1);
            w.Write(0u); w.Write((ushort)0x09); w.Write((byte)0x26); w.Write((byte)4); w.Write((byte)4); w.Write(handle);
        }
        else if (procId == 12 || name == "sp_execute")
            Execute(_prepared.TryGetValue((int)v[0].Value, out var sql) ? sql : throw new TdsError("Could not find prepared statement."), v.Skip(1).ToList(), true);
        else if (procId == 15 || name == "sp_unprepare")
            _prepared.Remove((int)v[0].Value);
        else throw new TdsError($"Unsupported RPC {name ?? procId.ToString()} (only the sp_executesql/sp_prepare family).");
    }

    void TransactionRequest(byte[] d)
    {
        int p = SkipHeaders(d);
        int request = BitConverter.ToUInt16(d, p); p += 2;
        byte[] descriptor = BitConverter.GetBytes(_txId);
        switch (request)
        {
            case 5:                                                          // TM_BEGIN_XACT
                if (_tx != null) throw new TdsError("A transaction is already open on this connection.");
                _tx = _db.BeginTransaction(d[p] switch { 1 => IsolationLevel.ReadUncommitted, 3 => IsolationLevel.RepeatableRead, 4 => IsolationLevel.Serializable, 5 => IsolationLevel.Snapshot, _ => IsolationLevel.ReadCommitted });
                EnvChange(8, BVarByte(BitConverter.GetBytes(++_txId)), BVarByte(Array.Empty<byte>()));
                break;
            case 7:                                                          // TM_COMMIT_XACT
            case 8:                                                          // TM_ROLLBACK_XACT
                string savepoint = Encoding.Unicode.GetString(d, p + 1, d[p]);    // SqlClient sends the name's length in bytes
                if (_tx == null) throw new TdsError($"The {(request == 7 ? "COMMIT" : "ROLLBACK")} TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                if (request == 8 && savepoint.Length > 0) { _tx.Rollback(savepoint); break; }
                if (request == 7) _tx.Commit(); else _tx.Rollback();
                _tx = null;
                EnvChange((byte)(request == 7 ? 9 : 10), BVarByte(Array.Empty<byte>()), BVarByte(descriptor));
                break;
            case 9:                                                          // TM_SAVE_XACT
                if (_tx == null) throw new TdsError("No transaction is open.");
                _tx.Save(Encoding.Unicode.GetString(d, p + 1, d[p]));
                break;
            default: throw new TdsError($"Unsupported transaction manager request {request}.");
        }
    }

    // ---- statements ---------------------------------------------------------------------------

    void Execute(string sql, List<(string Name, object Value)> values, bool rpc)
    {
        object Value(string name) => values.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)) is var x && x.Name != null
            ? x.Value : throw new TdsError($"Must declare the scalar variable \"{name}\".");

        var exec = ExecRx.Match(sql);
        // A statement counts as a call when it starts with exec or is one bare word. Its arguments
        // bind by position to the PostgreSQL function, so SQL Server's named form (@name = value)
        // is not matched to parameter names.
        bool isExec = exec.Success && (exec.Groups[2].Length == 0 || Regex.IsMatch(sql, @"^\s*exec(ute)?\s", RegexOptions.IgnoreCase));
        // Single keywords such as begin or return run as SQL rather than being called as
        // functions.
        if (isExec && Regex.IsMatch(exec.Groups[1].Value, @"^(begin|commit|rollback|go|select|return)$", RegexOptions.IgnoreCase)) isExec = false;
        if (isExec)
        {
            var args = new List<object>();
            var text = new List<string>();
            foreach (var arg in SplitArgs(exec.Groups[2].Value))
                if (arg.StartsWith('@')) { args.Add(Value(arg)); text.Add("$" + args.Count); }
                else text.Add(Regex.Replace(arg, @"^N'", "'"));
            CallFunction(exec.Groups[1].Value, args, text, rpc);
            return;
        }
        // SET options and USE statements are acknowledged and dropped and change nothing, unlike
        // on SQL Server, where USE switches the database and SET changes the session's behaviour.
        if (IgnoredRx.IsMatch(sql)) { Done(rpc ? (byte)0xFF : (byte)0xFD, 0x0001, 0); return; }
        var identity = IdentityRx.Match(sql);
        if (identity.Success)
        {
            // PostgreSQL takes explicit ids in an identity column (generated by default) without a
            // switch; when the switch goes off, the sequence moves past the ids inserted, as SQL Server's does.
            if (identity.Groups[2].Value.Equals("off", StringComparison.OrdinalIgnoreCase)) ResetIdentity(Names(identity.Groups[1].Value, null).Trim('"'));
            Done(rpc ? (byte)0xFF : (byte)0xFD, 0x0001, 0);
            return;
        }
        var parameters = new List<object>();
        var names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Only these T-SQL forms are rewritten: the tempdb existence check and drop of a #table,
        // create table #x, primary key clauses (losing clustered/nonclustered and asc/desc), and
        // insert or delete without into or from. Anything else goes to PostgreSQL as written,
        // apart from what Names maps.
        sql = Regex.Replace(sql, @"if\s+object_id\s*\(\s*'tempdb\.\.#(\w+)'\s*\)\s+is\s+not\s+null\s+drop\s+table\s+#\w+", "drop table if exists pg_temp.$1;", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"create\s+table\s+#", "create temp table #", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @",?\s*primary\s+key\s+(?:clustered|nonclustered)?\s*\(([^)]*)\)",
            m => ", primary key (" + Regex.Replace(m.Groups[1].Value, @"\s+(asc|desc)\b", "", RegexOptions.IgnoreCase) + ")", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"^\s*insert\s+(?!into\b)", "insert into ", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"^\s*delete\s+(?!from\b)", "delete from ", RegexOptions.IgnoreCase);
        sql = Names(sql, name =>
        {
            if (!names.TryGetValue(name, out int n)) { parameters.Add(Value(name)); names[name] = n = parameters.Count; }
            return "$" + n;
        });
        RunSql(sql, parameters, rpc);
    }

    /// <summary>Outside quoted text: [name] becomes "name" (lower case, as PostgreSQL folds plain
    /// names), #temp becomes temp, N'x' becomes 'x', and @name goes through the given mapping.</summary>
    static string Names(string sql, Func<string, string> parameter)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            bool wordBefore = i > 0 && (char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_');
            if (c == '\'' || c == '"')
            {
                int end = i + 1;
                while (end < sql.Length && !(sql[end] == c && (end + 1 >= sql.Length || sql[end + 1] != c))) end += sql[end] == c ? 2 : 1;
                sb.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                i = end;
            }
            else if (c == '[')
            {
                int end = sql.IndexOf(']', i);
                while (end >= 0 && end + 1 < sql.Length && sql[end + 1] == ']') end = sql.IndexOf(']', end + 2);
                if (end < 0) end = sql.Length;
                sb.Append('"').Append(sql[(i + 1)..end].Replace("]]", "]").Replace("\"", "\"\"").ToLowerInvariant()).Append('"');
                i = end;
            }
            else if (c == '#' && !wordBefore) { }
            else if ((c == 'N' || c == 'n') && !wordBefore && i + 1 < sql.Length && sql[i + 1] == '\'') { }
            else if (c == '@' && parameter != null && !wordBefore && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
            {
                int end = i + 1;
                while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_')) end++;
                sb.Append(parameter(sql[i..end]));
                i = end - 1;
            }
            else sb.Append(c);
        }
        return sb.ToString();
    }

    static IEnumerable<string> SplitArgs(string args)
    {
        int start = 0; bool quoted = false;
        for (int i = 0; i <= args.Length; i++)
        {
            if (i < args.Length && args[i] == '\'') quoted = !quoted;
            if (i == args.Length || (args[i] == ',' && !quoted))
            {
                var arg = args[start..i].Trim();
                if (arg.Length > 0) yield return arg;
                start = i + 1;
            }
        }
    }

    /// <summary>Calls the PostgreSQL function name with the values in order (exec binds by position).</summary>
    void CallFunction(string name, List<object> args, List<string> argText, bool rpc)
    {
        name = Regex.Replace(name.Replace("[", "").Replace("]", ""), @"^dbo\.", "", RegexOptions.IgnoreCase).ToLowerInvariant();
        var own = _tx == null ? _db.BeginTransaction() : null;               // cursors live until the transaction ends
        try
        {
            var call = Query($"select * from {name}({string.Join(", ", argText)})", args);
            // A function whose only result is one refcursor column is sent as one result set per
            // cursor, and a void function sends none.
            if (call.Count == 1 && call[0].Names.Length == 1 && call[0].Kinds[0] == Kind.NVarChar && _lastTypes is ["refcursor"])
            {
                foreach (var row in call[0].Rows)
                {
                    string cursor = "\"" + ((string)row[0]).Replace("\"", "\"\"") + "\"";
                    foreach (var result in Query("fetch all from " + cursor, new())) Send(result, rpc);
                    Query("close " + cursor, new());
                }
            }
            else if (!(_lastTypes is ["void"]))
                foreach (var result in call) Send(result, rpc);
            own?.Commit();
        }
        catch { own?.Rollback(); throw; }
    }

    void RunSql(string sql, List<object> args, bool rpc)
    {
        var results = Query(sql, args, out int affected);
        foreach (var result in results) Send(result, rpc);
        if (results.Count == 0) Done(rpc ? (byte)0xFF : (byte)0xFD, (ushort)(affected >= 0 ? 0x0011 : 0x0001), Math.Max(affected, 0));
    }

    void ResetIdentity(string table)
    {
        var column = Query("select a.attname::text from pg_attribute a where a.attrelid = to_regclass($1) and a.attidentity <> ''", new() { table });
        if (column.Count == 0 || column[0].Rows.Count == 0) return;
        string col = "\"" + ((string)column[0].Rows[0][0]).Replace("\"", "\"\"") + "\"";
        Query($"select setval(pg_get_serial_sequence($1, $2), greatest(max({col}), pg_sequence_last_value(pg_get_serial_sequence($1, $2)::regclass))) from \"{table.Replace("\"", "\"\"")}\" having max({col}) is not null",
              new() { "\"" + table.Replace("\"", "\"\"") + "\"", column[0].Rows[0][0] });
    }

    string[] _lastTypes;
    List<Result> Query(string sql, List<object> args) => Query(sql, args, out _);

    List<Result> Query(string sql, List<object> args, out int affected)
    {
        using var cmd = new NpgsqlCommand(sql, _db);
        foreach (var a in args)
            cmd.Parameters.Add(new NpgsqlParameter { Value = a switch { null => DBNull.Value, byte b => (short)b, DateTimeOffset o => o.ToUniversalTime(), _ => a } });
        using var reader = cmd.ExecuteReader();
        var results = new List<Result>();
        do
        {
            if (reader.FieldCount == 0) continue;
            var types = Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName).ToArray();
            _lastTypes = types;
            var r = new Result { Names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), Scales = new byte[reader.FieldCount] };
            r.Kinds = Enumerable.Range(0, reader.FieldCount).Select(i => KindOf(reader.GetFieldType(i), types[i])).ToArray();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    if (reader.IsDBNull(i)) continue;
                    row[i] = r.Kinds[i] switch
                    {
                        Kind.DateTimeOffset => reader.GetFieldValue<DateTimeOffset>(i),
                        Kind.DateTime => reader.GetFieldValue<DateTime>(i),
                        Kind.NVarChar => reader.GetValue(i) is var v && v is string s ? s : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture),
                        _ => reader.GetValue(i),
                    };
                    // Column types come from the values read, not from a schema. A text column
                    // turns into nvarchar(max) once any value passes 4000 characters, so the same
                    // query can report different types for different data.
                    if (row[i] is string text && text.Length > 4000) r.Kinds[i] = Kind.NVarCharMax;
                    if (row[i] is decimal m) r.Scales[i] = Math.Max(r.Scales[i], m.Scale);
                }
                r.Rows.Add(row);
            }
            results.Add(r);
        } while (reader.NextResult());
        affected = reader.RecordsAffected;
        return results;
    }

    /// <summary>
    /// Any PostgreSQL type not listed here is sent to the client as nvarchar text.
    /// </summary>
    static Kind KindOf(Type t, string pgType) =>
        t == typeof(short) ? Kind.Short : t == typeof(int) ? Kind.Int : t == typeof(long) ? Kind.Long :
        t == typeof(bool) ? Kind.Bit : t == typeof(float) ? Kind.Real : t == typeof(double) ? Kind.Float :
        t == typeof(decimal) ? Kind.Decimal : t == typeof(byte[]) ? Kind.VarBinaryMax : t == typeof(Guid) ? Kind.Guid :
        t == typeof(DateOnly) ? Kind.DateTime :
        t == typeof(DateTime) ? (pgType.StartsWith("timestamp with time zone") ? Kind.DateTimeOffset : Kind.DateTime) :
        t == typeof(DateTimeOffset) ? Kind.DateTimeOffset : Kind.NVarChar;

    // ---- replies ------------------------------------------------------------------------------

    void Send(Result r, bool rpc)
    {
        using var w = W;
        w.Write((byte)0x81); w.Write((ushort)r.Names.Length);              // COLMETADATA
        for (int i = 0; i < r.Names.Length; i++)
        {
            w.Write(0u); w.Write((ushort)0x0009);                            // user type; nullable, updatable unknown
            switch (r.Kinds[i])
            {
                case Kind.Short: w.Write(new byte[] { 0x26, 2 }); break;
                case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                case Kind.Long: w.Write(new byte[] { 0x26, 8 }); break;
                case Kind.Bit: w.Write(new byte[] { 0x68, 1 }); break;
                case Kind.Real: w.Write(new byte[] { 0x6D, 4 }); break;
                case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                // Every decimal column is declared with precision 38 and the largest scale among
                // its values, where SQL Server reports the column's declared precision and scale;
                // a column holding only nulls gets scale 0.
                case Kind.Decimal: w.Write(new byte[] { 0x6A, 17, 38, r.Scales[i] }); break;
                case Kind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                case Kind.DateTimeOffset: w.Write(new byte[] { 0x2B, 7 }); break;
                case Kind.NVarChar: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
                case Kind.NVarCharMax: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                case Kind.VarBinaryMax: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                case Kind.Guid: w.Write(new byte[] { 0x24, 16 }); break;
            }
            w.Write(BVarChar(r.Names[i]));
        }
        foreach (var row in r.Rows)
        {
            w.Write((byte)0xD1);                                             // ROW
            for (int i = 0; i < row.Length; i++) WriteValue(w, r.Kinds[i], r.Scales[i], row[i]);
        }
        w.Flush();
        Done(rpc ? (byte)0xFF : (byte)0xFD, 0x0011, r.Rows.Count);
    }

    static void WriteValue(BinaryWriter w, Kind kind, byte scale, object v)
    {
        if (v == null)
        {
            if (kind == Kind.NVarChar) w.Write((ushort)0xFFFF);
            else if (kind is Kind.NVarCharMax or Kind.VarBinaryMax) w.Write(ulong.MaxValue);
            else w.Write((byte)0);
            return;
        }
        switch (kind)
        {
            case Kind.Short: w.Write((byte)2); w.Write(Convert.ToInt16(v)); break;
            case Kind.Int: w.Write((byte)4); w.Write((int)v); break;
            case Kind.Long: w.Write((byte)8); w.Write((long)v); break;
            case Kind.Bit: w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); break;
            case Kind.Real: w.Write((byte)4); w.Write((float)v); break;
            case Kind.Float: w.Write((byte)8); w.Write((double)v); break;
            case Kind.Guid: w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); break;
            case Kind.Decimal:
                var d = (decimal)v;
                int[] bits = decimal.GetBits(d);
                var mantissa = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                var magnitude = mantissa * BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
                var bytes = new byte[16];
                magnitude.ToByteArray(true, false).CopyTo(bytes, 0);
                w.Write((byte)17); w.Write(d < 0 ? (byte)0 : (byte)1); w.Write(bytes);
                break;
            case Kind.DateTime:
                var dt = (DateTime)v;
                int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                uint ticks = (uint)Math.Round(dt.TimeOfDay.Ticks * 3 / 100000.0);      // 1/300 s
                if (ticks >= 25920000) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write(ticks);
                break;
            case Kind.DateTimeOffset:
                var o = (DateTimeOffset)v;
                var utc = o.UtcDateTime;
                long time = utc.TimeOfDay.Ticks;
                int date = (utc.Date - DateTime.MinValue).Days;
                w.Write((byte)10);
                w.Write(new[] { (byte)time, (byte)(time >> 8), (byte)(time >> 16), (byte)(time >> 24), (byte)(time >> 32), (byte)date, (byte)(date >> 8), (byte)(date >> 16) });
                w.Write((short)o.Offset.TotalMinutes);
                break;
            case Kind.NVarChar:
                var s = Encoding.Unicode.GetBytes((string)v);
                w.Write((ushort)s.Length); w.Write(s);
                break;
            case Kind.NVarCharMax:
            case Kind.VarBinaryMax:
                var data = kind == Kind.VarBinaryMax ? (byte[])v : Encoding.Unicode.GetBytes((string)v);
                w.Write((ulong)data.Length);
                if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                w.Write(0);                                                  // PLP terminator
                break;
        }
    }

    void Done(byte token, ushort status, long count)
    {
        using var w = W;
        w.Write(token); w.Write(status); w.Write((ushort)0); w.Write(count);
    }

    void Error(int number, string message, byte severity)
    {
        var body = new MemoryStream();
        using (var b = new BinaryWriter(body, Encoding.Unicode, true))
        {
            b.Write(number); b.Write((byte)1); b.Write(severity);
            b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message));
            b.Write(BVarChar("")); b.Write(BVarChar("")); b.Write(1);
        }
        using var w = W;
        w.Write((byte)0xAA); w.Write((ushort)body.Length); w.Write(body.ToArray());
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        using var w = W;
        w.Write((byte)0xE3); w.Write((ushort)(1 + newValue.Length + oldValue.Length)); w.Write(type); w.Write(newValue); w.Write(oldValue);
    }

    static byte[] BVarChar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];
    static byte[] BVarByte(byte[] b) => [(byte)b.Length, .. b];

    // ---- parameter values (TYPE_INFO followed by the value) ----------------------------------

    static object ReadValue(byte[] d, ref int p)
    {
        byte type = d[p++];
        int len;
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: return (short)d[p++];
            case 0x32: return d[p++] != 0;
            case 0x34: p += 2; return BitConverter.ToInt16(d, p - 2);
            case 0x38: p += 4; return BitConverter.ToInt32(d, p - 4);
            case 0x7F: p += 8; return BitConverter.ToInt64(d, p - 8);
            case 0x3B: p += 4; return BitConverter.ToSingle(d, p - 4);
            case 0x3E: p += 8; return BitConverter.ToDouble(d, p - 8);
            case 0x3D: p += 8; return DateTimeValue(d, p - 8, 8);
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: case 0x6E:
                p++; len = d[p++]; p += len;
                if (len == 0) return null;
                int at = p - len;
                return type switch
                {
                    0x26 => len switch { 1 => (short)d[at], 2 => BitConverter.ToInt16(d, at), 4 => BitConverter.ToInt32(d, at), _ => (object)BitConverter.ToInt64(d, at) },
                    0x68 => d[at] != 0,
                    0x6D => len == 4 ? (object)BitConverter.ToSingle(d, at) : BitConverter.ToDouble(d, at),
                    0x6F => DateTimeValue(d, at, len),
                    0x24 => new Guid(d.AsSpan(at, 16)),
                    _ => len == 4 ? BitConverter.ToInt32(d, at) / 10000m : ((long)BitConverter.ToInt32(d, at) << 32 | BitConverter.ToUInt32(d, at + 4)) / 10000m,
                };
            case 0x6A: case 0x6C:
                p++; byte decimalScale = d[p + 1]; p += 2; len = d[p++]; p += len;
                if (len == 0) return null;
                var m = new byte[16];
                d.AsSpan(p - len + 1, len - 1).CopyTo(m);
                if (BitConverter.ToUInt32(m, 12) != 0) throw new TdsError("Decimal value out of range.");
                return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), d[p - len] == 0, decimalScale);
            case 0x28: case 0x29: case 0x2A: case 0x2B:
                byte timeScale = type == 0x28 ? (byte)0 : d[p++];
                len = d[p++]; p += len;
                if (len == 0) return null;
                int s = p - len, timeLength = type == 0x28 ? 0 : type == 0x2B ? len - 5 : type == 0x29 ? len : len - 3;
                long units = 0;
                for (int i = timeLength - 1; i >= 0; i--) units = units << 8 | d[s + i];
                var timeOfDay = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - timeScale));
                if (type == 0x29) return timeOfDay;
                var day = DateTime.MinValue.AddDays(d[s + timeLength] | d[s + timeLength + 1] << 8 | d[s + timeLength + 2] << 16);
                if (type == 0x28) return DateOnly.FromDateTime(day);
                if (type == 0x2A) return day + timeOfDay;
                return new DateTimeOffset(DateTime.SpecifyKind(day + timeOfDay, DateTimeKind.Utc)).ToOffset(TimeSpan.FromMinutes(BitConverter.ToInt16(d, s + len - 2)));
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                int max = BitConverter.ToUInt16(d, p); p += 2;
                bool chars = type is 0xE7 or 0xEF or 0xA7 or 0xAF;
                if (chars) p += 5;                                           // collation
                byte[] bytes;
                if (max == 0xFFFF)                                           // PLP (max types)
                {
                    ulong total = BitConverter.ToUInt64(d, p); p += 8;
                    if (total == ulong.MaxValue) return null;
                    var plp = new MemoryStream();
                    for (int chunk; (chunk = BitConverter.ToInt32(d, p)) != 0; p += chunk) { p += 4; plp.Write(d, p, chunk); }
                    p += 4;
                    bytes = plp.ToArray();
                }
                else
                {
                    len = BitConverter.ToUInt16(d, p); p += 2;
                    if (len == 0xFFFF) return null;
                    bytes = d.AsSpan(p, len).ToArray(); p += len;
                }
                // Non-Unicode text is decoded as code page 1252 whatever collation the parameter
                // carries, while SQL Server would use that collation's code page.
                return !chars ? bytes : type is 0xE7 or 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
            default: throw new TdsError($"Unsupported parameter type 0x{type:X2}.");
        }
    }

    static DateTime DateTimeValue(byte[] d, int at, int len) => len == 4
        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, at)).AddMinutes(BitConverter.ToUInt16(d, at + 2))
        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, at)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, at + 4) * 100000.0 / 3));
}
