// Stand-in for SQL Server for this project's tests and example: one client connection, from PRELOGIN and LOGIN7 to
// SQL batches, RPC calls (procedures, sp_executesql), transaction requests, bulk loads and attentions.
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn;

sealed class Session
{
    readonly TcpClient _client;
    readonly Tds _io;
    NpgsqlConnection _pg;
    Engine _eng;
    static long s_tx;
    /// SQLSERVER_TRACE set: every batch and call is written to standard error.
    static readonly bool s_trace = Environment.GetEnvironmentVariable("SQLSERVER_TRACE") != null;
    byte[] _tx = new byte[8];

    public Session(TcpClient c)
    {
        _client = c;
        _io = new Tds(new BufferedStream(c.GetStream()));
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var m = _io.Read(out byte type, out byte status);
                if (m == null) break;
                if ((status & 0x18) != 0) _eng?.Reset();    // a pooled connection handed out again
                switch (type)
                {
                    case 18: _io.Prelogin(); break;
                    case 16: Login(m); break;
                    case 1: Batch(m); break;
                    case 3: Rpc(m); break;
                    case 14: Transaction(m); break;
                    case 7: BulkLoad(m); break;
                    case 6: _io.Done(0xFD, 0x20, 0, 0); _io.Send(); break;
                }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("session: " + e); }
        finally
        {
            _pg?.Dispose();
            _client.Dispose();
        }
    }

    void Login(byte[] m)
    {
        uint version = BitConverter.ToUInt32(m, 4);
        int size = BitConverter.ToInt32(m, 8);
        int at = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
        string db = len > 0 ? Encoding.Unicode.GetString(m, at, len * 2) : "master";
        // The database named at login only goes to LoginAck; every session uses the same pelbero
        // database and never checks the user name or password, unlike SQL Server.
        _pg = new NpgsqlConnection(Program.ConnectionString);
        _pg.Open();
        _eng = new Engine(_pg, _io);
        _io.PacketSize = size is >= 512 and <= 32767 ? size : 4096;
        _io.LoginAck(db, version >= 0x74000000 ? 0x74000004u : 0x730B0003u);
        _io.Send();
    }

    /// Runs a request; its error becomes an ERROR token and a DONE with the error flag.
    void Guard(Action a, int doneToken)
    {
        try { a(); }
        catch (Exception e)
        {
            var t = e as TsqlError ?? new TsqlError(50000, "Stand-in: " + e.Message);
            if (t.Number == 50000 && e is not TsqlError) Console.Error.WriteLine(e);
            _io.Error(t.Number, t.Class, t.Message, _eng.ProcName);
            _io.Done(doneToken, 0x02 | 0x01, 0, 0);
        }
    }

    void Batch(byte[] m)
    {
        var r = new Rd(m);
        r.SkipHeaders();
        string text = Encoding.Unicode.GetString(m, r.P, m.Length - r.P);
        if (s_trace) Console.Error.WriteLine("batch: " + text);
        Guard(() => _eng.RunBatch(text), 0xFD);
        _io.Done(0xFD, 0, 0, 0);
        _io.Send();
    }

    void Rpc(byte[] m)
    {
        var r = new Rd(m);
        r.SkipHeaders();
        while (!r.End)
        {
            int n = r.U16();
            // Of the procedure IDs SQL Server accepts instead of a name, only 10, sp_executesql,
            // is known here; others, such as sp_prepare or sp_execute, become the name
            // unsupported.
            string name = n == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "unsupported") : r.Ucs2(n);
            r.U16();
            var args = new List<(string Name, Var Value, bool IsDefault)>();
            while (!r.End && r.B[r.P] is not (0x80 or 0xFF or 0xFE))
            {
                string pn = r.BVarchar();
                byte st = r.U8();
                var t = TdsType.Read(r);
                object v = t.Value(r);
                args.Add((pn, new Var { Kind = t.Kind, Value = v is DBNull ? null : v }, (st & 2) != 0));
            }
            if (!r.End) r.P++;
            int status = 0;
            if (s_trace) Console.Error.WriteLine($"rpc {name}: " + string.Join(", ", args.Select(a => Clip($"{a.Name}={a.Value.Value}"))));
            Guard(() =>
            {
                int i = 0;
                string proc = Translator.ReadName(Translator.Lex(name), ref i);
                if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    var sc = new Scope();
                    // The second argument, the parameter declarations, is skipped, so declared
                    // names and types are never checked against the passed values.
                    foreach (var a in args.Skip(2)) sc.Vars[a.Name] = a.Value;
                    _eng.ExecuteSql((string)args[0].Value.Value, sc);
                }
                else status = _eng.CallProc(proc, args);
                _io.ReturnStatus(status);
            }, 0xFE);
            _io.Done(0xFE, r.End ? 0 : 1, 0, 0);
        }
        _io.Send();
    }

    static string Clip(string s) => s.Length > 300 ? s[..300] + "..." : s;

    void Transaction(byte[] m)
    {
        var r = new Rd(m);
        r.SkipHeaders();
        int request = r.U16();
        Guard(() =>
        {
            switch (request)
            {
                case 5:     // begin
                    _eng.Begin();
                    _tx = BitConverter.GetBytes(Interlocked.Increment(ref s_tx));
                    _io.EnvChange(8, _tx, Array.Empty<byte>());
                    break;
                case 7:     // commit
                    _eng.Commit();
                    _io.EnvChange(9, Array.Empty<byte>(), _tx);
                    break;
                case 8:     // rollback
                    _eng.Rollback();
                    _io.EnvChange(10, Array.Empty<byte>(), _tx);
                    break;
                // Only begin, commit and rollback are handled; other requests, such as save
                // points, get error 50000 instead.
                default: throw new TsqlError(50000, $"The stand-in does not support transaction request {request}.");
            }
        }, 0xFD);
        _io.Done(0xFD, 0, 0, 0);
        _io.Send();
    }

    void BulkLoad(byte[] m)
    {
        var r = new Rd(m);
        var types = new List<TdsType>();
        var rows = new List<object[]>();
        while (!r.End)
        {
            byte token = r.U8();
            if (token == 0x81)
            {
                int n = r.U16();
                for (int i = 0; i < n; i++)
                {
                    r.P += 6;
                    var t = TdsType.Read(r);
                    if (t.T is 0x63 or 0x23 or 0x22) r.Ucs2(r.U16());
                    r.BVarchar();
                    types.Add(t);
                }
            }
            else if (token == 0xD1) rows.Add(types.Select(t => t.Value(r)).ToArray());
            else break;
        }
        Guard(() => _eng.BulkInsert(rows, types), 0xFD);
        _io.Done(0xFD, 0x10, 0, rows.Count);
        _io.Send();
    }
}
