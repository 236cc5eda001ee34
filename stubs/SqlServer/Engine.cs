// Stand-in for SQL Server for this project's tests and example: runs T-SQL batches, stored procedures and
// sp_executesql on one PostgreSQL connection and writes their results as TDS tokens (none for the startup scripts).
using System.Collections.Concurrent;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed class Var
{
    public char Kind;
    public object Value;
}

sealed class Scope
{
    public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public int Status;
    public bool Returned;
}

sealed class Engine
{
    public static readonly ConcurrentDictionary<string, Proc> Procs = new(StringComparer.OrdinalIgnoreCase);
    /// Names as the T-SQL wrote them, by their lower-case form: result columns get their case back from here.
    static readonly ConcurrentDictionary<string, string> Names = new();

    readonly NpgsqlConnection _pg;
    readonly Tds _out;
    public bool InTx;
    bool _noCount, _fmtOnly;
    int _depth, _rowCount;
    public (string Table, List<string> Cols) Bulk;
    public string ProcName;

    public Engine(NpgsqlConnection pg, Tds output) { _pg = pg; _out = output; }

    const int CmdSelect = 0xC1;

    #region Entry points

    public void RunBatch(string text)
    {
        var toks = Translator.Lex(text);
        if (_out == null) Learn(toks);
        var sc = new Scope();
        foreach (var s in Translator.Parse(toks)) { Exec(s, sc); if (sc.Returned) break; }
    }

    public void ExecuteSql(string text, Scope sc)
    {
        _depth++;
        try { foreach (var s in Translator.Parse(Translator.Lex(text))) { Exec(s, sc); if (sc.Returned) break; } }
        finally { _depth--; }
    }

