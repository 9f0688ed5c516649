// Stand-in for SQL Server, which can't be had here: a small TDS 7.4 server on 127.0.0.1.
// It takes any login and answers PRELOGIN with encryption not supported, so no TLS is spoken.
// It runs INSERT INTO t(cols) VALUES(@p, ...) sent through sp_executesql for real: each row is
// stored under the data folder as t/N/column, one file per column (binary values as raw bytes,
// text as UTF-8, numbers and times as text), and one row affected is answered. It runs
// UPDATE t SET [column] = @p WHERE [key] = @q too, on the stored rows whose key holds @q.
// Any other statement, or a parameter that was not sent, gets a TDS error, as SQL Server would give.
// Start: mono SqlServerStub.exe PORT DATA_FOLDER
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class SqlServerStub
{
    private const int PacketSize = 4096;
    private static readonly object storeLock = new object();
    private static readonly Regex insert = new Regex(@"^\s*INSERT\s+INTO\s+\[?(\w+)\]?\s*\(([^)]*)\)\s*VALUES\s*\(([^)]*)\)\s*;?\s*$", RegexOptions.IgnoreCase);
    private static readonly Regex update = new Regex(@"^\s*UPDATE\s+\[?(\w+)\]?\s+SET\s+\[((?:[^\]]|\]\])+)\]\s*=\s*(@\w+)\s+WHERE\s+\[?(\w+)\]?\s*=\s*(@\w+)\s*;?\s*$", RegexOptions.IgnoreCase);

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("listening on 127.0.0.1," + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Listens on 127.0.0.1 at port (0 takes a free one) and serves each connection on a thread of its own.
    /// </summary>
    public static TcpListener Start(int port, string dataFolder)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, dataFolder)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    private static void Serve(TcpClient client, string dataFolder)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(stream, out type)) != null)
                {
                    switch (type)
                    {
                        case 0x12: Send(stream, 0x04, Prelogin()); break;
                        case 0x10: Send(stream, 0x04, Login()); break;
                        case 0x01:
                            int headers = HeadersLength(message);
                            Send(stream, 0x04, Execute(Encoding.Unicode.GetString(message, headers, message.Length - headers), new Dictionary<string, object>(), dataFolder, 0xFD));
                            break;
                        case 0x03: Send(stream, 0x04, Rpc(message, dataFolder)); break;
                        case 0x06: Send(stream, 0x04, Done(0xFD, 0x20, 0, 0)); break;
                        // Messages such as transaction manager requests get an error here, unlike
                        // SQL Server, which serves them.
                        default: Send(stream, 0x04, Failure(0xFD, 40000, "This server does not take TDS messages of type " + type + ".")); break;
                    }
                }
            }
            catch (IOException)
            {
            }
        }
    }

    private static byte[] ReadMessage(Stream stream, out byte type)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        do
        {
            if (!ReadExactly(stream, header, 8))
            {
                return null;
            }
            type = header[0];
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(stream, body, body.Length))
            {
                return null;
            }
            message.Write(body, 0, body.Length);
        }
        while ((header[1] & 0x01) == 0);
        return message.ToArray();
    }

    private static bool ReadExactly(Stream stream, byte[] buffer, int count)
    {
        for (int read = 0, n; read < count; read += n)
        {
            if ((n = stream.Read(buffer, read, count - read)) == 0)
            {
                return false;
            }
        }
        return true;
    }

    private static void Send(Stream stream, byte type, byte[] message)
    {
        byte packetId = 1;
        for (int offset = 0; offset < message.Length || offset == 0; offset += PacketSize - 8)
        {
            int length = Math.Min(PacketSize - 8, message.Length - offset);
            bool last = offset + length >= message.Length;
            byte[] packet = new byte[length + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)(packet.Length >> 8);
            packet[3] = (byte)packet.Length;
            packet[6] = packetId++;
            Array.Copy(message, offset, packet, 8, length);
            stream.Write(packet, 0, packet.Length);
            if (last)
            {
                break;
            }
        }
    }

    /// <summary>
    /// PRELOGIN answer: version 12.0, encryption not supported (2), no instance, no MARS.
    /// </summary>
    private static byte[] Prelogin()
    {
        byte[][] options = { new byte[] { 12, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
        MemoryStream table = new MemoryStream(), data = new MemoryStream();
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            table.Write(new byte[] { (byte)i, (byte)((offset + data.Length) >> 8), (byte)(offset + data.Length), 0, (byte)options[i].Length }, 0, 5);
            data.Write(options[i], 0, options[i].Length);
        }
        table.WriteByte(0xFF);
        data.WriteTo(table);
        return table.ToArray();
    }

    private static byte[] Login()
    {
        TokenWriter tokens = new TokenWriter();
        tokens.EnvChange(1, BVarChar("master"), BVarChar("master"));
        tokens.EnvChange(7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
        tokens.EnvChange(4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        TokenWriter ack = new TokenWriter();
        ack.Bytes(1, 0x74, 0x00, 0x00, 0x04);
        ack.Bytes(BVarChar("SqlServerStub"));
        ack.Bytes(12, 0, 0, 0);
        tokens.Token(0xAD, ack.ToArray());
        tokens.Bytes(Done(0xFD, 0, 0, 0));
        return tokens.ToArray();
    }

    /// <summary>
    /// An RPC request: sp_executesql (procedure id 10) with the statement, the declarations and the parameters.
    /// </summary>
    private static byte[] Rpc(byte[] message, string dataFolder)
    {
        int pos = HeadersLength(message);
        int nameLength = BitConverter.ToUInt16(message, pos);
        pos += 2;
        string procedure = nameLength == 0xFFFF ? (BitConverter.ToUInt16(message, pos) == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(message, pos, nameLength * 2);
        pos += (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2;
        if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            // Only sp_executesql is run here, unlike SQL Server, which runs any stored procedure
            // that exists.
            return Failure(0xFE, 2812, "Could not find stored procedure '" + procedure + "'.");
        }
        List<object> values = new List<object>();
        Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        try
        {
            while (pos < message.Length)
            {
                string name = Encoding.Unicode.GetString(message, pos + 1, message[pos] * 2);
                pos += 1 + message[pos] * 2 + 1;
                object value = ReadValue(message, ref pos);
                values.Add(value);
                if (values.Count > 2)
                {
                    parameters[name] = value;
                }
            }
        }
        catch (NotSupportedException e)
        {
            return Failure(0xFE, 8009, e.Message);
        }
        return Execute(values.Count > 0 ? values[0] as string ?? "" : "", parameters, dataFolder, 0xFE);
    }

    private static int HeadersLength(byte[] message)
    {
        return BitConverter.ToInt32(message, 0);
    }

    /// <summary>
    /// Reads TYPE_INFO and the value of a parameter: int, datetime, varbinary and nvarchar, as the program sends them.
    /// </summary>
    private static object ReadValue(byte[] message, ref int pos)
    {
        byte type = message[pos++];
        switch (type)
        {
            case 0x26:
            case 0x6F:
                {
                    int length = message[pos + 1];
                    pos += 2 + length;
                    if (length == 0)
                    {
                        return null;
                    }
                    if (type == 0x6F)
                    {
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(message, pos - 8)).AddMilliseconds(BitConverter.ToUInt32(message, pos - 4) * 10 / 3.0);
                    }
                    return length == 8 ? BitConverter.ToInt64(message, pos - 8) : length == 4 ? BitConverter.ToInt32(message, pos - 4) : length == 2 ? BitConverter.ToInt16(message, pos - 2) : (long)message[pos - 1];
                }
            case 0xA5:
            case 0xE7:
                {
                    int maxLength = BitConverter.ToUInt16(message, pos);
                    pos += 2 + (type == 0xE7 ? 5 : 0);
                    byte[] data;
                    if (maxLength == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(message, pos);
                        pos += 8;
                        if (total == ulong.MaxValue)
                        {
                            return null;
                        }
                        MemoryStream chunks = new MemoryStream();
                        for (int chunk; (chunk = BitConverter.ToInt32(message, pos)) != 0; pos += chunk)
                        {
                            pos += 4;
                            chunks.Write(message, pos, chunk);
                        }
                        pos += 4;
                        data = chunks.ToArray();
                    }
                    else
                    {
                        int length = BitConverter.ToUInt16(message, pos);
                        pos += 2;
                        if (length == 0xFFFF)
                        {
                            return null;
                        }
                        data = new byte[length];
                        Array.Copy(message, pos, data, 0, length);
                        pos += length;
                    }
                    return type == 0xE7 ? (object)Encoding.Unicode.GetString(data) : data;
                }
            default:
                // Only int, datetime, varbinary and nvarchar parameters are read here, unlike SQL
                // Server, which takes every TDS data type.
                throw new NotSupportedException("This server does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
        }
    }

    /// <summary>
    /// Runs INSERT INTO t(cols) VALUES(@p, ...): the row is stored as t/N/column under the data folder.
    /// </summary>
    private static byte[] Execute(string statement, Dictionary<string, object> parameters, string dataFolder, byte doneToken)
    {
        Match change = update.Match(statement);
        if (change.Success)
        {
            return Update(change, parameters, dataFolder, doneToken);
        }
        Match match = insert.Match(statement);
        if (!match.Success)
        {
            return Failure(doneToken, 102, "Incorrect syntax: this server runs only INSERT INTO t(cols) VALUES(@p, ...) and UPDATE t SET [column] = @p WHERE [key] = @q, not: " + statement);
        }
        string[] columns = match.Groups[2].Value.Split(',');
        string[] names = match.Groups[3].Value.Split(',');
        if (columns.Length != names.Length)
        {
            return Failure(doneToken, 110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause, or more.");
        }
        object[] row = new object[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i].Trim();
            // A literal in VALUES is turned away as an undeclared variable here, unlike SQL
            // Server, which takes constants alongside parameters.
            if (!name.StartsWith("@") || !parameters.TryGetValue(name, out row[i]))
            {
                return Undeclared(doneToken, name);
            }
        }
        lock (storeLock)
        {
            string table = Path.Combine(dataFolder, match.Groups[1].Value);
            // A table or column that was never created is made here on first use, unlike SQL
            // Server, which rejects a table it does not know with an invalid object name error.
            Directory.CreateDirectory(table);
            string folder = Path.Combine(table, (Directory.GetDirectories(table).Length + 1).ToString());
            Directory.CreateDirectory(folder);
            for (int i = 0; i < columns.Length; i++)
            {
                Store(Path.Combine(folder, columns[i].Trim().Trim('[', ']')), row[i]);
            }
        }
        return Affected(doneToken, 0xC3, 1);
    }

    /// <summary>
    /// Runs UPDATE t SET [column] = @p WHERE [key] = @q: each stored row of t whose key file holds @q gets @p as its column.
    /// </summary>
    private static byte[] Update(Match match, Dictionary<string, object> parameters, string dataFolder, byte doneToken)
    {
        foreach (string name in new[] { match.Groups[3].Value, match.Groups[5].Value })
        {
            if (!parameters.ContainsKey(name))
            {
                return Undeclared(doneToken, name);
            }
        }
        object value = parameters[match.Groups[3].Value], key = parameters[match.Groups[5].Value];
        string keyText = key == null ? null : Convert.ToString(key, CultureInfo.InvariantCulture);
        int rows = 0;
        lock (storeLock)
        {
            string table = Path.Combine(dataFolder, match.Groups[1].Value);
            foreach (string folder in Directory.Exists(table) ? Directory.GetDirectories(table) : new string[0])
            {
                string keyFile = Path.Combine(folder, match.Groups[4].Value);
                // The key matches only on the exact text stored in the file, unlike SQL Server,
                // which compares by the column's type and collation.
                if (keyText != null && File.Exists(keyFile) && File.ReadAllText(keyFile) == keyText)
                {
                    Store(Path.Combine(folder, match.Groups[2].Value.Replace("]]", "]")), value);
                    rows++;
                }
            }
        }
        return Affected(doneToken, 0xC5, rows);
    }

    /// <summary>
    /// Writes a column's value: binary values as raw bytes, times and the rest as text; a null leaves no file.
    /// </summary>
    private static void Store(string file, object value)
    {
        if (value is byte[])
        {
            File.WriteAllBytes(file, (byte[])value);
        }
        else if (value is DateTime)
        {
            File.WriteAllText(file, ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        }
        else if (value != null)
        {
            File.WriteAllText(file, Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// The DONE tokens that answer a statement (command: 0xC3 INSERT, 0xC5 UPDATE) with the rows it affected.
    /// </summary>
    private static byte[] Affected(byte doneToken, ushort command, long rows)
    {
        TokenWriter tokens = new TokenWriter();
        if (doneToken == 0xFE)
        {
            tokens.Bytes(Done(0xFF, 0x10, command, rows));
            tokens.Bytes(0x79, 0, 0, 0, 0);
            tokens.Bytes(Done(0xFE, 0, 0xE0, 0));
        }
        else
        {
            tokens.Bytes(Done(0xFD, 0x10, command, rows));
        }
        return tokens.ToArray();
    }

    private static byte[] Undeclared(byte doneToken, string name)
    {
        return Failure(doneToken, 137, "Must declare the scalar variable \"" + name + "\".");
    }

    /// <summary>
    /// An ERROR token (class 16) and the DONE that ends the request with its error bit set.
    /// </summary>
    private static byte[] Failure(byte doneToken, int number, string text)
    {
        TokenWriter error = new TokenWriter();
        error.Bytes(BitConverter.GetBytes(number));
        error.Bytes(1, 16);
        error.Bytes(BitConverter.GetBytes((ushort)text.Length));
        error.Bytes(Encoding.Unicode.GetBytes(text));
        error.Bytes(BVarChar("127.0.0.1"));
        error.Bytes(BVarChar(""));
        error.Bytes(1, 0, 0, 0);
        TokenWriter tokens = new TokenWriter();
        tokens.Token(0xAA, error.ToArray());
        tokens.Bytes(Done(doneToken, 0x02, 0, 0));
        return tokens.ToArray();
    }

    private static byte[] Done(byte token, ushort status, ushort command, long rows)
    {
        TokenWriter done = new TokenWriter();
        done.Bytes(token);
        done.Bytes(BitConverter.GetBytes(status));
        done.Bytes(BitConverter.GetBytes(command));
        done.Bytes(BitConverter.GetBytes(rows));
        return done.ToArray();
    }

    private static byte[] BVarChar(string text)
    {
        byte[] data = new byte[1 + text.Length * 2];
        data[0] = (byte)text.Length;
        Encoding.Unicode.GetBytes(text, 0, text.Length, data, 1);
        return data;
    }

    private sealed class TokenWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public void Bytes(params byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// A token with a two-byte length ahead of its data.
        /// </summary>
        public void Token(byte token, byte[] data)
        {
            Bytes(token);
            Bytes(BitConverter.GetBytes((ushort)data.Length));
            Bytes(data);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            byte[] data = new byte[1 + newValue.Length + oldValue.Length];
            data[0] = type;
            newValue.CopyTo(data, 1);
            oldValue.CopyTo(data, 1 + newValue.Length);
            Token(0xE3, data);
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }
    }
}
