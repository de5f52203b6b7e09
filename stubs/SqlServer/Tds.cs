// Part of the stand-in for Microsoft SQL Server (see Program.cs): the TDS 7.4 wire pieces it needs:
// a reader for client messages, a writer that splits replies into packets of the negotiated size,
// and TdsType, which reads and writes TYPE_INFO and values of the data types Mono's SqlClient sends and reads.
using System.Buffers.Binary;
using System.Data.Common;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Reads one reassembled client message.</summary>
sealed class TdsReader(byte[] data)
{
    int pos;
    public bool More => pos < data.Length;
    public int Left => data.Length - pos;
    public byte Peek() => data[pos];
    public byte U8() => data[pos++];
    public int U16() { pos += 2; return BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(pos - 2)); }
    public int I32() { pos += 4; return BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(pos - 4)); }
    public uint U32() { pos += 4; return BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(pos - 4)); }
    public ulong U64() { pos += 8; return BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(pos - 8)); }
    public byte[] Bytes(int n) { var b = data.AsSpan(pos, n).ToArray(); pos += n; return b; }
    public string Ucs(int chars) { var s = Encoding.Unicode.GetString(data, pos, chars * 2); pos += chars * 2; return s; }
    public string BVarChar() => Ucs(U8());
    public void Skip(int n) => pos += n;

    /// <summary>Skips ALL_HEADERS (total length includes its own 4 bytes).</summary>
    public void SkipAllHeaders() => Skip(I32() - 4);

    /// <summary>PLP value: total length, chunks, zero terminator; null for PLP_NULL.</summary>
    public byte[] Plp()
    {
        if (U64() == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = U32()) != 0; pos += (int)n) ms.Write(data, pos, (int)n);
        return ms.ToArray();
    }
}

/// <summary>Writes reply tokens; sends a packet (type 0x04) whenever the negotiated size is filled.</summary>
sealed class TdsWriter(Stream stream)
{
    readonly byte[] buf = new byte[32768];
    int len = 8;
    byte packetId = 1;
    public int PacketSize = 4096;

    public void U8(byte b) { if (len == PacketSize) Send(false); buf[len++] = b; }
    public void Bytes(ReadOnlySpan<byte> d)
    {
        while (d.Length > 0)
        {
            if (len == PacketSize) Send(false);
            int n = Math.Min(d.Length, PacketSize - len);
            d[..n].CopyTo(buf.AsSpan(len));
            len += n;
            d = d[n..];
        }
    }
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); Bytes(b); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); Bytes(b); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); Bytes(b); }
    public void BVarChar(string s) { U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, int status, int curCmd, long rows) { U8(token); U16(status); U16(curCmd); I64(rows); }

    /// <summary>Sends what is left as the last packet of the reply.</summary>
    public void End() { Send(true); stream.Flush(); packetId = 1; }

    void Send(bool last)
    {
        buf[0] = 0x04;
        buf[1] = (byte)(last ? 1 : 0);
        BinaryPrimitives.WriteUInt16BigEndian(buf.AsSpan(2), (ushort)len);
        // SQL Server puts the session's SPID in these two header bytes of its replies; this stub
        // always sends 0 there.
        buf[4] = buf[5] = 0;
        buf[6] = packetId++;
        buf[7] = 0;
        stream.Write(buf, 0, len);
        len = 8;
    }
}