    public int CallProc(string name, List<(string Name, Var Value, bool IsDefault)> args)
    {
        if (!Procs.TryGetValue(name, out var p))
            throw new TsqlError(2812, $"Could not find stored procedure '{name}'.");
        foreach (var a in args)
            if (a.Name != "" && !p.Params.Any(x => x.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
                throw new TsqlError(8145, $"{a.Name} is not a parameter for procedure {p.Name}.");
        var sc = new Scope();
        for (int i = 0; i < p.Params.Count; i++)
        {
            var q = p.Params[i];
            int at = args.FindIndex(a => a.Name.Equals(q.Name, StringComparison.OrdinalIgnoreCase));
            if (at < 0 && i < args.Count && args[i].Name == "") at = i;
            object v;
            if (at >= 0 && !args[at].IsDefault) v = args[at].Value.Value;
            else if (q.HasDefault) v = q.Default;
            else throw new TsqlError(201, $"Procedure or function '{p.Name}' expects parameter '{q.Name}', which was not supplied.");
            // Each parameter gets a new Var, so OUTPUT arguments are never written back to the
            // caller's variables. SQL Server copies an OUTPUT parameter's final value back to the
            // variable that was passed.
            sc.Vars[q.Name] = new Var { Kind = q.Kind, Value = Convert(v, q.Kind) };
        }
        bool noCount = _noCount;
        string outer = ProcName;
        _depth++;
        ProcName = p.Name;
        try { foreach (var s in p.Body) { Exec(s, sc); if (sc.Returned) break; } }
        finally { _depth--; _noCount = noCount; ProcName = outer; }
        return sc.Status;
    }

    public void Begin() { Run("BEGIN"); InTx = true; }
    /// <summary>
    /// COMMIT with no open transaction does nothing here, where SQL Server raises error 3902. There
    /// is also no nesting count, so one COMMIT ends the transaction after any number of BEGIN TRAN;
    /// in SQL Server only the outermost COMMIT commits.
    /// </summary>
    public void Commit() { if (InTx) Run("COMMIT"); InTx = false; }
    /// <summary>
    /// ROLLBACK without a transaction is silently ignored here, unlike SQL Server, which raises
    /// error 3903.
    /// </summary>
    public void Rollback() { if (InTx) Run("ROLLBACK"); InTx = false; }
    public void Reset() { Rollback(); _noCount = false; }

    /// Rows of a BULK LOAD into the table named by the last "insert bulk".
    public void BulkInsert(List<object[]> rows, List<TdsType> types)
    {
        string sql = $"INSERT INTO \"{Bulk.Table.ToLowerInvariant()}\" ({string.Join(", ", Bulk.Cols.Select(c => "\"" + c.ToLowerInvariant() + "\""))}) VALUES ("
            + string.Join(", ", Bulk.Cols.Select((c, i) => "$" + (i + 1))) + ")";
        foreach (var row in rows)
            Query(sql, row.Select((v, i) => Param(new Var { Kind = types[i].Kind, Value = v })).ToList(), _ => { });
    }

    #endregion

    #region Statements

    void Exec(Stmt s, Scope sc)
    {
        switch (s)
        {
            case BlockStmt b:
                foreach (var x in b.Body) { Exec(x, sc); if (sc.Returned) return; }
                return;
            case IfStmt f:
                if (Eval(f.Cond, sc, true) is true) Exec(f.Then, sc);
                else if (f.Else != null) Exec(f.Else, sc);
                return;
        }
        var t = ((SqlStmt)s).T;
        var w = t[0].K == 'w' ? t[0].T.ToUpperInvariant() : "";
        var w1 = t.Count > 1 && t[1].K == 'w' ? t[1].T.ToUpperInvariant() : "";
        switch (w)
        {
            case "DECLARE":
                foreach (var part in Translator.SplitCommas(t, 1, t.Count))
                {
                    int j = 1;
                    if (part[j].Is("AS")) j++;
                    var x = new Var { Kind = Translator.ReadType(part, ref j).Kind };
                    sc.Vars[part[0].T] = x;
                    if (j < part.Count && part[j].Op("=")) x.Value = Convert(Eval(part.GetRange(j + 1, part.Count - j - 1), sc), x.Kind);
                }
                return;
            case "SET":
                if (t[1].K == 'v')
                {
                    var x = Lookup(sc, t[1]);
                    x.Value = Convert(Eval(t.GetRange(3, t.Count - 3), sc), x.Kind);
                }
                else if (w1 == "NOCOUNT") _noCount = t[2].Is("ON");
                else if (w1 == "FMTONLY") _fmtOnly = t[2].Is("ON");
                return;     // other SET options mean nothing here
            case "RETURN":
                sc.Status = t.Count > 1 ? (int)Convert(Eval(t.GetRange(1, t.Count - 1), sc), 'i') : 0;
                sc.Returned = true;
                return;
            case "EXEC": case "EXECUTE": Exec(t, sc); return;
            // PRINT sends nothing to the client, where SQL Server sends an informational message,
            // and USE does not switch databases.
            case "PRINT": case "USE": case "GO": return;
            case "RAISERROR": case "THROW":
            {
                var args = t.Count > 1 && t[1].Op("(") ? Translator.SplitCommas(t, 2, Translator.Close(t, 1)) : Translator.SplitCommas(t, 1, t.Count);
                var msg = Eval(args[w == "THROW" ? 1 : 0], sc)?.ToString();
                // RAISERROR always throws, whatever its severity, while SQL Server returns only a
                // message, without an error, for severity 10 or lower. The message is used as
                // written, with no substitution of the further arguments.
                throw new TsqlError(w == "THROW" ? (int)Convert(Eval(args[0], sc), 'i') : 50000, msg) { Class = w == "THROW" ? 16 : (int)Convert(Eval(args[1], sc), 'i') };
            }
            case "BEGIN": Begin(); return;      // BEGIN TRAN
            case "COMMIT": Commit(); return;
            case "ROLLBACK": Rollback(); return;
            case "CREATE": case "ALTER":
                if (_out != null) Learn(t);
                if (w1 is "PROC" or "PROCEDURE" || w1 == "OR" && t[3].IsAny("PROC", "PROCEDURE"))
                {
                    var p = Translator.ParseProc(t);
                    Procs[p.Name] = p;
                    return;
                }
                if (w1 == "FUNCTION" || w1 == "OR") { Query(Translator.Function(t), null, null); return; }
                if (w1 is "TABLE" or "INDEX" or "UNIQUE" or "NONCLUSTERED" or "CLUSTERED")
                {
                    if (w == "ALTER" && t.Any(k => k.Is("CHECK")) && !t.Any(k => k.Is("ADD"))) return;  // ALTER TABLE .. CHECK CONSTRAINT
                    Query(Translator.Ddl(t), null, null);
                    return;
                }
                break;
            case "DROP":
                if (w1 is "PROC" or "PROCEDURE")
                {
                    int j = 2;
                    if (t[j].Is("IF")) j += 2;
                    Procs.TryRemove(Translator.ReadName(t, ref j), out _);
                    return;
                }
                break;
            case "INSERT":
                if (w1 == "BULK")
                {
                    int j = 2;
                    string table = Translator.ReadName(t, ref j);
                    var cols = Translator.SplitCommas(t, j + 1, Translator.Close(t, j)).Select(c => c[0].T).ToList();
                    Bulk = (table, cols);
                    Done(0, -1);
                    return;
                }
                break;
            case "SELECT":
                if (t.Count > 2 && t[1].K == 'v' && t[2].Op("="))
                {
                    var (vars, exprs, rest) = Translator.SelectAssign(t);
                    var q = new List<Tok> { new('w', "SELECT") };
                    for (int i = 0; i < exprs.Count; i++) { if (i > 0) q.Add(new('o', ",")); q.AddRange(exprs[i]); }
                    q.AddRange(rest);
                    var ps = new List<NpgsqlParameter>();
                    object[] last = null;
                    Query(Bind(q, sc, ps), ps, r => { while (r.Read()) { last = new object[r.FieldCount]; r.GetValues(last); } });
                    if (last != null)
                        for (int i = 0; i < vars.Count; i++) { var x = Lookup(sc, vars[i]); x.Value = Convert(last[i], x.Kind); }
                    return;
                }
                break;
        }
        RunSql(t, sc);
    }

    /// EXEC [@rc =] name [@p =] value [OUTPUT], ...
    void Exec(List<Tok> t, Scope sc)
    {
        int i = 1;
        Var rc = null;
        if (t[i].K == 'v' && t[i + 1].Op("=")) { rc = Lookup(sc, t[i]); i += 2; }
        string name = Translator.ReadName(t, ref i);
        if (name.StartsWith("sp_tablecollations", StringComparison.OrdinalIgnoreCase)) { TableCollations(t[i].T); return; }
        var args = new List<(string, Var, bool)>();
        foreach (var a in i < t.Count ? Translator.SplitCommas(t, i, t.Count) : new())
        {
            var e = a.Where(k => !k.IsAny("OUTPUT", "OUT")).ToList();
            string pn = "";
            if (e.Count > 2 && e[0].K == 'v' && e[1].Op("=")) { pn = e[0].T; e = e.GetRange(2, e.Count - 2); }
            bool isDefault = e.Count == 1 && e[0].Is("DEFAULT");
            var v = e.Count == 1 && e[0].K == 'v' ? Lookup(sc, e[0]) : new Var { Kind = 's', Value = isDefault ? null : Eval(e, sc) };
            args.Add((pn, v, isDefault));
        }
        int status = CallProc(name, args);
        if (rc != null) rc.Value = status;
    }

    /// sp_tablecollations_100 as SqlBulkCopy asks it: one row for each column of the table, no collation names.
    void TableCollations(string table)
    {
        int j = 0;
        string name = Translator.ReadName(Translator.Lex(table), ref j).ToLowerInvariant();
        var ps = new List<NpgsqlParameter> { new() { Value = name } };
        Query("SELECT attnum::int AS colid, attname::text AS name, NULL::bytea AS tds_collation_100, NULL::text AS collation_name "
            + "FROM pg_attribute WHERE attrelid = to_regclass('dbo.' || quote_ident($1)) AND attnum > 0 AND NOT attisdropped ORDER BY attnum", ps, null);
    }

    object Eval(List<Tok> expr, Scope sc, bool condition = false)
    {
        var ps = new List<NpgsqlParameter>();
        string e = Translator.ToPg(expr, v => BindVar(v, sc, ps));
        object r = null;
        Query(condition ? $"SELECT CASE WHEN {e} THEN true ELSE false END" : "SELECT " + e, ps, x => { if (x.Read()) r = x.GetValue(0); });
        return r is DBNull ? null : r;
    }

    void RunSql(List<Tok> t, Scope sc)
    {
        var ps = new List<NpgsqlParameter>();
        Query(Bind(t, sc, ps), ps, null, t: t);
    }

    string Bind(List<Tok> t, Scope sc, List<NpgsqlParameter> ps) => Translator.ToPg(t, v => BindVar(v, sc, ps));

    string BindVar(Tok v, Scope sc, List<NpgsqlParameter> ps)
    {
        switch (v.T.ToLowerInvariant())
        {
            case "@@rowcount": return _rowCount.ToString();
            case "@@trancount": return InTx ? "1" : "0";
            // @@error is always 0 here, while SQL Server gives the error number of the last
            // statement. @@trancount is only ever 0 or 1, with no nesting count, and @@servername
            // is a fixed name.
            case "@@error": return "0";
            case "@@version": return "'Microsoft SQL Server 2012 (stand-in)'";
            case "@@identity": return "lastval()";
            case "@@servername": return "'STANDIN'";
        }
        var x = Lookup(sc, v);
        ps.Add(Param(x));
        return "$" + ps.Count;
    }

    static Var Lookup(Scope sc, Tok v) =>
        sc.Vars.TryGetValue(v.T, out var x) ? x : throw new TsqlError(137, $"Must declare the scalar variable \"{v.T}\".");

    #endregion

    #region PostgreSQL

    /// A value for PostgreSQL: strings go untyped, so PostgreSQL reads them as whatever their place needs.
    public static NpgsqlParameter Param(Var x)
    {
        object v = x.Value ?? DBNull.Value;
        var t = x.Kind switch
        {
            'i' => NpgsqlDbType.Integer, 'l' => NpgsqlDbType.Bigint, 'h' => NpgsqlDbType.Smallint, 'b' => NpgsqlDbType.Boolean,
            'm' => NpgsqlDbType.Numeric, 'f' => NpgsqlDbType.Double, 'd' => NpgsqlDbType.Timestamp, 'g' => NpgsqlDbType.Uuid,
            'x' => NpgsqlDbType.Bytea, _ => NpgsqlDbType.Unknown,
        };
        if (v is string || v is DBNull && t == NpgsqlDbType.Unknown) return new NpgsqlParameter { Value = v is string ? v : DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown };
        if (v is Guid && t == NpgsqlDbType.Unknown) v = v.ToString();
        if (v is DateTime d) v = DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
        try { return new NpgsqlParameter { Value = v is DBNull ? v : Convert(v, x.Kind), NpgsqlDbType = t }; }
        catch (TsqlError) { return new NpgsqlParameter { Value = v.ToString(), NpgsqlDbType = NpgsqlDbType.Unknown }; }
    }

    void Run(string sql)
    {
        using var c = new NpgsqlCommand(sql, _pg);
        c.ExecuteNonQuery();
    }

    /// Runs one PostgreSQL statement: read hands over the reader; else rows become a result set and the count a DONE.
    /// Inside a transaction a failing statement is undone alone (a savepoint), as SQL Server does.
    void Query(string sql, List<NpgsqlParameter> ps, Action<NpgsqlDataReader> read, List<Tok> t = null)
    {
        if (InTx) Run("SAVEPOINT standin");
        for (int attempt = 0; ; attempt++)
        {
            try
            {
                using (var c = new NpgsqlCommand(sql, _pg))
                {
                    if (ps != null) foreach (var p in ps) c.Parameters.Add(p.Clone());
                    using var r = c.ExecuteReader();
                    if (read != null) read(r);
                    else if (r.FieldCount > 0) Result(r, t);
                    else
                    {
                        _rowCount = Math.Max(r.RecordsAffected, 0);
                        string w = t?[0].T.ToUpperInvariant();
                        int cmd = w switch { "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0 };
                        Done(cmd, cmd != 0 ? r.RecordsAffected : -1);
                    }
                }
                if (InTx) Run("RELEASE SAVEPOINT standin");
                return;
            }
            catch (PostgresException e)
            {
                if (InTx) Run("ROLLBACK TO SAVEPOINT standin");
                if (e.SqlState == "42P18" && attempt == 0 && ps != null)    // a parameter nothing gives a type: send it as text
                {
                    foreach (var p in ps) if (p.NpgsqlDbType == NpgsqlDbType.Unknown) p.NpgsqlDbType = NpgsqlDbType.Text;
                    continue;   // the savepoint is still there after ROLLBACK TO
                }
                if (InTx) Run("RELEASE SAVEPOINT standin");
                throw Map(e);
            }
        }
    }

    void Result(NpgsqlDataReader r, List<Tok> t)
    {
        var rows = new List<object[]>();
        // With FMTONLY ON, the statement still runs on PostgreSQL, changes included, and only its
        // rows are dropped. SQL Server runs nothing and returns only the column metadata.
        while (r.Read() && !_fmtOnly)
        {
            var row = new object[r.FieldCount];
            r.GetValues(row);
            rows.Add(row);
        }
        _rowCount = rows.Count;
        if (_out == null) return;
        var local = new Dictionary<string, string>();
        if (t != null)
            for (int i = 0; i < t.Count; i++)
                if (t[i].IsName || t[i].K == 's' && i > 0 && t[i - 1].Is("AS")) local.TryAdd(t[i].T.ToLowerInvariant(), t[i].T);
        var cols = new List<(string, TdsType)>();
        for (int i = 0; i < r.FieldCount; i++)
        {
            string n = r.GetName(i);
            n = n == "?column?" ? "" : local.TryGetValue(n, out var a) ? a : Names.TryGetValue(n, out var b) ? b : n;
            string pgType = r.GetDataTypeName(i);
            var ty = TdsType.For(r.GetFieldType(i), pgType);
            if (ty.T == 0x6A)
            {
                var m = System.Text.RegularExpressions.Regex.Match(pgType, @"\((\d+), *(\d+)\)");
                ty.Scale = m.Success ? byte.Parse(m.Groups[2].Value)
                    : (byte)rows.Select(x => x[i] is decimal d ? (decimal.GetBits(d)[3] >> 16) & 0xFF : 0).DefaultIfEmpty(0).Max();
            }
            cols.Add((n, ty));
        }
        _out.ColMetadata(cols);
        foreach (var row in rows) _out.Row(cols, row);
        Done(CmdSelect, rows.Count);
    }

    void Done(int cmd, long count)
    {
        if (_out == null) return;
        bool counted = count >= 0 && (cmd == CmdSelect || !_noCount);
        _out.Done(_depth > 0 ? 0xFF : 0xFD, 0x01 | (counted ? 0x10 : 0), cmd, counted ? count : 0);
    }

    static TsqlError Map(PostgresException e)
    {
        string table = Spell(e.TableName), msg = e.MessageText;
        return e.SqlState switch
        {
            "23505" => new TsqlError(2627, $"Violation of PRIMARY KEY constraint '{Spell(e.ConstraintName)}'. Cannot insert duplicate key in object 'dbo.{table}'. {e.Detail}"),
            "23503" => new TsqlError(547, $"The statement conflicted with the FOREIGN KEY constraint \"{e.ConstraintName}\". The conflict occurred in table \"dbo.{table}\". {e.Detail}"),
            "23502" => new TsqlError(515, $"Cannot insert the value NULL into column '{e.ColumnName}', table 'dbo.{table}'; column does not allow nulls."),
            "42P01" => new TsqlError(208, "Invalid object name: " + msg),
            "42703" => new TsqlError(207, "Invalid column name: " + msg),
            "22P02" or "22007" or "22008" => new TsqlError(245, "Conversion failed: " + msg),
            "22012" => new TsqlError(8134, "Divide by zero error encountered."),
            _ => new TsqlError(50000, msg + (e.Position > 0 ? " (at " + e.Position + " in: " + e.BatchCommand?.CommandText + ")" : "")),
        };
    }

    #endregion

    #region Values

    /// A value converted to a declared type the way SQL Server converts it.
    public static object Convert(object v, char kind)
    {
        if (v == null || v is DBNull) return null;
        var inv = CultureInfo.InvariantCulture;
        try
        {
            switch (kind)
            {
                // A datetime becomes ISO text with milliseconds, where SQL Server's default
                // conversion gives the month-name form of style 0.
                case 's':
                    return v switch
                    {
                        string s => s, bool b => b ? "1" : "0", DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", inv),
                        Guid g => g.ToString().ToUpperInvariant(), byte[] x => System.Text.Encoding.Unicode.GetString(x),
                        IFormattable f => f.ToString(null, inv), _ => v.ToString(),
                    };
                case 'i': case 'l': case 'h':
                {
                    long l = v is string s ? (s.Trim() == "" ? 0 : long.Parse(s.Trim(), inv)) : v is bool b ? (b ? 1 : 0) : (long)Math.Truncate(System.Convert.ToDecimal(v, inv));
                    return kind == 'l' ? l : kind == 'h' ? (short)l : (object)checked((int)l);
                }
                case 'b':
                    // Text that is neither a number nor true or false becomes false here, where
                    // SQL Server raises a conversion error.
                    return v is string s2 ? s2.Trim().ToLowerInvariant() is "1" or "true" : v is bool b2 ? b2 : System.Convert.ToDecimal(v, inv) != 0;
                case 'm': return v is string s3 ? decimal.Parse(s3.Trim(), NumberStyles.Float, inv) : System.Convert.ToDecimal(v, inv);
                case 'f': return v is string s4 ? (s4.Trim() == "" ? 0d : double.Parse(s4.Trim(), inv)) : System.Convert.ToDouble(v, inv);
                case 'd': return v is string s5 ? (s5.Trim() == "" ? new DateTime(1900, 1, 1) : DateTime.Parse(s5, inv)) : (DateTime)v;
                case 'g': return v is string s6 ? Guid.Parse(s6) : (Guid)v;
                case 'x': return v is string s7 ? System.Text.Encoding.Unicode.GetBytes(s7) : (byte[])v;
            }
            return v;
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
        {
            throw new TsqlError(kind == 'm' ? 8114 : 245, $"Conversion failed when converting the value '{v}' to the type of kind '{kind}'.");
        }
    }

    static string Spell(string name) => name != null && Names.TryGetValue(name, out var n) ? n : name;

    /// Remembers how the T-SQL spells its names.
    static void Learn(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
            if (t[i].IsName || t[i].K == 's' && i > 0 && t[i - 1].Is("AS")) Names.TryAdd(t[i].T.ToLowerInvariant(), t[i].T);
    }

    #endregion
}
