// Stand-in for SQL Server for this project's tests and example: the TDS wire format (packets, tokens, values) that
// System.Data.SqlClient speaks, as far as SqlClient and Entity Framework use it here.
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// A type as TDS describes it (TYPE_INFO): T is the type byte.
sealed class TdsType
{
    public byte T;
    public int Len;
    public byte Prec = 38, Scale;
    public bool Plp => Len == 0xFFFF && T is 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD;

    /// The kind of value (as in Translator.Types) a parameter of this type carries.
    public char Kind => T switch
    {
        0x26 or 0x30 or 0x34 or 0x38 => Len == 8 ? 'l' : 'i', 0x7F => 'l', 0x68 or 0x32 => 'b', 0x6D or 0x3B or 0x3E => 'f',
        0x6A or 0x6C or 0x6E or 0x3C or 0x7A => 'm', 0x6F or 0x3D or 0x3A or 0x28 or 0x2A or 0x2B => 'd', 0x24 => 'g',
        0xA5 or 0xAD or 0x22 => 'x', _ => 's',
    };

    /// A result column's type for a value of CLR type t.
    public static TdsType For(Type t, string pgType) =>
        t == typeof(int) ? new() { T = 0x26, Len = 4 } : t == typeof(long) || t == typeof(uint) ? new() { T = 0x26, Len = 8 }
        : t == typeof(short) ? new() { T = 0x26, Len = 2 } : t == typeof(byte) ? new() { T = 0x26, Len = 1 }
        : t == typeof(bool) ? new() { T = 0x68, Len = 1 } : t == typeof(double) ? new() { T = 0x6D, Len = 8 }
        : t == typeof(float) ? new() { T = 0x6D, Len = 4 } : t == typeof(decimal) ? new() { T = 0x6A, Len = 17 }
        : t == typeof(DateTime) ? (pgType == "date" ? new() { T = 0x28 } : new() { T = 0x2A, Scale = 7 })
        : t == typeof(Guid) ? new() { T = 0x24, Len = 16 } : t == typeof(byte[]) ? new() { T = 0xA5, Len = 0xFFFF }
        : new() { T = 0xE7, Len = 0xFFFF };

    static int? Fixed(byte t) => t switch
    {
        0x30 or 0x32 => 1, 0x34 => 2, 0x38 or 0x3B or 0x7A or 0x3A => 4, 0x7F or 0x3E or 0x3C or 0x3D => 8, _ => null,
    };

    public static TdsType Read(Rd r)
    {
        var t = new TdsType { T = r.U8() };
        switch (t.T)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Len = r.U8(); break;
            case 0x6A: case 0x6C: t.Len = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
            case 0x28: break;
            case 0x29: case 0x2A: case 0x2B: t.Scale = r.U8(); break;
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: t.Len = r.U16(); r.P += 5; break;
            case 0xA5: case 0xAD: t.Len = r.U16(); break;
            case 0x63: case 0x23: t.Len = r.I32(); r.P += 5; break;
            case 0x22: t.Len = r.I32(); break;
            default:
                t.Len = Fixed(t.T) ?? throw new TsqlError(50000, $"The stand-in does not know TDS type 0x{t.T:X2}.");
                break;
        }
        return t;
    }

    /// Reads one value of this type (a parameter or a bulk-load column).
    public object Value(Rd r)
    {
        if (T is 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD or 0x63 or 0x23 or 0x22)
        {
            byte[] d;
            if (Plp) d = r.Plp();
            else
            {
                int n = T is 0x63 or 0x23 or 0x22 ? r.I32() : r.U16();
                d = n == 0xFFFF || n < 0 ? null : r.Bytes(n);
            }
            if (d == null) return DBNull.Value;
            return T switch { 0xE7 or 0xEF or 0x63 => Encoding.Unicode.GetString(d), 0xA7 or 0xAF or 0x23 => Encoding.Latin1.GetString(d), _ => d };
        }
        int len = Fixed(T) ?? r.U8();
        if (len == 0) return DBNull.Value;
        var s = r.Bytes(len);
        switch (T)
        {
            case 0x26: case 0x30: case 0x34: case 0x38: case 0x7F:
                return len switch { 1 => (int)s[0], 2 => (int)BitConverter.ToInt16(s), 4 => BitConverter.ToInt32(s), _ => BitConverter.ToInt64(s) };
            case 0x68: case 0x32: return s[0] != 0;
            case 0x6D: case 0x3B: case 0x3E: return len == 4 ? BitConverter.ToSingle(s) : BitConverter.ToDouble(s);
            case 0x6E: case 0x3C: case 0x7A:
                return (len == 4 ? BitConverter.ToInt32(s) : (long)BitConverter.ToInt32(s) << 32 | BitConverter.ToUInt32(s, 4)) / 10000m;
            case 0x6A: case 0x6C:
            {
                var m = new BigInteger(s.AsSpan(1), isUnsigned: true);
                var b = m.ToByteArray(isUnsigned: true);
                Array.Resize(ref b, 12);
                return new decimal(BitConverter.ToInt32(b, 0), BitConverter.ToInt32(b, 4), BitConverter.ToInt32(b, 8), s[0] == 0, Scale);
            }
            case 0x6F: case 0x3D: case 0x3A:
                return len == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(s)).AddMinutes(BitConverter.ToUInt16(s, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(s)).AddTicks((long)Math.Round(BitConverter.ToUInt32(s, 4) * 100000m / 3));
            case 0x28: return Date(s, 0);
            case 0x29: return new TimeSpan(Time(s, len));
            case 0x2A: return Date(s, len - 3).AddTicks(Time(s, len - 3));
            case 0x2B: return Date(s, len - 5).AddTicks(Time(s, len - 5)).AddMinutes(BitConverter.ToInt16(s, len - 2));
            case 0x24: return new Guid(s);
        }
        throw new TsqlError(50000, $"The stand-in does not read TDS type 0x{T:X2}.");
    }

    static DateTime Date(byte[] s, int at) => new DateTime(1, 1, 1).AddDays(s[at] | s[at + 1] << 8 | s[at + 2] << 16);

    long Time(byte[] s, int n)
    {
        long v = 0;
        for (int i = n - 1; i >= 0; i--) v = v << 8 | s[i];
        for (int i = Scale; i < 7; i++) v *= 10;
        return v;
    }
}

