// Stand-in for SQL Server for this project's tests and example: turns the T-SQL this project sends into PostgreSQL.
//
// The text is split into tokens. Statements end at ';' or where the next statement's first keyword starts (SELECT,
// INSERT, UPDATE, DELETE, SET, IF, BEGIN, END, ELSE, DECLARE, RETURN, EXEC, ...), so procedure bodies need no ';'.
// IF/ELSE and BEGIN/END build a small tree that Engine runs; every other statement is translated token by token
// (Rewrite) and sent to PostgreSQL, with its @variables as parameters. Tables live in schema dbo, T-SQL's missing
// functions in schema tsql (Prelude); nvarchar/varchar/char become citext, so text compares without case like SQL
// Server's default collation. Unquoted names fold to lower case in PostgreSQL, [names] are sent lower case too.
// To teach it more T-SQL: add a function to Prelude, an entry to Functions or Types, or a case to Rewrite.
using System.Text;

namespace SqlServerStandIn;

sealed class Tok
{
    public char K;      // w word, q [quoted] name, v @variable, s 'string', n number, o operator, p PostgreSQL text
    public string T;
    public Tok(char k, string t) { K = k; T = t; }
    public bool Is(string w) => K == 'w' && string.Equals(T, w, StringComparison.OrdinalIgnoreCase);
    public bool IsAny(params string[] ws) => K == 'w' && ws.Any(w => string.Equals(T, w, StringComparison.OrdinalIgnoreCase));
    public bool Op(string o) => K == 'o' && T == o;
    public bool IsName => K == 'w' || K == 'q';
    public override string ToString() => T;
}

abstract class Stmt { }
sealed class SqlStmt : Stmt { public List<Tok> T; }
sealed class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
sealed class BlockStmt : Stmt { public List<Stmt> Body = new(); }

sealed class ProcParam { public string Name; public string Pg; public char Kind; public bool HasDefault; public object Default; }
sealed class Proc { public string Name; public List<ProcParam> Params = new(); public List<Stmt> Body; }

