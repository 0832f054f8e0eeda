// Stand-in for SQL Server, which can't be had here. It speaks enough of SQL Server's protocol
// (TDS 7.4, unencrypted, no password check) for the unchanged SqlClient code of the libraries,
// and hands every statement on to MariaDB through MySqlConnector: a SQL batch runs as it stands,
// a procedure called by RPC runs as CALL name(parameters). Integers come back as INTN, booleans
// as BITN, everything else as NVARCHAR text; a MariaDB error comes back as a TDS error.
// Usage: dotnet SqlServer.dll [port, default 1433] [MariaDB connection string]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

// Listens on the loopback address only, unlike SQL Server, which also takes clients from the
// network, and serves each client on its own background thread; a session answers each TDS message
// with one reply built in a Tokens buffer and closes its MariaDB connection when the client
// leaves.
int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string mariaDb = args.Length > 1 ? args[1] : "Server=127.0.0.1;User ID=root";
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on port " + port);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => Session.Serve(client, mariaDb)) { IsBackground = true }.Start();
}

static class Session
{
    public static void Serve(TcpClient client, string mariaDb)
    {
        MySqlConnection db = null;
        try
        {
            using NetworkStream net = client.GetStream();
            byte[] message;
            while ((message = Read(net, out int type)) != null)
            {
                Tokens reply = new Tokens();
                try
                {
                    switch (type)
                    {
                        case 0x12: // PRELOGIN: a version, and encryption not supported
                            reply.Bytes(0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2);
                            break;
                        case 0x10: // LOGIN7
                            db = Open(mariaDb, message);
                            reply.LoginAck();
                            break;
                        case 0x01: // SQL batch
                            int headers = BitConverter.ToInt32(message, 0);
                            Run(new MySqlCommand(Encoding.Unicode.GetString(message, headers, message.Length - headers), db), reply);
                            break;
                        case 0x03: // RPC
                            Run(Rpc(message, db), reply);
                            break;
                        case 0x06: // attention
                            reply.Done(0x20, 0);
                            break;
                        default:
                            throw new NotSupportedException("TDS packet type " + type);
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    // A failing statement throws away whatever the reply already held and sends
                    // only the error, unlike SQL Server, which still sends the result sets that
                    // ran before the error.
                    reply = new Tokens();
                    // Error numbers are MariaDB's, not SQL Server's; any other exception gets
                    // 50000, the number SQL Server gives a user-defined error raised without one.
                    reply.Error(e is MySqlException sql ? sql.Number : 50000, e.Message);
                }
                Send(net, reply.ToArray());
            }
        }
        catch (IOException)
        {
        }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    static MySqlConnection Open(string mariaDb, byte[] login)
    {
        MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(mariaDb);
        string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
        if (database != "") builder.Database = database;
        MySqlConnection db = new MySqlConnection(builder.ConnectionString);
        db.Open();
        return db;
    }

    static MySqlCommand Rpc(byte[] m, MySqlConnection db)
    {
        int at = BitConverter.ToInt32(m, 0);
        int nameLength = BitConverter.ToUInt16(m, at);
        if (nameLength == 0xFFFF) throw new NotSupportedException("Procedures called by number");
        string procedure = Encoding.Unicode.GetString(m, at + 2, nameLength * 2);
        at += 2 + nameLength * 2 + 2; // name, option flags
        MySqlCommand command = new MySqlCommand { Connection = db };
        while (at < m.Length)
        {
            int length = m[at++];
            string name = Encoding.Unicode.GetString(m, at, length * 2);
            at += length * 2 + 1; // name, status
            // Only NVARCHAR parameters are read, and procedures called by number are refused,
            // while SQL Server accepts every parameter type and both forms of call.
            if (m[at] != 0xE7) throw new NotSupportedException("Parameter type 0x" + m[at].ToString("X2"));
            int maxLength = BitConverter.ToUInt16(m, at + 1);
            at += 8; // type, max length, collation
            command.Parameters.AddWithValue(name, maxLength == 0xFFFF ? Plp(m, ref at) : Text(m, ref at));
        }
        command.CommandText = "CALL " + procedure + "(" + string.Join(",", command.Parameters.Select(p => p.ParameterName)) + ")";
        return command;
    }

    static object Text(byte[] m, ref int at)
    {
        int length = BitConverter.ToUInt16(m, at);
        at += 2;
        if (length == 0xFFFF) return DBNull.Value;
        at += length;
        return Encoding.Unicode.GetString(m, at - length, length);
    }

    static object Plp(byte[] m, ref int at)
    {
        ulong total = BitConverter.ToUInt64(m, at);
        at += 8;
        if (total == ulong.MaxValue) return DBNull.Value;
        MemoryStream text = new MemoryStream();
        for (int chunk; (chunk = BitConverter.ToInt32(m, at)) != 0; at += chunk)
        {
            at += 4;
            text.Write(m, at, chunk);
        }
        at += 4;
        return Encoding.Unicode.GetString(text.ToArray());
    }

    static void Run(MySqlCommand command, Tokens reply)
    {
        using (command)
        using (MySqlDataReader reader = command.ExecuteReader())
        {
            do
            {
                if (reader.FieldCount == 0) continue;
                int[] kinds = reply.ColumnMetadata(reader);
                long rows = 0;
                for (; reader.Read(); rows++) reply.Row(reader, kinds);
                reply.Done(0x11, rows);
            } while (reader.NextResult());
            reply.Done(reader.RecordsAffected >= 0 ? 0x10 : 0, Math.Max(reader.RecordsAffected, 0));
        }
    }

    static byte[] Read(Stream net, out int type)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        do
        {
            if (net.ReadAtLeast(header, 8, false) < 8) return null;
            type = header[0];
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            net.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 1) == 0);
        return message.ToArray();
    }