/// Reads a request's payload.
sealed class Rd
{
    public readonly byte[] B;
    public int P;
    public Rd(byte[] b) { B = b; }
    public bool End => P >= B.Length;
    public byte U8() => B[P++];
    public int U16() { int v = B[P] | B[P + 1] << 8; P += 2; return v; }
    public int I32() { int v = BitConverter.ToInt32(B, P); P += 4; return v; }
    public byte[] Bytes(int n) { var r = B.AsSpan(P, n).ToArray(); P += n; return r; }
    public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(B, P, chars * 2); P += chars * 2; return s; }
    public string BVarchar() => Ucs2(U8());
    public void SkipHeaders() { P += BitConverter.ToInt32(B, P); }

    public byte[] Plp()
    {
        if (BitConverter.ToUInt64(B, P) == ulong.MaxValue) { P += 8; return null; }
        P += 8;
        var m = new MemoryStream();
        for (int n; (n = I32()) != 0;) m.Write(Bytes(n));
        return m.ToArray();
    }
}

/// One connection's packets; a reply is built in O and sent by Send.
sealed class Tds
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    readonly Stream _s;
    public int PacketSize = 4096;
    public readonly MemoryStream O = new();

    public Tds(Stream s) { _s = s; }

    /// One message (its packets joined); null when the client has gone.
    public byte[] Read(out byte type, out byte status)
    {
        var m = new MemoryStream();
        var h = new byte[8];
        type = status = 0;
        bool first = true;
        while (true)
        {
            if (!Fill(h)) return null;
            if (first) { type = h[0]; status = h[1]; first = false; }
            var d = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(d)) return null;
            m.Write(d);
            if ((h[1] & 1) != 0) return m.ToArray();
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, k; n < b.Length; n += k)
            if ((k = _s.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    public void Send(byte type = 4)
    {
        var d = O.ToArray();
        O.SetLength(0);
        int size = PacketSize - 8, id = 1;
        for (int at = 0; at < d.Length || at == 0; at += size)
        {
            int n = Math.Min(size, d.Length - at);
            bool last = at + n >= d.Length;
            // The two bytes after the length, where SQL Server puts the session's SPID, are always
            // 0 in this stub, as is the window byte.
            _s.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
            _s.Write(d, at, n);
            if (last) break;
        }
        _s.Flush();
    }

    public void U8(int v) => O.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) { U16(v); U16(v >> 16); }
    public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
    public void Raw(byte[] b) => O.Write(b);
    public void BStr(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

    public void Prelogin()
    {
        // options VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off)
        Raw(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
            11, 0, 0x08, 0x34, 0, 0, 2, 0, 0 });
        Send(4);
    }

    public void EnvChange(int type, string nv, string ov)
    {
        U8(0xE3); U16(3 + 2 * (nv.Length + ov.Length)); U8(type); BStr(nv); BStr(ov);
    }

    public void EnvChange(int type, byte[] nv, byte[] ov)
    {
        U8(0xE3); U16(3 + nv.Length + ov.Length); U8(type); U8(nv.Length); Raw(nv); U8(ov.Length); Raw(ov);
    }

    public void LoginAck(string database, uint tdsVersion)
    {
        EnvChange(1, database, "master");
        EnvChange(7, Collation, Array.Empty<byte>());
        const string prog = "Microsoft SQL Server";
        U8(0xAD); U16(1 + 4 + 1 + 2 * prog.Length + 4); U8(1);
        // The client's own TDS version is echoed back unchanged, whereas SQL Server acknowledges
        // the version it agrees to, which can be lower than the one the client asked for.
        Raw(new[] { (byte)(tdsVersion >> 24), (byte)(tdsVersion >> 16), (byte)(tdsVersion >> 8), (byte)tdsVersion });
        BStr(prog);
        // The server version sent here is a fixed value, unlike SQL Server, which reports its own
        // build.
        Raw(new byte[] { 11, 0, 0x08, 0x34 });
        EnvChange(4, PacketSize.ToString(), "4096");
        Done(0xFD, 0, 0, 0);
    }

    public void Done(int token, int status, int cmd, long count) { U8(token); U16(status); U16(cmd); I64(count); }

    public void Error(int number, int cls, string msg, string proc)
    {
        if (msg.Length > 4000) msg = msg[..4000];
        proc ??= "";
        const string server = "STANDIN";
        U8(0xAA); U16(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * server.Length + 1 + 2 * proc.Length + 4);
        I32(number); U8(1); U8(cls);
        U16(msg.Length); Raw(Encoding.Unicode.GetBytes(msg));
        // State and line number are always 1 and the server name is fixed in this stub, whereas
        // SQL Server sends each error's own state and the line in the batch or procedure where it
        // arose.
        BStr(server); BStr(proc); I32(1);
    }

    public void ReturnStatus(int v) { U8(0x79); I32(v); }

    public void ColMetadata(List<(string Name, TdsType Type)> cols)
    {
        U8(0x81); U16(cols.Count);
        foreach (var (name, t) in cols)
        {
            // Every column gets the same user type and flags word here, whereas SQL Server sets
            // the flags per column, for example for nullability and identity.
            I32(0); U16(1); U8(t.T);
            switch (t.T)
            {
                // Decimal columns always go out with length 17 in this stub, while SQL Server
                // sizes the value by the column's precision.
                case 0x6A: U8(17); U8(t.Prec); U8(t.Scale); break;
                case 0x28: break;
                case 0x2A: U8(t.Scale); break;
                case 0xE7: U16(0xFFFF); Raw(Collation); break;
                case 0xA5: U16(0xFFFF); break;
                default: U8(t.Len); break;
            }
            BStr(name);
        }
    }

    public void Row(List<(string Name, TdsType Type)> cols, object[] vals)
    {
        U8(0xD1);
        for (int i = 0; i < cols.Count; i++)
        {
            var t = cols[i].Type;
            object v = vals[i];
            if (v is DBNull || v == null) { if (t.Plp) I64(-1); else U8(0); continue; }
            switch (t.T)
            {
                case 0x26:
                    long l = Convert.ToInt64(v);
                    U8(t.Len);
                    for (int b = 0; b < t.Len; b++) U8((int)(l >> (8 * b)));
                    break;
                case 0x68: U8(1); U8((bool)v ? 1 : 0); break;
                case 0x6D: U8(t.Len); Raw(t.Len == 4 ? BitConverter.GetBytes((float)v) : BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case 0x6A:
                {
                    decimal d = Math.Round((decimal)v, t.Scale);
                    int[] bits = decimal.GetBits(d);
                    int sc = (bits[3] >> 16) & 0xFF;
                    var m = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0]) * BigInteger.Pow(10, t.Scale - sc);
                    var mb = m.ToByteArray(isUnsigned: true);
                    Array.Resize(ref mb, 16);
                    U8(17); U8(d < 0 ? 0 : 1); Raw(mb);
                    break;
                }
                case 0x28: U8(3); Days((DateTime)v); break;
                case 0x2A:
                {
                    var dt = (DateTime)v;
                    long ticks = dt.TimeOfDay.Ticks;
                    U8(8);
                    for (int b = 0; b < 5; b++) U8((int)(ticks >> (8 * b)));
                    Days(dt);
                    break;
                }
                case 0x24: U8(16); Raw(((Guid)v).ToByteArray()); break;
                default:
                    var bytes = v as byte[] ?? Encoding.Unicode.GetBytes(v is string s ? s : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                    I64(bytes.Length);
                    if (bytes.Length > 0) { I32(bytes.Length); Raw(bytes); }
                    I32(0);
                    break;
            }
        }
    }

    void Days(DateTime d)
    {
        int days = (int)(d.Date - DateTime.MinValue).TotalDays;
        U8(days); U8(days >> 8); U8(days >> 16);
    }
}
