// Stand-in for Microsoft SQL Server: a TDS listener on 127.0.0.1 that speaks the part of TDS 7.4 that
// System.Data.SqlClient uses, and runs each stored procedure as the PostgreSQL function of the same name.
// Usage: SqlServer [port, default 14330] [Npgsql connection string]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Npgsql;
using NpgsqlTypes;

/// <summary>
/// Main sets the shared Db data source and gives each accepted connection its own Serve loop. Serve
/// reads whole messages with ReadMessage, picks an answer by message type and sends it back through
/// Send in packets of at most PacketSize bytes. An RPC request becomes a SELECT on a PostgreSQL
/// function, which Call runs on a pooled connection from Db, and W encodes the rows.
/// </summary>
static class Program
{
    const int PacketSize = 4096;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
    // TYPE_INFO of the result column kinds: int, bigint, float, bit, datetime, nvarchar(4000)
    static readonly Dictionary<char, byte[]> TypeInfo = new()
    {
        ['i'] = new byte[] { 0x26, 4 }, ['l'] = new byte[] { 0x26, 8 }, ['f'] = new byte[] { 0x6D, 8 },
        ['b'] = new byte[] { 0x68, 1 }, ['d'] = new byte[] { 0x6F, 8 }, ['s'] = new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 },
    };
    static NpgsqlDataSource Db;

    static async Task Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
        Db = NpgsqlDataSource.Create(args.Length > 1 ? args[1] : "Host=127.0.0.1;Username=busmap;Password=busmap;Database=busmap");
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SqlServer stand-in: TDS on 127.0.0.1:{port}, stored procedures run as PostgreSQL functions");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Serve(client));
        }
    }

    // One client connection: answer each message until the client goes away.
    static async Task Serve(TcpClient client)
    {
        try
        {
            client.NoDelay = true;
            var s = client.GetStream();
            while (true)
            {
                var (type, msg) = await ReadMessage(s);
                // Unlike SQL Server, SQL batches and transaction-manager requests are not executed
                // here: they get only an empty DONE, so a batch's statements and any BEGIN
                // TRANSACTION have no effect.
                var w = type switch
                {
                    0x12 => PreLogin(),
                    0x10 => Login(msg),
                    0x03 => await Rpc(msg),
                    0x06 => Done(new W(), 0xFD, 0x20, 0, 0), // attention: DONE_ATTN
                    _ => Done(new W(), 0xFD, 0, 0, 0),       // SQL batch, transaction manager, anything else
                };
                await Send(s, w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { client.Dispose(); }
    }

    // Packets until the one with the end-of-message status bit; the other status bits are ignored.
    static async Task<(byte, byte[])> ReadMessage(Stream s)
    {
        var body = new MemoryStream();
        var h = new byte[8];
        do
        {
            await s.ReadExactlyAsync(h);
            var payload = new byte[Math.Max(0, (h[2] << 8 | h[3]) - 8)];
            await s.ReadExactlyAsync(payload);
            body.Write(payload);
        } while ((h[1] & 0x01) == 0);
        return (h[0], body.ToArray());
    }

    static async Task Send(Stream s, byte[] data)
    {
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - off);
            var p = new byte[n + 8];
            p[0] = 0x04;
            p[1] = (byte)(off + n == data.Length ? 1 : 0);
            p[2] = (byte)((n + 8) >> 8);
            p[3] = (byte)(n + 8);
            p[6] = id++;
            Array.Copy(data, off, p, 8, n);
            await s.WriteAsync(p);
            off += n;
        } while (off < data.Length);
    }

    // PRELOGIN answer: VERSION, ENCRYPTION = not supported (so never TLS), INSTOPT, THREADID, MARS off.
    static W PreLogin()
    {
        byte[][] options = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        var w = new W();
        int off = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; off += options[i].Length, i++)
            w.U8(i).U8(off >> 8).U8(off).U8(0).U8(options[i].Length);
        w.U8(0xFF);
        foreach (var o in options) w.Raw(o);
        return w;
    }

    // LOGIN7: any user and password will do; feature extensions are not acknowledged.
    static W Login(byte[] m)
    {
        int off = BitConverter.ToUInt16(m, 68), chars = BitConverter.ToUInt16(m, 70);
        string db = chars > 0 ? Encoding.Unicode.GetString(m, off, chars * 2) : "busmap";
        var w = new W()
            .Token(0xE3, t => t.U8(1).BVar(db).BVar("master"))
            .Token(0xE3, t => t.U8(7).U8(Collation.Length).Raw(Collation).U8(0))
            .Token(0xE3, t => t.U8(4).BVar(PacketSize.ToString(Inv)).BVar(PacketSize.ToString(Inv)))
            .Token(0xAD, t => t.U8(1).Raw(new byte[] { 0x74, 0, 0, 4 }).BVar("Microsoft SQL Server").Raw(new byte[] { 11, 0, 0x0C, 0x38 }));
        return Done(w, 0xFD, 0, 0, 0);
    }

    // RPC: call the function of the same name with the named parameters sent untyped, so that
    // PostgreSQL resolves their types from the function's signature, and return its rows as one result set.
    static async Task<W> Rpc(byte[] m)
    {
        var r = new BinaryReader(new MemoryStream(m));
        string proc = "";
        try
        {
            r.BaseStream.Position = r.ReadUInt32();                 // skip ALL_HEADERS
            int nameLength = r.ReadUInt16();
            if (nameLength == 0xFFFF) throw new NotSupportedException("Procedures can only be called by name");
            proc = Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();                                          // option flags
            var args = new StringBuilder();
            var values = new List<string>();
            while (r.BaseStream.Position < m.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)).Trim().TrimStart('@').ToLowerInvariant();
                r.ReadByte();                                        // status flags
                values.Add(ReadValue(r));
                args.Append(values.Count > 1 ? ", " : "").Append(name == "" ? "" : Quote(name) + " => ").Append('$').Append(values.Count);
            }
            string sql = $"SELECT * FROM {Quote(proc.Split('.')[^1].Trim('[', ']').ToLowerInvariant())}({args})";
            for (int attempt = 1; ; attempt++)
                try { return await Call(sql, values); }
                catch (PostgresException e) when (attempt == 1 && e.SqlState is "57P01" or "57P02")
                { Db.Clear(); }                                      // a pooled session that a PostgreSQL restart ended: once more
        }
        catch (Exception e)
        {
            string message = e is PostgresException pe ? pe.MessageText : e.Message;
            var w = new W().Token(0xAA, t => t.U32(50000).U8(1).U8(16).UsVar(message).BVar("SqlServerStandIn").BVar(proc).U32(1));
            return Done(w, 0xFE, 0x02, 0xE0, 0);                     // DONEPROC with DONE_ERROR
        }
    }

    static async Task<W> Call(string sql, List<string> values)
    {
        await using var conn = await Db.OpenConnectionAsync();
        await using var cmd = new NpgsqlCommand(sql, conn);
        foreach (var v in values)
            cmd.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = (object)v ?? DBNull.Value });
        await using var rd = await cmd.ExecuteReaderAsync();
        var w = new W();
        if (rd.FieldCount == 1 && rd.GetDataTypeName(0) == "void")
        {
            while (await rd.ReadAsync()) { }
            // Here and below, the return status is always 0 and no RETURNVALUE tokens are sent, so
            // unlike SQL Server a procedure's return value and output parameters never reach the
            // client.
            return Done(w.U8(0x79).U32(0), 0xFE, 0, 0xE0, 0);        // RETURNSTATUS, DONEPROC
        }
        var kinds = new char[rd.FieldCount];
        w.U8(0x81).U16(kinds.Length);                                // COLMETADATA
        for (int i = 0; i < kinds.Length; i++)
        {
            var t = rd.GetFieldType(i);
            kinds[i] = t == typeof(short) || t == typeof(int) ? 'i' : t == typeof(long) ? 'l'
                : t == typeof(float) || t == typeof(double) || t == typeof(decimal) ? 'f'
                : t == typeof(bool) ? 'b' : t == typeof(DateTime) || t == typeof(DateOnly) ? 'd' : 's';
            // Every column is declared nullable and decimal values go out as float, unlike SQL
            // Server, which reports each column's own nullability and sends decimals exactly.
            w.U32(0).U16(1).Raw(TypeInfo[kinds[i]]).BVar(rd.GetName(i)); // user type, flags = nullable
        }
        long rows = 0;
        for (; await rd.ReadAsync(); rows++)
        {
            w.U8(0xD1);                                              // ROW
            for (int i = 0; i < kinds.Length; i++)
                WriteValue(w, kinds[i], rd.GetValue(i));
        }
        Done(w, 0xFF, 0x10, 0xC1, rows);                             // DONEINPROC with the row count
        return Done(w.U8(0x79).U32(0), 0xFE, 0x10, 0xE0, rows);      // RETURNSTATUS, DONEPROC
    }

    // One RPC parameter's TYPE_INFO and value, as PostgreSQL input text (null for NULL).
    static string ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type is 0xE7 or 0xEF or 0xA7 or 0xAF)                   // NVARCHAR, NCHAR, VARCHAR, CHAR
        {
            bool plp = r.ReadUInt16() == 0xFFFF;
            r.ReadBytes(5);                                          // collation
            var enc = type is 0xE7 or 0xEF ? Encoding.Unicode : Encoding.Latin1;
            if (!plp)
            {
                int length = r.ReadUInt16();
                return length == 0xFFFF ? null : enc.GetString(r.ReadBytes(length));
            }
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var chunks = new MemoryStream();
            for (int length; (length = r.ReadInt32()) > 0;) chunks.Write(r.ReadBytes(length));
            return enc.GetString(chunks.ToArray());
        }
        if (type is not (0x26 or 0x6D or 0x68 or 0x6F)) throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported");
        r.ReadByte();                                                // max length
        int n = r.ReadByte();
        if (n == 0) return null;
        return type switch
        {
            0x26 => (n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? r.ReadInt32() : r.ReadInt64()).ToString(Inv),
            0x6D => n == 4 ? r.ReadSingle().ToString("R", Inv) : r.ReadDouble().ToString("R", Inv),
            0x68 => r.ReadByte() != 0 ? "true" : "false",
            _ => (n == 4 ? Epoch.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16())
                : Epoch.AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0))).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
        };
    }

    static void WriteValue(W w, char kind, object v)
    {
        if (v is DBNull) { if (kind == 's') w.U16(0xFFFF); else w.U8(0); return; }
        switch (kind)
        {
            case 'i': w.U8(4).U32(Convert.ToInt32(v)); break;
            case 'l': w.U8(8).U64((long)v); break;
            case 'f': w.U8(8).U64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); break;
            case 'b': w.U8(1).U8((bool)v ? 1 : 0); break;
            case 'd':                                                // days since 1900 and 1/300 s of the day
                long ticks = (long)Math.Round(((v is DateOnly d ? d.ToDateTime(default) : (DateTime)v) - Epoch).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                long days = (long)Math.Floor(ticks / 25920000.0);
                w.U8(8).U32(days).U32(ticks - days * 25920000);
                break;
            default:
                var s = Convert.ToString(v, Inv);
                // Text longer than 4000 characters is cut off, where SQL Server would return an
                // nvarchar(max) value whole.
                var b = Encoding.Unicode.GetBytes(s.Length > 4000 ? s[..4000] : s);
                w.U16(b.Length).Raw(b);
                break;
        }
    }

    static W Done(W w, int token, int status, int curCmd, long rows) => w.U8(token).U16(status).U16(curCmd).U64(rows);

    static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
}

// Little-endian TDS writer.
class W : MemoryStream
{
    public W U8(int v) { WriteByte((byte)v); return this; }
    public W U16(int v) => U8(v).U8(v >> 8);
    public W U32(long v) => U16((int)v).U16((int)(v >> 16));
    public W U64(long v) => U32(v).U32(v >> 32);
    public W Raw(byte[] b) { Write(b); return this; }
    public W BVar(string s) { s = s.Length > 255 ? s[..255] : s; return U8(s.Length).Raw(Encoding.Unicode.GetBytes(s)); }
    public W UsVar(string s) { s = s.Length > 4000 ? s[..4000] : s; return U16(s.Length).Raw(Encoding.Unicode.GetBytes(s)); }
    public W Token(int token, Action<W> body) { var b = new W(); body(b); return U8(token).U16((int)b.Length).Raw(b.ToArray()); }
}