static class Translator
{
    /// Runs once in a new database: what T-SQL has and PostgreSQL lacks.
    public const string Prelude = """
        CREATE EXTENSION citext;
        CREATE SCHEMA dbo;
        CREATE SCHEMA tsql;
        UPDATE pg_cast SET castcontext = 'i' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
        CREATE FUNCTION tsql.plus(text, text) RETURNS citext LANGUAGE sql IMMUTABLE STRICT AS 'select ($1 || $2)::citext';
        CREATE OPERATOR tsql.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql.plus);
        CREATE FUNCTION tsql.getdate() RETURNS timestamp LANGUAGE sql AS 'select localtimestamp';
        CREATE FUNCTION tsql.getutcdate() RETURNS timestamp LANGUAGE sql AS 'select now() at time zone ''utc''';
        CREATE FUNCTION tsql.newid() RETURNS uuid LANGUAGE sql AS 'select gen_random_uuid()';
        CREATE FUNCTION tsql.len(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'select length(rtrim($1))';
        CREATE FUNCTION tsql.charindex(text, text, int DEFAULT 1) RETURNS int LANGUAGE sql IMMUTABLE AS
          'select coalesce(nullif(strpos(lower(substr($2, greatest($3, 1))), lower($1)), 0) + greatest($3, 1) - 1, 0)';
        CREATE FUNCTION tsql.unit(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$select case lower($1)
          when 'yy' then 'year' when 'yyyy' then 'year' when 'qq' then 'quarter' when 'q' then 'quarter'
          when 'mm' then 'month' when 'm' then 'month' when 'dd' then 'day' when 'd' then 'day'
          when 'dy' then 'doy' when 'y' then 'doy' when 'dayofyear' then 'doy' when 'dw' then 'dow' when 'weekday' then 'dow'
          when 'wk' then 'week' when 'ww' then 'week' when 'hh' then 'hour' when 'mi' then 'minute' when 'n' then 'minute'
          when 'ss' then 'second' when 's' then 'second' when 'ms' then 'millisecond' else lower($1) end$$;
        CREATE FUNCTION tsql.datepart(text, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS
          $$select case tsql.unit($1) when 'dow' then date_part('dow', $2)::int + 1 else floor(date_part(tsql.unit($1), $2))::int end$$;
        CREATE FUNCTION tsql.dateadd(text, float8, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS
          $$select $3 + trunc($2) * case tsql.unit($1) when 'quarter' then interval '3 month' when 'doy' then interval '1 day'
            when 'dow' then interval '1 day' else ('1 ' || tsql.unit($1))::interval end$$;
        CREATE FUNCTION tsql.datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$select case tsql.unit($1)
          when 'year' then date_part('year', $3) - date_part('year', $2)
          when 'quarter' then (date_part('year', $3) - date_part('year', $2)) * 4 + date_part('quarter', $3) - date_part('quarter', $2)
          when 'month' then (date_part('year', $3) - date_part('year', $2)) * 12 + date_part('month', $3) - date_part('month', $2)
          when 'week' then (date_trunc('week', $3 + interval '1 day')::date - date_trunc('week', $2 + interval '1 day')::date) / 7
          when 'hour' then floor(date_part('epoch', date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)
          when 'minute' then floor(date_part('epoch', date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)
          when 'second' then floor(date_part('epoch', date_trunc('second', $3) - date_trunc('second', $2)))
          else $3::date - $2::date end::int$$;
        CREATE FUNCTION tsql.serverproperty(text) RETURNS text LANGUAGE sql AS $$select case lower($1)
          when 'engineedition' then '3' when 'edition' then 'Developer Edition' when 'productversion' then '11.0.2100.60'
          when 'productlevel' then 'RTM' when 'collation' then 'SQL_Latin1_General_CP1_CI_AS' else null end$$;
        CREATE FUNCTION tsql.object_id(text, text DEFAULT null) RETURNS int LANGUAGE sql AS
          $$select coalesce(to_regclass(lower(replace(replace($1, '[', ''), ']', '')))::oid,
            (select min(p.oid) from pg_proc p where p.proname = lower(regexp_replace(replace(replace($1, '[', ''), ']', ''), '^.*\.', ''))))::int$$;
        CREATE FUNCTION tsql.db_name() RETURNS text LANGUAGE sql AS 'select ''PelbeRo''';
        CREATE VIEW tsql.tables AS SELECT table_catalog::citext, table_schema::citext, table_name::citext,
          case table_type when 'BASE TABLE' then 'BASE TABLE' else 'VIEW' end::citext AS table_type
          FROM information_schema.tables WHERE table_schema = 'dbo';
        CREATE VIEW tsql.columns AS SELECT table_catalog::citext, table_schema::citext, table_name::citext, column_name::citext,
          ordinal_position::int, column_default::citext, is_nullable::citext, data_type::citext,
          character_maximum_length::int, numeric_precision::int, numeric_scale::int
          FROM information_schema.columns WHERE table_schema = 'dbo';
        CREATE VIEW tsql.routines AS SELECT specific_name::citext, routine_schema::citext, routine_name::citext, routine_type::citext
          FROM information_schema.routines WHERE routine_schema = 'dbo';
        """;

    /// T-SQL functions that PostgreSQL knows under another name (the rest of T-SQL's are in Prelude).
    static readonly Dictionary<string, string> Functions = new(StringComparer.OrdinalIgnoreCase)
    {
        ["isnull"] = "coalesce", ["sysdatetime"] = "tsql.getdate", ["scope_identity"] = "lastval", ["ceiling"] = "ceil",
    };

    /// SQL Server type name -> PostgreSQL type and the kind of value (s string, i int, l bigint, h smallint, b bit,
    /// m decimal, f float, d datetime, g guid, x binary).
    public static readonly Dictionary<string, (string Pg, char Kind)> Types = new(StringComparer.OrdinalIgnoreCase)
    {
        ["nvarchar"] = ("citext", 's'), ["varchar"] = ("citext", 's'), ["nchar"] = ("citext", 's'), ["char"] = ("citext", 's'),
        ["ntext"] = ("citext", 's'), ["text"] = ("citext", 's'), ["sysname"] = ("citext", 's'), ["xml"] = ("citext", 's'),
        ["int"] = ("integer", 'i'), ["integer"] = ("integer", 'i'), ["bigint"] = ("bigint", 'l'), ["smallint"] = ("smallint", 'h'),
        ["tinyint"] = ("smallint", 'h'), ["bit"] = ("boolean", 'b'), ["decimal"] = ("numeric", 'm'), ["numeric"] = ("numeric", 'm'),
        ["money"] = ("numeric(19,4)", 'm'), ["smallmoney"] = ("numeric(10,4)", 'm'), ["float"] = ("float8", 'f'), ["real"] = ("real", 'f'),
        ["datetime"] = ("timestamp", 'd'), ["datetime2"] = ("timestamp", 'd'), ["smalldatetime"] = ("timestamp", 'd'), ["date"] = ("date", 'd'),
        ["uniqueidentifier"] = ("uuid", 'g'), ["varbinary"] = ("bytea", 'x'), ["binary"] = ("bytea", 'x'), ["image"] = ("bytea", 'x'),
        ["rowversion"] = ("bytea", 'x'), ["timestamp"] = ("bytea", 'x'), ["sql_variant"] = ("text", 's'),
    };