    static void Send(Stream net, byte[] data)
    {
        int at = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(4088, data.Length - at);
            byte[] packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(at + length == data.Length ? 1 : 0);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            // Bytes 4 and 5 stay zero, unlike SQL Server, which puts the session's process id
            // there.
            packet[6] = packetId++;
            Buffer.BlockCopy(data, at, packet, 8, length);
            net.Write(packet);
            at += length;
        } while (at < data.Length);
    }
}

/// <summary>
/// The tokens of one reply, written in the order the client reads them.
/// </summary>
sealed class Tokens
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const int Bit = 1, Text = 0;
    readonly MemoryStream s = new MemoryStream();

    public byte[] ToArray() => s.ToArray();
    public void Bytes(params byte[] b) => s.Write(b);
    void UShort(int v) => s.Write(BitConverter.GetBytes((ushort)v));
    void Int(int v) => s.Write(BitConverter.GetBytes(v));

    void Name(string text, bool longLength)
    {
        if (longLength) UShort(text.Length);
        else Bytes((byte)text.Length);
        s.Write(Encoding.Unicode.GetBytes(text));
    }

    /// <summary>The collation the client needs for its NVARCHAR parameters, LOGINACK and DONE.</summary>
    public void LoginAck()
    {
        // Only the collation change is sent at login; SQL Server also reports the database,
        // language and packet size as environment changes.
        Bytes(0xE3, 8, 0, 7, 5);
        Bytes(Collation);
        Bytes(0);
        const string program = "SQL Server stand-in";
        Bytes(0xAD);
        UShort(1 + 4 + 1 + program.Length * 2 + 4);
        Bytes(1, 0x74, 0, 0, 4);
        Name(program, false);
        Bytes(16, 0, 0, 0);
        Done(0, 0);
    }

    public void Done(int status, long rows)
    {
        Bytes(0xFD);
        UShort(status);
        UShort(0);
        s.Write(BitConverter.GetBytes(rows));
    }

    public void Error(int number, string message)
    {
        Bytes(0xAA);
        UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4);
        Int(number);
        Bytes(1, 16);
        Name(message, true);
        Bytes(0, 0);
        Int(1);
        Done(0x02, 0);
    }

    /// <summary>One column each: user type, nullable, the type, the name. Returns each column's kind.</summary>
    public int[] ColumnMetadata(MySqlDataReader reader)
    {
        int[] kinds = new int[reader.FieldCount];
        Bytes(0x81);
        UShort(kinds.Length);
        for (int i = 0; i < kinds.Length; i++)
        {
            TypeCode code = Type.GetTypeCode(reader.GetFieldType(i));
            kinds[i] = code == TypeCode.Boolean ? Bit
                : code >= TypeCode.SByte && code <= TypeCode.Int32 ? 4
                : code == TypeCode.UInt32 || code == TypeCode.Int64 ? 8 : Text;
            Int(0);
            UShort(1);
            if (kinds[i] == Bit) Bytes(0x68, 1);
            else if (kinds[i] != Text) Bytes(0x26, (byte)kinds[i]);
            else
            {
                Bytes(0xE7);
                UShort(8000);
                Bytes(Collation);
            }
            Name(reader.GetName(i), false);
        }
        return kinds;
    }

    public void Row(MySqlDataReader reader, int[] kinds)
    {
        Bytes(0xD1);
        for (int i = 0; i < kinds.Length; i++)
        {
            if (reader.IsDBNull(i))
            {
                if (kinds[i] == Text) UShort(0xFFFF);
                else Bytes(0);
                continue;
            }
            object value = reader.GetValue(i);
            if (kinds[i] == Bit) Bytes(1, Convert.ToBoolean(value) ? (byte)1 : (byte)0);
            else if (kinds[i] == 4)
            {
                Bytes(4);
                Int(Convert.ToInt32(value));
            }
            else if (kinds[i] == 8)
            {
                Bytes(8);
                s.Write(BitConverter.GetBytes(Convert.ToInt64(value)));
            }
            else
            {
                byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                UShort(text.Length);
                s.Write(text);
            }
        }
    }
}
