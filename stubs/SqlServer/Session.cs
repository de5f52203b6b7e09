// Part of the stand-in for Microsoft SQL Server (see Program.cs): one client connection with its own MariaDB connection.
// An RPC runs as CALL <proc>(...) of the MariaDB procedure of the same name (a dbo. / [dbo]. prefix, brackets and spaces around the name dropped, as SQL Server ignores trailing spaces).
// The procedure's parameters come from information_schema.PARAMETERS; the RPC's @NAME binds to p_NAME (or NAME), ignoring
// case; a parameter the caller leaves out is passed as NULL, RPC parameters the procedure lacks are ignored. Every result
// set, the summed DML row count, and OUT/INOUT parameters (as RETURNVALUE) go back. Transaction manager requests map to a
// MariaDB transaction on this connection; MariaDB errors go back as SQL errors (class 16) and the connection stays usable.
// A bulk copy (SqlBulkCopy) is answered with the target table's columns from MariaDB, and its rows go in as one parameterised
// INSERT on this connection (see BulkTarget, BulkLoad).
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Session(TcpClient client, Settings settings)
{
    sealed record Param(string Name, bool Output, TdsType Type, object Value);
    sealed record ProcParam(string Name, string Mode);

    static readonly ConcurrentDictionary<string, ProcParam[]> procCache = new(StringComparer.OrdinalIgnoreCase);
    static long lastTx;

    readonly NetworkStream stream = client.GetStream();
    TdsWriter w;
    MySqlConnection db;
    string dbName = "";
    byte[] tx;   // descriptor of the open transaction; null when none
    string bulkTable;   // table of the last 'insert bulk' batch, which the next bulk-load message fills

    public void Run()
    {
        w = new TdsWriter(stream);
        try
        {
            while (ReadMessage() is var (type, status, data))
            {
                // RESETCONNECTION (pooled connection reused): roll back what the last user left open;
                // RESETCONNECTIONSKIPTRAN (0x10) keeps the transaction.
                if ((status & 0x08) != 0 && tx != null)
                {
                    tx = null;
                    try { Exec("ROLLBACK"); } catch (MySqlException) { }
                }
                var r = new TdsReader(data);
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: if (!Login(data)) return; break;
                    case 0x03: Rpc(r); break;
                    case 0x01: Batch(r); break;
                    case 0x0E: TransactionRequest(r); break;
                    case 0x07: BulkLoad(r); break;
                    case 0x06: w.Done(0xFD, 0x20, 0, 0); w.End(); break;   // ATTENTION: all earlier replies are complete
                    default: Fail(0xFD, 0, $"message type 0x{type:X2} is not supported", ""); w.End(); break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"session ended: {e}"); }
        finally
        {
            try { if (tx != null) Exec("ROLLBACK"); } catch (Exception) { }
            db?.Dispose();
            client.Close();
        }
    }

    /// <summary>One client message, its packets joined; null when the client has closed the connection.</summary>
    (byte Type, byte Status, byte[] Data)? ReadMessage()
    {
        var header = new byte[8];
        var body = new MemoryStream();
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            int n = stream.ReadAtLeast(header, 8, throwOnEndOfStream: false);
            if (n == 0 && first) return null;
            if (n < 8) throw new EndOfStreamException();
            if (first) { type = header[0]; status = header[1]; }
            var part = new byte[((header[2] << 8) | header[3]) - 8];
            stream.ReadExactly(part);
            body.Write(part);
            if ((header[1] & 0x01) != 0) return (type, status, body.ToArray());
        }
    }

    void PreLogin()
    {
        // options VERSION, ENCRYPTION, INSTOPT, THREADID (empty), MARS; then their data. ENCRYPT_NOT_SUP: login goes in clear.
        w.Bytes([0x00, 0, 26, 0, 6, 0x01, 0, 32, 0, 1, 0x02, 0, 33, 0, 1, 0x03, 0, 34, 0, 0, 0x04, 0, 34, 0, 1, 0xFF,
                 0x10, 0x00, 0x03, 0xE8, 0x00, 0x00, 0x02, 0x00, 0x00]);
        w.End();
    }

    bool Login(byte[] d)
    {
        int packetSize = BitConverter.ToInt32(d, 8);
        string catalog = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        try
        {
            var csb = new MySqlConnectionStringBuilder(settings.MySql) { AllowUserVariables = true, GuidFormat = MySqlGuidFormat.None };
            if (catalog != "") csb.Database = catalog;
            db = new MySqlConnection(csb.ConnectionString);
            db.Open();
            dbName = db.Database;
        }
        catch (Exception e) when (e is MySqlException or ArgumentException or InvalidOperationException)
        {
            Console.Error.WriteLine($"login to database '{catalog}' failed: {e.Message}");
            Error(4060, $"Cannot open database \"{catalog}\" requested by the login. The login failed. ({e.Message})", "", 11);
            w.Done(0xFD, 0x02, 0, 0);
            w.End();
            return false;
        }
        packetSize = Math.Clamp(packetSize == 0 ? 4096 : packetSize, 512, 32767);
        if (catalog != "") EnvChange(1, catalog, "master");
        w.Bytes([0xE3, 0x08, 0x00, 0x07, 0x05, 0x09, 0x04, 0xD0, 0x00, 0x34, 0x00]);   // collation SQL_Latin1_General_CP1_CI_AS
        EnvChange(4, packetSize.ToString(), "4096");
        const string prog = "Microsoft SQL Server";
        w.U8(0xAD); w.U16(1 + 4 + 1 + prog.Length * 2 + 4);   // LOGINACK: interface, TDS 7.4, name, version 16.0.1000
        w.U8(0x01); w.Bytes([0x74, 0x00, 0x00, 0x04]); w.BVarChar(prog); w.Bytes([0x10, 0x00, 0x03, 0xE8]);
        w.Done(0xFD, 0, 0, 0);
        w.End();
        w.PacketSize = packetSize;
        return true;
    }

    void EnvChange(byte type, string newValue, string oldValue)
    {
        w.U8(0xE3); w.U16(3 + 2 * (newValue.Length + oldValue.Length));
        w.U8(type); w.BVarChar(newValue); w.BVarChar(oldValue);
    }

    void Rpc(TdsReader r)
    {
        try
        {
            r.SkipAllHeaders();
            while (r.More)
            {
                int nameLength = r.U16();
                string proc = nameLength == 0xFFFF ? null : r.Ucs(nameLength);
                int procId = proc == null ? r.U16() : 0;
                r.U16();   // option flags
                var ps = new List<Param>();
                while (r.More && r.Peek() is not (0x80 or 0xFF))
                {
                    string name = r.BVarChar();
                    bool output = (r.U8() & 0x01) != 0;
                    var type = TdsType.Read(r);
                    ps.Add(new Param(name, output, type, type.ReadValue(r)));
                }
                if (r.More) r.U8();   // batch separator: another RPC follows
                int more = r.More ? 0x01 : 0;
                if (proc != null) CallProc(proc, ps, more);
                else Fail(0xFE, more, $"procedure id {procId} is not supported", "");
            }
        }
        catch (Exception e) when (e is not IOException) { Fail(0xFE, 0, e.Message, ""); }
        w.End();
    }

    void CallProc(string rpcName, List<Param> ps, int more)
    {
        string proc = ObjectName(rpcName);
        var watch = Stopwatch.StartNew();
        try
        {
            EnsureOpen();
            var defs = ProcParams(proc);
            var cmd = new MySqlCommand { Connection = db, CommandTimeout = 0 };
            var args = new List<string>();
            var sets = new List<string>();
            var outs = new List<(int Var, Param P)>();
            for (int j = 0; j < defs.Length; j++)
            {
                var p = Match(defs[j].Name, ps, j);
                if (p != null && defs[j].Mode != "OUT") cmd.Parameters.AddWithValue("@a" + j, ToMySql(p.Value));
                if (defs[j].Mode == "IN") { args.Add(p == null ? "NULL" : "@a" + j); continue; }
                // OUT / INOUT go through a user variable, read back after the CALL
                sets.Add($"@_o{j}=" + (p != null && defs[j].Mode == "INOUT" ? "@a" + j : "NULL"));
                args.Add("@_o" + j);
                if (p is { Output: true }) outs.Add((j, p));
            }
            cmd.CommandText = (sets.Count > 0 ? "SET " + string.Join(",", sets) + "; " : "")
                + $"CALL `{proc.Replace("`", "``")}`({string.Join(",", args)})";
            var (count, results) = RunReader(cmd, 0xFF);
            RowCount(0xFF, count, results);
            var values = new object[outs.Count];
            if (outs.Count > 0)
            {
                using var outCmd = new MySqlCommand("SELECT " + string.Join(",", outs.Select(o => "@_o" + o.Var)), db);
                using var rd = outCmd.ExecuteReader();
                rd.Read();
                for (int i = 0; i < outs.Count; i++) values[i] = outs[i].P.Type.ForReturn().Coerce(rd.GetValue(i));
            }
            w.U8(0x79); w.I32(0);   // RETURNSTATUS
            for (int i = 0; i < outs.Count; i++)
            {
                var t = outs[i].P.Type.ForReturn();
                w.U8(0xAC); w.U16(ps.IndexOf(outs[i].P)); w.BVarChar(outs[i].P.Name); w.U8(0x01); w.I32(0); w.U16(0x09);
                t.WriteInfo(w); t.WriteValue(w, values[i]);
            }
            w.Done(0xFE, more, 0xE0, 0);
            Log($"{dbName} {proc}({Show(ps)}) -> {results} result sets, {count} rows affected, {watch.ElapsedMilliseconds} ms");
        }
        catch (Exception e) when (e is not IOException)
        {
            procCache.TryRemove(dbName + "." + proc, out _);
            Fail(0xFE, more, e.Message, proc, Number(e));
            Log($"{dbName} {proc}({Show(ps)}) -> error: {e.Message}");
        }
    }

    /// <summary>A SQL batch runs on MariaDB as it is, except the two batches SqlBulkCopy sends before its rows.</summary>
    void Batch(TdsReader r)
    {
        try
        {
            r.SkipAllHeaders();
            string sql = r.Ucs(r.Left / 2);
            EnsureOpen();
            if (Regex.Match(sql, @"^select @@trancount; SET FMTONLY ON select \* from (.+?) SET FMTONLY OFF exec ") is { Success: true } target)
            {
                BulkTarget(ObjectName(target.Groups[1].Value));
                Log($"{dbName} batch {sql} -> bulk copy target");
            }
            else if (Regex.Match(sql, @"^insert bulk (.+?) \(\[") is { Success: true } insert)
            {
                bulkTable = ObjectName(insert.Groups[1].Value);
                w.Done(0xFD, 0, 0, 0);
                Log($"{dbName} batch {sql} -> bulk copy into {bulkTable}");
            }
            else
            {
                var (count, results) = RunReader(new MySqlCommand(sql, db) { CommandTimeout = 0 }, 0xFD);
                RowCount(0xFD, count, results);
                w.Done(0xFD, 0, 0, 0);
                Log($"{dbName} batch {sql} -> {results} result sets, {count} rows affected");
            }
        }
        catch (Exception e) when (e is not IOException) { Fail(0xFD, 0, e.Message, "", Number(e)); }
        w.End();
    }

    /// <summary>SqlBulkCopy's first batch: the transaction count, the table's columns without rows (AUTO_INCREMENT flagged identity,
    /// which the client leaves out unless KeepIdentity) and, as sp_tablecollations_100, each column's collation.</summary>
    void BulkTarget(string table)
    {
        var cmd = new MySqlCommand($"SELECT @tc; SELECT * FROM `{table.Replace("`", "``")}` LIMIT 0; SELECT ORDINAL_POSITION colid, " +
            "COLUMN_NAME name, CAST(NULL AS BINARY(5)) tds_collation_100, COLLATION_NAME collation_100 FROM information_schema.COLUMNS " +
            "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @t ORDER BY ORDINAL_POSITION", db);
        cmd.Parameters.AddWithValue("@tc", tx == null ? 0 : 1);
        cmd.Parameters.AddWithValue("@t", table);
        RunReader(cmd, 0xFD, identity: true);
        w.U8(0x79); w.I32(0);   // RETURNSTATUS
        w.Done(0xFE, 0, 0xE0, 0);
    }

    /// <summary>A bulk-load message (COLMETADATA, ROWs, DONE): its rows go into the table of the last 'insert bulk' as one INSERT.</summary>
    void BulkLoad(TdsReader r)
    {
        try
        {
            EnsureOpen();
            r.U8();   // COLMETADATA
            var cols = new (TdsType Type, string Name)[r.U16()];
            for (int i = 0; i < cols.Length; i++)
            {
                r.Skip(6);   // user type, flags
                cols[i] = (TdsType.Read(r), r.BVarChar());
            }
            using var cmd = new MySqlCommand { Connection = db, CommandTimeout = 0 };
            var rows = new List<string>();
            while (r.U8() == 0xD1)   // ROW, until DONE
            {
                var ps = new string[cols.Length];
                for (int i = 0; i < cols.Length; i++)
                {
                    ps[i] = $"@r{rows.Count}_{i}";
                    cmd.Parameters.AddWithValue(ps[i], ToMySql(cols[i].Type.ReadValue(r)));
                }
                rows.Add($"({string.Join(",", ps)})");
            }
            cmd.CommandText = $"INSERT INTO `{bulkTable.Replace("`", "``")}` ({string.Join(",", cols.Select(c => $"`{c.Name.Replace("`", "``")}`"))}) "
                + "VALUES " + string.Join(",", rows);
            if (rows.Count > 0) cmd.ExecuteNonQuery();
            w.Done(0xFD, 0x10, 0, rows.Count);
            Log($"{dbName} bulk load into {bulkTable} -> {rows.Count} rows");
        }
        catch (Exception e) when (e is not IOException) { Fail(0xFD, 0, e.Message, "", Number(e)); }
        w.End();
    }

    void TransactionRequest(TdsReader r)
    {
        try
        {
            r.SkipAllHeaders();
            EnsureOpen();
            int request = r.U16();
            switch (request)
            {
                case 0:   // TM_GET_DTC_ADDRESS: there is no DTC; one row with an empty address
                    w.U8(0x81); w.U16(1); w.I32(0); w.U16(0x09); w.U8(TdsType.BigVarBin); w.U16(8000); w.BVarChar("");
                    w.U8(0xD1); w.U16(0);
                    w.Done(0xFD, 0x11, 0xC1, 1);
                    break;
                case 5: Begin(r.U8()); break;   // TM_BEGIN_XACT: isolation level, name
                case 7:   // TM_COMMIT_XACT: name, flags (0x01: begin a new transaction: isolation, name)
                    {
                        r.BVarChar();
                        bool again = r.More && (r.U8() & 0x01) != 0;
                        Exec("COMMIT");
                        EndTransaction(9);
                        if (again) Begin(r.U8());
                        break;
                    }
                case 8:   // TM_ROLLBACK_XACT: name (a savepoint when given), flags as for commit
                    {
                        string savepoint = r.BVarChar();
                        bool again = r.More && (r.U8() & 0x01) != 0;
                        if (savepoint != "") { Exec($"ROLLBACK TO SAVEPOINT `{savepoint.Replace("`", "``")}`"); break; }
                        Exec("ROLLBACK");
                        EndTransaction(10);
                        if (again) Begin(r.U8());
                        break;
                    }
                case 9: Exec($"SAVEPOINT `{r.BVarChar().Replace("`", "``")}`"); break;   // TM_SAVE_XACT
                default: throw new NotSupportedException($"transaction request {request} is not supported");
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) when (e is not IOException) { Fail(0xFD, 0, e.Message, "", Number(e)); }
        w.End();
    }

    void Begin(byte isolation)
    {
        string level = isolation switch { 1 => "READ UNCOMMITTED", 2 => "READ COMMITTED", 3 or 5 => "REPEATABLE READ", 4 => "SERIALIZABLE", _ => null };
        if (level != null) Exec("SET TRANSACTION ISOLATION LEVEL " + level);
        Exec("START TRANSACTION");
        tx = BitConverter.GetBytes(Interlocked.Increment(ref lastTx));
        w.U8(0xE3); w.U16(11); w.U8(8); w.U8(8); w.Bytes(tx); w.U8(0);   // ENVCHANGE begin: new descriptor
    }

    void EndTransaction(byte type)
    {
        var old = tx ?? new byte[8];
        tx = null;
        w.U8(0xE3); w.U16(11); w.U8(type); w.U8(0); w.U8(8); w.Bytes(old);   // ENVCHANGE commit (9) / rollback (10)
    }

    /// <summary>Sends every result set of the command; returns MariaDB's summed DML row count and the number of result sets.</summary>
    (long Count, int Results) RunReader(MySqlCommand cmd, byte doneToken, bool identity = false)
    {
        using (cmd)
        using (var rd = cmd.ExecuteReader())
        {
            int results = 0;
            do
            {
                if (rd.FieldCount == 0) continue;
                var schema = rd.GetColumnSchema();
                var rows = new List<object[]>();
                while (rd.Read())
                {
                    var row = new object[rd.FieldCount];
                    rd.GetValues(row);
                    rows.Add(row);
                }
                var types = new TdsType[rd.FieldCount];
                for (int i = 0; i < types.Length; i++) types[i] = TdsType.ForColumn(schema[i], rd.GetFieldType(i), rows, i);
                w.U8(0x81); w.U16(types.Length);   // COLMETADATA
                for (int i = 0; i < types.Length; i++)
                {
                    w.I32(0); w.U16(identity && schema[i].IsAutoIncrement == true ? 0x19 : 0x09); types[i].WriteInfo(w);
                    string name = schema[i].ColumnName;
                    w.BVarChar(name.Length > 128 ? name[..128] : name);
                }
                foreach (var row in rows)
                {
                    w.U8(0xD1);
                    for (int i = 0; i < types.Length; i++) types[i].WriteValue(w, row[i]);
                }
                w.Done(doneToken, 0x11, 0xC1, rows.Count);
                results++;
            } while (rd.NextResult());
            return (rd.RecordsAffected, results);
        }
    }

    /// <summary>The DML row count, when there was DML (or nothing else): ExecuteNonQuery adds it up; else it gives -1.</summary>
    void RowCount(byte doneToken, long count, int results)
    {
        if (count > 0 || (count == 0 && results == 0)) w.Done(doneToken, 0x11, 0xC5, count);
    }

    void Fail(byte doneToken, int more, string message, string proc, int number = 50000)
    {
        Error(number, message, proc, 16);
        w.Done(doneToken, 0x02 | more, 0, 0);
    }

    void Error(int number, string message, string proc, byte severity)
    {
        const string server = "standin";
        if (message.Length > 4000) message = message[..4000];
        if (proc.Length > 128) proc = proc[..128];
        w.U8(0xAA); w.U16(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 2 * proc.Length + 4);
        w.I32(number); w.U8(1); w.U8(severity); w.USVarChar(message); w.BVarChar(server); w.BVarChar(proc); w.I32(1);
    }

    static int Number(Exception e) => e is MySqlException { Number: not 0 } m ? m.Number : 50000;

    ProcParam[] ProcParams(string proc) => procCache.GetOrAdd(dbName + "." + proc, _ =>
    {
        using var cmd = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
            "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @p AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", db);
        cmd.Parameters.AddWithValue("@p", proc);
        using var rd = cmd.ExecuteReader();
        var list = new List<ProcParam>();
        while (rd.Read()) list.Add(new ProcParam(rd.GetString(0), rd.GetString(1)));
        return list.ToArray();
    });

    /// <summary>The RPC parameter for a procedure parameter: @NAME for p_NAME, else @NAME for NAME, else by position when unnamed
    /// (spaces around an RPC parameter name are dropped, as SQL Server ignores trailing spaces).</summary>
    static Param Match(string procParam, List<Param> ps, int position)
    {
        static string Bare(Param p) => p.Name.Trim().TrimStart('@');
        return ps.FirstOrDefault(p => Bare(p) != "" && procParam.Equals("p_" + Bare(p), StringComparison.OrdinalIgnoreCase))
            ?? ps.FirstOrDefault(p => Bare(p) != "" && procParam.Equals(Bare(p), StringComparison.OrdinalIgnoreCase))
            ?? (position < ps.Count && Bare(ps[position]) == "" ? ps[position] : null);
    }

    /// <summary>The object of a name as the client sends it ([schema].[name], schema.name or name): a procedure's or a table's.</summary>
    static string ObjectName(string name) => name.Trim().Split('.')[^1].Trim('[', ']', ' ');

    static object ToMySql(object v) => v is Guid g ? g.ToString() : v;

    void EnsureOpen()
    {
        if (db.State == ConnectionState.Open) return;
        tx = null;
        db.Close();
        db.Open();
    }

    void Exec(string sql)
    {
        using var cmd = new MySqlCommand(sql, db);
        cmd.ExecuteNonQuery();
    }

    void Log(string line)
    {
        if (settings.Verbose) Console.Error.WriteLine(line.Length > 500 ? line[..500] + "..." : line);
    }

    static string Show(List<Param> ps) => string.Join(", ", ps.Select(p => $"{p.Name}={(p.Value is DBNull ? "NULL" : p.Value)}"));
}