/// <summary>A TDS data type: its TYPE_INFO, and how its values are read and written.</summary>
sealed class TdsType
{
    public const byte IntN = 0x26, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C, FltN = 0x6D, MoneyN = 0x6E,
        DateTimN = 0x6F, Guid = 0x24, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, Text = 0x23, NText = 0x63,
        Image = 0x22, BigVarBin = 0xA5, BigBinary = 0xAD, BigVarChr = 0xA7, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF;
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];   // SQL_Latin1_General_CP1_CI_AS
    static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);
    static readonly DateTime Base1900 = new(1900, 1, 1);

    public byte Code;
    public int MaxLen;       // 0xFFFF with a ushort-length type = (max), sent as PLP
    public byte Prec, Scale;
    bool fixedLen;           // a fixed-length type (INT4, DATETIME, ...) sent without a length byte

    TdsType(byte code, int maxLen, byte prec = 0, byte scale = 0) { Code = code; MaxLen = maxLen; Prec = prec; Scale = scale; }

    bool IsAnsi => Code is BigVarChr or BigChar or Text;
    bool IsUnicode => Code is NVarChar or NChar or NText;
    bool IsBinary => Code is BigVarBin or BigBinary or Image;
    bool IsLong => Code is Text or NText or Image;
    bool IsPlp => MaxLen == 0xFFFF && Code is BigVarChr or NVarChar or BigVarBin;

    /// <summary>Reads TYPE_INFO of a parameter.</summary>
    public static TdsType Read(TdsReader r)
    {
        byte code = r.U8();
        switch (code)
        {
            // fixed-length types, kept as their nullable forms
            case 0x30: return new TdsType(IntN, 1) { fixedLen = true };
            case 0x34: return new TdsType(IntN, 2) { fixedLen = true };
            case 0x38: return new TdsType(IntN, 4) { fixedLen = true };
            case 0x7F: return new TdsType(IntN, 8) { fixedLen = true };
            case 0x32: return new TdsType(BitN, 1) { fixedLen = true };
            case 0x3B: return new TdsType(FltN, 4) { fixedLen = true };
            case 0x3E: return new TdsType(FltN, 8) { fixedLen = true };
            case 0x7A: return new TdsType(MoneyN, 4) { fixedLen = true };
            case 0x3C: return new TdsType(MoneyN, 8) { fixedLen = true };
            case 0x3A: return new TdsType(DateTimN, 4) { fixedLen = true };
            case 0x3D: return new TdsType(DateTimN, 8) { fixedLen = true };
            case IntN or BitN or FltN or MoneyN or DateTimN or Guid: return new TdsType(code, r.U8());
            case DecimalN or NumericN: return new TdsType(code, r.U8(), r.U8(), r.U8());
            case DateN: return new TdsType(code, 3);
            case TimeN or DateTime2N: return new TdsType(code, 0, 0, r.U8());
            case BigVarChr or BigChar or NVarChar or NChar: { var t = new TdsType(code, r.U16()); r.Skip(5); return t; }
            case BigVarBin or BigBinary: return new TdsType(code, r.U16());
            case Text or NText: { var t = new TdsType(code, r.I32()); r.Skip(5); return t; }
            case Image: return new TdsType(code, r.I32());
            // Parameter types not listed here, such as DATETIMEOFFSETN (0x2B), XML (0xF1) and
            // SQL_VARIANT (0x62), make this stub throw, while SQL Server accepts them as
            // parameters.
            default: throw new NotSupportedException($"parameter type 0x{code:X2} is not supported");
        }
    }

    /// <summary>Reads a parameter value as a .NET value (DBNull for NULL).</summary>
    public object ReadValue(TdsReader r)
    {
        if (IsAnsi || IsUnicode || IsBinary)
        {
            byte[] b = IsLong ? (r.I32() is var n and >= 0 ? r.Bytes(n) : null)
                : IsPlp ? r.Plp()
                : (r.U16() is var m and not 0xFFFF ? r.Bytes(m) : null);
            if (b == null) return DBNull.Value;
            return IsBinary ? b : IsAnsi ? Ansi.GetString(b) : Encoding.Unicode.GetString(b);
        }
        int len = fixedLen ? MaxLen : r.U8();
        if (len == 0) return DBNull.Value;
        byte[] v = r.Bytes(len);
        var s = v.AsSpan();
        switch (Code)
        {
            case IntN: return len switch { 1 => v[0], 2 => BinaryPrimitives.ReadInt16LittleEndian(s), 4 => BinaryPrimitives.ReadInt32LittleEndian(s), _ => (object)BinaryPrimitives.ReadInt64LittleEndian(s) };
            case BitN: return v[0] != 0;
            case FltN: return len == 4 ? BinaryPrimitives.ReadSingleLittleEndian(s) : (object)BinaryPrimitives.ReadDoubleLittleEndian(s);
            case MoneyN:
                return (len == 4 ? BinaryPrimitives.ReadInt32LittleEndian(s)
                    : ((long)BinaryPrimitives.ReadInt32LittleEndian(s) << 32) | BinaryPrimitives.ReadUInt32LittleEndian(s[4..])) / 10000m;
            case DateTimN:
                return len == 4
                    ? Base1900.AddDays(BinaryPrimitives.ReadUInt16LittleEndian(s)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(s[2..]))
                    : Base1900.AddDays(BinaryPrimitives.ReadInt32LittleEndian(s)).AddMilliseconds(Math.Round(BinaryPrimitives.ReadUInt32LittleEndian(s[4..]) * 10 / 3.0));
            case Guid: return new System.Guid(v);
            case DecimalN or NumericN:
                {
                    var mag = new BigInteger(s[1..], isUnsigned: true);
                    int sc = Scale;
                    // Scales above 28 are cut to 28 here, dropping their extra digits, because
                    // decimal holds at most 28; SQL Server keeps decimal and numeric scales up to
                    // 38.
                    for (; sc > 28; sc--) mag /= 10;
                    var bytes = new byte[12];
                    if (!mag.TryWriteBytes(bytes, out _, isUnsigned: true)) throw new OverflowException("decimal parameter out of range");
                    return new decimal(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8), v[0] == 0, (byte)sc);
                }
            case DateN: return DateTime.MinValue.AddDays(Int(s));
            case TimeN: return TimeSpan.FromTicks(TimeTicks(s));
            default: return DateTime.MinValue.AddDays(Int(s[^3..])).AddTicks(TimeTicks(s[..^3]));   // DateTime2N
        }
    }

    long TimeTicks(ReadOnlySpan<byte> s) { long t = Int(s); for (int i = Scale; i < 7; i++) t *= 10; return t; }
    static long Int(ReadOnlySpan<byte> s) { long v = 0; for (int i = s.Length - 1; i >= 0; i--) v = (v << 8) | s[i]; return v; }

    /// <summary>The type an output parameter is sent back as: the one the client sent, in a form RETURNVALUE allows.</summary>
    public TdsType ForReturn() => Code switch
    {
        Text or NText => new TdsType(NVarChar, 0xFFFF),
        Image => new TdsType(BigVarBin, 0xFFFF),
        _ => new TdsType(Code, MaxLen, Prec, Scale),
    };

    /// <summary>The type a MariaDB result column is sent as; rows are the whole result set (see BIGINT below).</summary>
    public static TdsType ForColumn(DbColumn c, Type t, List<object[]> rows, int i)
    {
        if (t == typeof(bool) || (c.DataTypeName == "BIT" && c.ColumnSize == 1)) return new TdsType(BitN, 1);
        if (t == typeof(byte)) return new TdsType(IntN, 1);
        if (t == typeof(sbyte) || t == typeof(short)) return new TdsType(IntN, 2);
        if (t == typeof(ushort) || t == typeof(int)) return new TdsType(IntN, 4);
        // COUNT(*) and other BIGINT results: SQL Server gives int there, so send int when every value fits
        if (t == typeof(long) || t == typeof(ulong) || t == typeof(uint))
            return new TdsType(IntN, rows.All(r => r[i] is DBNull || (Convert.ToDecimal(r[i]) is var d && d >= int.MinValue && d <= int.MaxValue)) ? 4 : 8);
        if (t == typeof(decimal))
        {
            int scale = Math.Clamp(c.NumericScale ?? 4, 0, 38);
            return new TdsType(DecimalN, 17, (byte)Math.Clamp(c.NumericPrecision ?? 38, Math.Max(scale, 1), 38), (byte)scale);
        }
        if (t == typeof(double)) return new TdsType(FltN, 8);
        if (t == typeof(float)) return new TdsType(FltN, 4);
        if (t == typeof(DateTime) || t == typeof(DateOnly)) return new TdsType(DateTimN, 8);
        if (t == typeof(TimeSpan)) return new TdsType(TimeN, 5, 0, 7);
        if (t == typeof(System.Guid)) return new TdsType(Guid, 16);
        int size = c.ColumnSize ?? 0;
        if (t == typeof(byte[]))
            return new TdsType(BigVarBin, size is > 0 and <= 8000 && rows.All(r => !(r[i] is byte[] b && b.Length > size)) ? size : 0xFFFF);
        return new TdsType(NVarChar, size is > 0 and <= 4000 && rows.All(r => !(r[i] is string s && s.Length > size)) ? size * 2 : 0xFFFF);
    }

    public void WriteInfo(TdsWriter w)
    {
        w.U8(Code);
        if (Code is IntN or BitN or FltN or MoneyN or DateTimN or Guid) w.U8((byte)MaxLen);
        else if (Code is DecimalN or NumericN) { w.U8((byte)MaxLen); w.U8(Prec); w.U8(Scale); }
        else if (Code is TimeN or DateTime2N) w.U8(Scale);
        else if (Code != DateN) { w.U16(MaxLen); if (!IsBinary) w.Bytes(Collation); }
    }

    /// <summary>Converts a MariaDB value to the .NET type this TDS type holds; throws where it can't.</summary>
    public object Coerce(object v)
    {
        if (v is null or DBNull) return DBNull.Value;
        var inv = CultureInfo.InvariantCulture;
        if (v is byte[] raw && !IsBinary) v = Encoding.UTF8.GetString(raw);
        return Code switch
        {
            IntN => MaxLen switch { 1 => Convert.ToByte(v, inv), 2 => Convert.ToInt16(v, inv), 4 => Convert.ToInt32(v, inv), _ => (object)Convert.ToInt64(v, inv) },
            BitN => v is string s ? s.Trim() is "1" or "true" or "True" : Convert.ToBoolean(v, inv),
            FltN => Convert.ToDouble(v, inv),
            MoneyN or DecimalN or NumericN => Convert.ToDecimal(v, inv),
            DateTimN or DateN or DateTime2N => v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : Convert.ToDateTime(v, inv),
            TimeN => v is TimeSpan ts ? ts : TimeSpan.Parse(Convert.ToString(v, inv), inv),
            Guid => v is System.Guid g ? g : System.Guid.Parse(Convert.ToString(v, inv)),
            _ when IsBinary => v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, inv)),
            _ => v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", inv) : Convert.ToString(v, inv),
        };
    }

    public void WriteValue(TdsWriter w, object v)
    {
        v = Coerce(v);
        bool isNull = v is DBNull;
        if (IsAnsi || IsUnicode || IsBinary)
        {
            if (isNull) { if (IsPlp) w.I64(-1); else w.U16(0xFFFF); return; }
            byte[] b = IsBinary ? (byte[])v : IsAnsi ? Ansi.GetBytes((string)v) : Encoding.Unicode.GetBytes((string)v);
            if (!IsPlp) { w.U16(b.Length); w.Bytes(b); return; }
            w.I64(b.Length);
            if (b.Length > 0) { w.I32(b.Length); w.Bytes(b); }
            w.I32(0);
            return;
        }
        if (isNull) { w.U8(0); return; }
        switch (Code)
        {
            case IntN:
                w.U8((byte)MaxLen);
                if (MaxLen == 1) w.U8((byte)v); else if (MaxLen == 2) w.U16((short)v); else if (MaxLen == 4) w.I32((int)v); else w.I64((long)v);
                break;
            case BitN: w.U8(1); w.U8((byte)((bool)v ? 1 : 0)); break;
            case FltN:
                w.U8((byte)MaxLen);
                if (MaxLen == 4) w.I32(BitConverter.SingleToInt32Bits((float)(double)v)); else w.I64(BitConverter.DoubleToInt64Bits((double)v));
                break;
            case MoneyN:
                {
                    long m = (long)Math.Round((decimal)v * 10000m);
                    w.U8((byte)MaxLen);
                    if (MaxLen == 4) w.I32((int)m); else { w.I32((int)(m >> 32)); w.I32((int)m); }
                    break;
                }
            case DateTimN:
                {
                    var dt = (DateTime)v;
                    int days = (dt.Date - Base1900).Days;
                    w.U8((byte)MaxLen);
                    if (MaxLen == 4)
                    {
                        int min = (int)Math.Round(dt.TimeOfDay.TotalMinutes);
                        if (min == 1440) { days++; min = 0; }
                        w.U16(days); w.U16(min);
                    }
                    else
                    {
                        long t = (dt.TimeOfDay.Ticks * 3 + 50000) / 100000;   // 1/300 s
                        if (t >= 300L * 86400) { days++; t = 0; }
                        w.I32(days); w.I32((int)t);
                    }
                    break;
                }
            case Guid: w.U8(16); w.Bytes(((System.Guid)v).ToByteArray()); break;
            case DecimalN or NumericN:
                {
                    var d = (decimal)v;
                    int[] bits = decimal.GetBits(Math.Round(d, Math.Min((int)Scale, 28), MidpointRounding.AwayFromZero));
                    var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                    mag *= BigInteger.Pow(10, Scale - ((bits[3] >> 16) & 0xFF));
                    int n = Prec <= 9 ? 4 : Prec <= 19 ? 8 : Prec <= 28 ? 12 : 16;
                    var b = new byte[n];
                    if (!mag.TryWriteBytes(b, out _, isUnsigned: true)) throw new OverflowException($"{d} does not fit decimal({Prec},{Scale})");
                    w.U8((byte)(n + 1)); w.U8((byte)(d < 0 ? 0 : 1)); w.Bytes(b);
                    break;
                }
            case TimeN or DateTime2N or DateN:
                {
                    var tb = new List<byte>();
                    long ticks = v is TimeSpan ts ? ts.Ticks : ((DateTime)v).TimeOfDay.Ticks;
                    if (Code != DateN)
                    {
                        for (int i = Scale; i < 7; i++) ticks /= 10;
                        int n = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                        for (int i = 0; i < n; i++, ticks >>= 8) tb.Add((byte)ticks);
                    }
                    if (Code != TimeN) { int days = ((DateTime)v - DateTime.MinValue).Days; tb.AddRange([(byte)days, (byte)(days >> 8), (byte)(days >> 16)]); }
                    w.U8((byte)tb.Count); w.Bytes(tb.ToArray());
                    break;
                }
        }
    }
}