    /// Words that PostgreSQL reserves and SQL Server doesn't: sent quoted when the T-SQL uses them as names.
    static readonly HashSet<string> PgReserved = new(StringComparer.OrdinalIgnoreCase)
        { "limit", "offset", "window", "analyse", "analyze", "array", "both", "leading", "trailing", "only", "placing", "returning",
          "symmetric", "asymmetric", "variadic", "lateral", "do" };

    static readonly HashSet<string> Starters = new(StringComparer.OrdinalIgnoreCase)
        { "IF", "ELSE", "BEGIN", "END", "DECLARE", "SET", "RETURN", "EXEC", "EXECUTE", "PRINT", "RAISERROR", "THROW", "WHILE",
          "CREATE", "ALTER", "DROP", "TRUNCATE", "COMMIT", "ROLLBACK", "USE", "INSERT", "UPDATE", "DELETE", "SELECT", "MERGE", "GO" };

    #region Tokens and statements

    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c == '\'' || c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : c;
                var sb = new StringBuilder();
                for (i++; i < n; i++)
                {
                    if (s[i] != close) sb.Append(s[i]);
                    else if (i + 1 < n && s[i + 1] == close) sb.Append(s[++i]);
                    else break;
                }
                i++;
                r.Add(new Tok(c == '\'' ? 's' : 'q', sb.ToString()));
                continue;
            }
            int st = i;
            if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                for (i += 2; i < n && Uri.IsHexDigit(s[i]); i++) { }
                r.Add(new Tok('p', "'\\x" + s.Substring(st + 2, i - st - 2) + "'::bytea"));
                continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                r.Add(new Tok(c == '@' ? 'v' : 'w', s.Substring(st, i - st)));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    for (i += 2; i < n && char.IsDigit(s[i]); i++) { }
                r.Add(new Tok('n', s.Substring(st, i - st)));
                continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two is "<>" or "<=" or ">=" or "!=" or "!<" or "!>" or "||" or "::") { r.Add(new Tok('o', two)); i += 2; continue; }
            r.Add(new Tok('o', c.ToString()));
            i++;
        }
        return r;
    }

    public static List<Stmt> Parse(List<Tok> t)
    {
        var r = new List<Stmt>();
        int i = 0;
        while (i < t.Count)
        {
            var s = ParseOne(t, ref i);
            if (s != null) r.Add(s);
        }
        return r;
    }

    static Stmt ParseOne(List<Tok> t, ref int i)
    {
        while (i < t.Count && t[i].Op(";")) i++;
        if (i >= t.Count) return null;
        if (t[i].Is("IF"))
        {
            i++;
            var s = new IfStmt { Cond = Read(t, ref i, true) };
            s.Then = ParseOne(t, ref i);
            int j = i;
            while (j < t.Count && t[j].Op(";")) j++;
            if (j < t.Count && t[j].Is("ELSE")) { i = j + 1; s.Else = ParseOne(t, ref i); }
            return s;
        }
        if (t[i].Is("BEGIN") && !(i + 1 < t.Count && t[i + 1].IsAny("TRAN", "TRANSACTION", "DISTRIBUTED")))
        {
            var b = new BlockStmt();
            for (i++; i < t.Count && !t[i].Is("END");)
            {
                var s = ParseOne(t, ref i);
                if (s != null) b.Body.Add(s);
                while (i < t.Count && t[i].Op(";")) i++;
            }
            i++;
            return b;
        }
        if (t[i].IsAny("CREATE", "ALTER") && i + 1 < t.Count && t[i + 1].IsAny("PROC", "PROCEDURE", "FUNCTION", "OR"))
        {
            var all = t.GetRange(i, t.Count - i);
            i = t.Count;
            return new SqlStmt { T = all };
        }
        return new SqlStmt { T = Read(t, ref i, false) };
    }

    /// One statement (or an IF condition): up to ';' or the keyword that starts the next statement.
    static List<Tok> Read(List<Tok> t, ref int i, bool cond)
    {
        var r = new List<Tok>();
        int depth = 0, cases = 0;
        bool seenSet = false, seenSelect = false;
        string first = cond ? "IF" : t[i].T.ToUpperInvariant();
        for (; i < t.Count; i++)
        {
            var k = t[i];
            if (depth == 0 && k.Op(";")) { i++; break; }
            if (depth == 0 && cases == 0 && (r.Count > 0 || cond) && k.K == 'w' && Starters.Contains(k.T))
            {
                var prev = r.Count > 0 ? r[^1] : null;
                var next = i + 1 < t.Count ? t[i + 1] : null;
                string w = k.T.ToUpperInvariant();
                bool go = cond || w switch
                {
                    "SELECT" => !(prev != null && prev.IsAny("UNION", "ALL", "EXCEPT", "INTERSECT") || first == "INSERT" && !seenSelect),
                    "SET" => !(first == "UPDATE" && !seenSet || prev != null && prev.IsAny("DELETE", "UPDATE")),
                    "INSERT" or "UPDATE" or "DELETE" => !(prev != null && prev.Is("ON")),
                    "IF" => !(prev != null && prev.IsAny("TABLE", "PROCEDURE", "PROC", "FUNCTION", "VIEW", "INDEX", "SCHEMA")),
                    "ALTER" or "DROP" => !(next != null && next.IsAny("COLUMN", "CONSTRAINT")),
                    _ => true,
                };
                if (go) break;
                if (w == "SET") seenSet = true;
                if (w == "SELECT") seenSelect = true;
            }
            if (k.Op("(")) depth++;
            else if (k.Op(")")) depth--;
            else if (k.Is("CASE")) cases++;
            else if (k.Is("END") && cases > 0) cases--;
            else if (depth == 0 && k.Is("VALUES")) seenSelect = true;
            r.Add(k);
        }
        if (r.Count == 0 && !cond && i < t.Count) r.Add(t[i++]);  // a stray keyword: let it fail as a statement
        return r;
    }

    /// Index of the ')' that closes the '(' at t[open].
    public static int Close(List<Tok> t, int open)
    {
        int d = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].Op("(")) d++;
            else if (t[i].Op(")") && --d == 0) return i;
        }
        throw new TsqlError(102, "Incorrect syntax: missing ')'.");
    }

    /// Splits t[a..b) at the commas outside parentheses.
    public static List<List<Tok>> SplitCommas(List<Tok> t, int a, int b)
    {
        var r = new List<List<Tok>> { new() };
        int d = 0;
        for (int i = a; i < b; i++)
        {
            if (t[i].Op("(")) d++;
            else if (t[i].Op(")")) d--;
            if (d == 0 && t[i].Op(",")) r.Add(new());
            else r[^1].Add(t[i]);
        }
        return r;
    }

    /// A dotted name starting at t[i] ([db].[dbo].[Name], dbo.Name, ..Name): its last part.
    public static string ReadName(List<Tok> t, ref int i)
    {
        string name = null;
        while (i < t.Count && (t[i].IsName || t[i].Op(".")))
        {
            if (t[i].IsName) { if (name != null && !t[i - 1].Op(".")) break; name = t[i].T; }
            i++;
        }
        return name;
    }

    /// A SQL Server type at t[i] (nvarchar(50), decimal(10,2), [int], ...).
    public static (string Pg, char Kind) ReadType(List<Tok> t, ref int i)
    {
        string name = t[i].T;
        if (i + 2 < t.Count && t[i + 1].Op(".")) name = t[i += 2].T;  // sys.sysname
        i++;
        string args = null;
        if (i < t.Count && t[i].Op("("))
        {
            int c = Close(t, i);
            args = string.Concat(t.GetRange(i, c - i + 1).Select(x => x.T));
            i = c + 1;
        }
        // Types maps tinyint to smallint, which takes negatives and values above 255 that SQL
        // Server refuses, and rowversion or timestamp to a plain bytea that nothing fills on
        // update, unlike SQL Server, which sets it on each change.
        if (!Types.TryGetValue(name, out var ty)) throw new TsqlError(2715, $"Column, parameter, or variable: Cannot find data type {name}.");
        // Length arguments such as nvarchar(50) are dropped, so text columns and variables take
        // any length, whereas SQL Server rejects or truncates longer values; only numeric keeps
        // its precision and scale.
        return ty.Kind == 'm' && args != null && ty.Pg == "numeric" ? ("numeric" + args, 'm') : ty;
    }

    #endregion

    #region Translation

    /// PostgreSQL text for one statement; vars gives the text for each @variable.
    public static string ToPg(List<Tok> t, Func<Tok, string> vars) => Emit(Rewrite(t, vars));

    static Tok P(string s) => new('p', s);

    static List<Tok> Rewrite(List<Tok> t, Func<Tok, string> vars)
    {
        var o = new List<Tok>();
        var limits = new Stack<string>();
        limits.Push(null);
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            var prev = i > 0 ? t[i - 1] : null;
            var next = i + 1 < t.Count ? t[i + 1] : null;
            if (k.Op("(")) { limits.Push(null); o.Add(k); continue; }
            if (k.Op(")"))
            {
                var l = limits.Count > 1 ? limits.Pop() : null;
                if (l != null) o.Add(P("LIMIT " + l));
                o.Add(k);
                continue;
            }
            if (k.K == 'v') { o.Add(P(vars?.Invoke(k) ?? throw new TsqlError(137, $"Must declare the scalar variable \"{k.T}\"."))); continue; }
            // INFORMATION_SCHEMA.TABLES / COLUMNS -> the views in tsql, whose names compare without case as SQL Server's do
            if (k.IsName && k.T.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) && next != null && next.Op(".")
                && i + 2 < t.Count && t[i + 2].IsName && (t[i + 2].T.Equals("TABLES", StringComparison.OrdinalIgnoreCase) || t[i + 2].T.Equals("COLUMNS", StringComparison.OrdinalIgnoreCase)))
            { o.Add(P("tsql")); continue; }
            if (k.Op("!<")) { o.Add(P(">=")); continue; }
            if (k.Op("!>")) { o.Add(P("<=")); continue; }
            if (k.K != 'w') { o.Add(k); continue; }
            string w = k.T.ToLowerInvariant();
            // TOP n / TOP (n) -> LIMIT at the end of this SELECT's parentheses
            if (w == "top" && prev != null && prev.IsAny("SELECT", "DISTINCT", "ALL"))
            {
                if (next.Op("(")) { int c = Close(t, i + 1); limits.Pop(); limits.Push(Emit(Rewrite(t.GetRange(i + 2, c - i - 2), vars))); i = c; }
                else { limits.Pop(); limits.Push(next.K == 'v' ? vars(next) : next.T); i++; }
                // PERCENT is dropped, so TOP 10 PERCENT gives at most 10 rows here rather than SQL
                // Server's tenth of the result.
                if (i + 1 < t.Count && t[i + 1].Is("PERCENT")) i++;
                continue;
            }
            // AS 'alias' -> AS alias
            if (w == "as" && next != null && next.K == 's') { o.Add(k); o.Add(new Tok('q', next.T)); i++; continue; }
            if (w == "insert" && next != null && !next.Is("INTO")) { o.Add(k); o.Add(P("INTO")); continue; }
            if (w == "delete" && next != null && !next.Is("FROM")) { o.Add(k); o.Add(P("FROM")); continue; }
            // COLLATE and its name are dropped, so a named collation, case-sensitive or not, has
            // no effect here, unlike SQL Server.
            if (w == "collate") { i++; continue; }
            // Table hints such as NOLOCK or UPDLOCK are removed with their parentheses, so reads
            // and locks follow PostgreSQL's defaults rather than the hint.
            if (w == "with" && next != null && next.Op("(") && i + 2 < t.Count && t[i + 2].IsAny("NOLOCK", "ROWLOCK", "UPDLOCK", "READPAST", "HOLDLOCK"))
            { i = Close(t, i + 1); continue; }
            if (next != null && next.Op("(") && (prev == null || !prev.Op(".")))
            {
                int c = Close(t, i + 1);
                switch (w)
                {
                    case "convert":   // CONVERT(type, expr[, style]) -> CAST(expr AS type); style 1 to text: binary as '0x' hex digits
                    {
                        var args = SplitCommas(t, i + 2, c);
                        int j = 0;
                        var ty = ReadType(args[0], ref j);
                        // Only style 1 to a text type is honoured; any other style number is
                        // dropped here, while SQL Server uses it, for example to pick a date
                        // format.
                        if (ty.Kind == 's' && args.Count > 2 && args[2].Count == 1 && args[2][0].T == "1")
                        { o.Add(P("CAST('0x' || upper(encode(CAST(")); o.AddRange(Rewrite(args[1], vars)); o.Add(P("AS bytea), 'hex')) AS citext)")); i = c; continue; }
                        o.Add(P("CAST(")); o.AddRange(Rewrite(args[1], vars)); o.Add(P("AS " + ty.Pg + ")"));
                        i = c;
                        continue;
                    }
                    case "cast":
                    {
                        int a = c - 1;
                        while (a > i && !(t[a].Is("AS") && Depth(t, i + 2, a) == 0)) a--;
                        int j = a + 1;
                        var ty = ReadType(t, ref j);
                        o.Add(P("CAST(")); o.AddRange(Rewrite(t.GetRange(i + 2, a - i - 2), vars)); o.Add(P("AS " + ty.Pg + ")"));
                        i = c;
                        continue;
                    }
                    case "count":   // SQL Server counts in int
                        o.Add(P("CAST(count(")); o.AddRange(Rewrite(t.GetRange(i + 2, c - i - 2), vars)); o.Add(P(") AS int)"));
                        i = c;
                        continue;
                    // Prelude's datepart numbers weekdays with Sunday as 1 whatever SET DATEFIRST
                    // says, unlike SQL Server, and its datediff counts days for units it does not
                    // list, so DATEDIFF(ms, a, b) gives days here but milliseconds in SQL Server.
                    case "datepart": case "dateadd": case "datediff": case "datename":
                        if (t[i + 2].IsName && t[i + 3].Op(",")) t[i + 2] = new Tok('s', t[i + 2].T);
                        break;
                    case "binary_checksum": case "checksum":   // BINARY_CHECKSUM(*) -> a hash of the row of the FROM table
                        if (t[i + 2].Op("*"))
                        {
                            int f = i;
                            while (f < t.Count && !t[f].Is("FROM")) f++;
                            f++;
                            string table = ReadName(t, ref f);
                            o.Add(P($"hashtext(CAST(\"{table.ToLowerInvariant()}\" AS text))"));
                            i = c;
                            continue;
                        }
                        break;
                }
                // SCOPE_IDENTITY becomes lastval, which gives the session's last sequence value
                // from any table or scope, unlike SQL Server's, kept to the current scope; ISNULL
                // becomes coalesce, whose result type follows PostgreSQL's rules rather than the
                // first argument's type.
                if (Functions.TryGetValue(w, out var f2)) { o.Add(P(f2)); continue; }
            }
            if (PgReserved.Contains(w)) { o.Add(new Tok('q', k.T)); continue; }
            o.Add(k);
        }
        var last = limits.Pop();
        if (last != null) o.Add(P("LIMIT " + last));
        return o;
    }

    static int Depth(List<Tok> t, int a, int b)
    {
        int d = 0;
        for (int i = a; i < b; i++) d += t[i].Op("(") ? 1 : t[i].Op(")") ? -1 : 0;
        return d;
    }

    public static string Emit(IEnumerable<Tok> toks)
    {
        var sb = new StringBuilder();
        Tok prev = null;
        foreach (var k in toks)
        {
            if (prev != null && !k.Op(".") && !prev.Op(".")) sb.Append(' ');
            sb.Append(k.K switch
            {
                's' => "'" + k.T.Replace("'", "''") + "'",
                'q' => "\"" + k.T.ToLowerInvariant().Replace("\"", "\"\"") + "\"",
                'w' when k.T.StartsWith('#') => "\"" + k.T.ToLowerInvariant() + "\"",
                _ => k.T,
            });
            prev = k;
        }
        return sb.ToString();
    }

    /// CREATE TABLE / ALTER TABLE / CREATE INDEX: SQL Server types and storage options made PostgreSQL's.
    public static string Ddl(List<Tok> t)
    {
        var o = new List<Tok>();
        int i = 0;
        if (t[0].Is("CREATE") && t[1].Is("TABLE"))
        {
            i = 2;
            ReadName(t, ref i);
            o.AddRange(t.GetRange(0, i));
            int c = Close(t, i);
            o.Add(t[i]);
            var elems = SplitCommas(t, i + 1, c);
            for (int e = 0; e < elems.Count; e++)
            {
                if (e > 0) o.Add(new Tok('o', ","));
                o.AddRange(Element(elems[e]));
            }
            o.Add(t[c]);
            return Emit(Rewrite(o, null));
        }
        for (; i < t.Count; i++)
        {
            var k = t[i];
            if (k.Is("ADD") && t[0].Is("ALTER") && i + 1 < t.Count && !t[i + 1].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "DEFAULT"))
            {
                o.Add(k);
                o.AddRange(Element(t.GetRange(i + 1, t.Count - i - 1)));
                break;
            }
            o.Add(k);
        }
        return Emit(Rewrite(Clean(o), null));
    }

    /// One column or constraint of a table.
    static List<Tok> Element(List<Tok> t)
    {
        if (t.Count == 0 || t[0].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX")) return Clean(t);
        var o = new List<Tok> { t[0] };
        int i = 1;
        if (t[i].Is("AS")) return Clean(t);  // computed column: left as written
        o.Add(P(ReadType(t, ref i).Pg));
        for (; i < t.Count; i++)
        {
            // IDENTITY(seed, increment) loses both numbers here, so IDENTITY(100, 10) still
            // numbers rows 1, 2, 3, whereas SQL Server starts at 100 and steps by 10.
            if (t[i].Is("IDENTITY")) { o.Add(P("GENERATED BY DEFAULT AS IDENTITY")); if (i + 1 < t.Count && t[i + 1].Op("(")) i = Close(t, i + 1); }
            else o.Add(t[i]);
        }
        return Clean(o);
    }

    /// Drops what PostgreSQL has no use for: CLUSTERED, ASC in key lists, WITH (options), ON [PRIMARY], ...
    static List<Tok> Clean(List<Tok> t)
    {
        var o = new List<Tok>();
        bool keyList = false;
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.IsAny("CLUSTERED", "NONCLUSTERED", "ROWGUIDCOL", "SPARSE")) continue;
            if (k.IsAny("KEY", "UNIQUE")) keyList = true;
            if (k.Op(")")) keyList = false;
            // Sort directions inside key lists are dropped, so a DESC key is built ascending here,
            // unlike SQL Server.
            if (keyList && k.IsAny("ASC", "DESC")) continue;
            if (k.Is("NOT") && i + 2 < t.Count && t[i + 1].Is("FOR") && t[i + 2].Is("REPLICATION")) { i += 2; continue; }
            if (k.Is("WITH") && i + 1 < t.Count && t[i + 1].Op("(")) { i = Close(t, i + 1); continue; }
            // With WITH NOCHECK only the keywords are dropped, so the constraint that follows
            // checks existing rows in PostgreSQL, whereas SQL Server skips them.
            if (k.Is("WITH") && i + 1 < t.Count && t[i + 1].IsAny("CHECK", "NOCHECK", "FILLFACTOR")) { i++; if (t[i].Is("FILLFACTOR")) i += 2; continue; }
            if (k.IsAny("ON", "TEXTIMAGE_ON") && i + 1 < t.Count && t[i + 1].T.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
            if (k.Is("COLLATE")) { i++; continue; }
            o.Add(k);
        }
        return o;
    }

    public static Proc ParseProc(List<Tok> t)
    {
        int i = 1;
        if (t[i].Is("OR")) i += 2;
        i++;
        var p = new Proc { Name = ReadName(t, ref i) };
        bool paren = i < t.Count && t[i].Op("(");
        if (paren) i++;
        while (i < t.Count && t[i].K == 'v')
        {
            var q = new ProcParam { Name = t[i++].T };
            if (t[i].Is("AS")) i++;
            (q.Pg, q.Kind) = ReadType(t, ref i);
            if (t[i].Op("="))
            {
                i++;
                q.HasDefault = true;
                bool neg = t[i].Op("-");
                if (neg) i++;
                var d = t[i++];
                q.Default = d.K == 's' ? d.T : d.K == 'n' ? decimal.Parse((neg ? "-" : "") + d.T, System.Globalization.CultureInfo.InvariantCulture) : null;
            }
            while (t[i].IsAny("OUTPUT", "OUT", "READONLY")) i++;
            if (t[i].Op(",")) i++;
            p.Params.Add(q);
        }
        if (paren && t[i].Op(")")) i++;
        while (!t[i].Is("AS")) i++;
        i++;
        p.Body = Parse(t.GetRange(i, t.Count - i));
        return p;
    }

    /// CREATE FUNCTION (scalar) -> a PL/pgSQL function in schema dbo.
    public static string Function(List<Tok> t)
    {
        int i = 1;
        if (t[i].Is("OR")) i += 2;
        i++;
        string name = ReadName(t, ref i).ToLowerInvariant();
        var ps = new List<string>();
        for (i++; t[i].K == 'v'; )
        {
            string pn = "_" + t[i++].T.TrimStart('@').ToLowerInvariant();
            if (t[i].Is("AS")) i++;
            var ty = ReadType(t, ref i);
            // A parameter's default is skipped and not kept, so the PL/pgSQL function has no
            // default for it, unlike SQL Server, where DEFAULT can stand for that argument.
            if (t[i].Op("=")) i += 2;
            ps.Add(pn + " " + ty.Pg);
            if (t[i].Op(",")) i++;
        }
        i++;    // ')'
        i++;    // RETURNS
        var ret = ReadType(t, ref i);
        while (!t[i].Is("AS")) i++;
        var body = Parse(t.GetRange(i + 1, t.Count - i - 1));
        var decl = new StringBuilder();
        var code = new StringBuilder();
        foreach (var s in body) PlPg(s, decl, code);
        return $"CREATE OR REPLACE FUNCTION dbo.\"{name}\"({string.Join(", ", ps)}) RETURNS {ret.Pg} LANGUAGE plpgsql AS $f$\n"
            + (decl.Length > 0 ? "DECLARE " + decl : "") + "BEGIN\n" + code + "END $f$";
    }

    static string PlVar(Tok v) => "_" + v.T.TrimStart('@').ToLowerInvariant();

    static void PlPg(Stmt s, StringBuilder decl, StringBuilder code)
    {
        switch (s)
        {
            case BlockStmt b: foreach (var x in b.Body) PlPg(x, decl, code); return;
            case IfStmt f:
                code.Append("IF ").Append(ToPg(f.Cond, PlVar)).Append(" THEN\n");
                PlPg(f.Then, decl, code);
                if (f.Else != null) { code.Append("ELSE\n"); PlPg(f.Else, decl, code); }
                code.Append("END IF;\n");
                return;
        }
        var t = ((SqlStmt)s).T;
        if (t[0].Is("DECLARE"))
            foreach (var part in SplitCommas(t, 1, t.Count))
            {
                int j = 1;
                if (part[j].Is("AS")) j++;
                decl.Append(PlVar(part[0])).Append(' ').Append(ReadType(part, ref j).Pg).Append(";\n");
                if (j < part.Count && part[j].Op("="))
                    code.Append(PlVar(part[0])).Append(" := (").Append(ToPg(part.GetRange(j + 1, part.Count - j - 1), PlVar)).Append(");\n");
            }
        else if (t[0].Is("SET") && t[1].K == 'v')
            code.Append(PlVar(t[1])).Append(" := (").Append(ToPg(t.GetRange(3, t.Count - 3), PlVar)).Append(");\n");
        else if (t[0].Is("RETURN"))
            code.Append("RETURN ").Append(t.Count > 1 ? ToPg(t.GetRange(1, t.Count - 1), PlVar) : "NULL").Append(";\n");
        else if (t[0].Is("SELECT") && t.Count > 2 && t[1].K == 'v' && t[2].Op("="))
        {
            var (vars, exprs, rest) = SelectAssign(t);
            code.Append("SELECT ").Append(string.Join(", ", exprs.Select(e => ToPg(e, PlVar)))).Append(" INTO ")
                .Append(string.Join(", ", vars.Select(PlVar))).Append(' ').Append(ToPg(rest, PlVar)).Append(";\n");
        }
        else code.Append(ToPg(t, PlVar)).Append(";\n");
    }

    /// SELECT @a = x, @b = y FROM ... -> the variables, their expressions and the rest (FROM ...).
    public static (List<Tok> Vars, List<List<Tok>> Exprs, List<Tok> Tail) SelectAssign(List<Tok> t)
    {
        int end = 1, d = 0;
        for (; end < t.Count; end++)
        {
            d += t[end].Op("(") ? 1 : t[end].Op(")") ? -1 : 0;
            if (d == 0 && t[end].IsAny("FROM", "WHERE", "ORDER", "GROUP")) break;
        }
        var vars = new List<Tok>();
        var exprs = new List<List<Tok>>();
        foreach (var item in SplitCommas(t, 1, end))
        {
            vars.Add(item[0]);
            exprs.Add(item.GetRange(2, item.Count - 2));
        }
        return (vars, exprs, t.GetRange(end, t.Count - end));
    }

    #endregion
}

sealed class TsqlError : Exception
{
    public int Number;
    public int Class = 16;
    public TsqlError(int number, string message) : base(message) { Number = number; }
}
