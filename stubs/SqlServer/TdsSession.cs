// Stand-in for Microsoft SQL Server: one client connection. PRELOGIN is answered with
// ENCRYPT_NOT_SUP, LOGIN7 with LOGINACK, each SQL batch runs on the SQLite file and comes back as
// COLMETADATA/ROW/DONE tokens; SQLite's errors come back as ERROR tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves one connection until the client closes it or sends a message type it does not handle.
    /// The SQLite connection opened at login is shared by every batch of the session and disposed
    /// when the session ends. Every reply goes out as one tabular-result message, cut into packets
    /// by Send.
    /// </summary>
    class TdsSession
    {
        const int PacketSize = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x00 }; // Latin1_General_CI_AS

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly string databaseFile;
        SqliteConnection db;
        byte packetId;

        public TdsSession(TcpClient client, string databaseFile)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.databaseFile = databaseFile;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    // Any other type ends the session and closes the socket. That includes an RPC
                    // request, which SqlClient sends for a command with parameters or a stored
                    // procedure and which a real server runs.
                    if (type == 0x12) Send(PreLoginResponse());
                    else if (type == 0x10) Send(LoginResponse(message));
                    else if (type == 0x01) Send(RunBatch(message));
                    else if (type == 0x06) Send(Done(0x20, 0, 0));
                    else break;
                }
            }
            catch (IOException) { }
            finally
            {
                if (db != null) db.Dispose();
                client.Close();
            }
        }

        // One message: packets up to the one with the end-of-message status bit.
        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadFully(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
            } while ((header[1] & 0x01) == 0);
            return body.ToArray();
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        // A tabular-result message, cut into packets of at most PacketSize bytes.
        void Send(byte[] payload)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + chunk == payload.Length;
                byte[] packet = new byte[chunk + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)(chunk + 8);
                packet[6] = ++packetId;
                Buffer.BlockCopy(payload, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < payload.Length);
        }

        static byte[] PreLoginResponse()
        {
            // Options VERSION (6 bytes), ENCRYPTION (1), INSTOPT (1), THREADID (0), MARS (1).
            byte[][] values = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var w = new MemoryStream();
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.WriteByte((byte)i);
                w.WriteByte((byte)(offset >> 8)); w.WriteByte((byte)offset);
                w.WriteByte(0); w.WriteByte((byte)values[i].Length);
                offset += values[i].Length;
            }
            w.WriteByte(0xFF);
            foreach (byte[] v in values) w.Write(v, 0, v.Length);
            return w.ToArray();
        }

        byte[] LoginResponse(byte[] login)
        {
            // The database asked for (ibDatabase/cchDatabase at 68/70) is named back; every
            // login is accepted and works on the one SQLite file, which must exist.
            int ib = BitConverter.ToUInt16(login, 68), cch = BitConverter.ToUInt16(login, 70);
            string database = cch > 0 ? Encoding.Unicode.GetString(login, ib, cch * 2) : "master";
            var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            db = new SqliteConnection("Data Source=" + databaseFile + ";Version=3;FailIfMissing=True");
            try
            {
                db.Open();
            }
            catch (SqliteException ex)
            {
                WriteError(w, ex.Message);
                w.Write(Done(0x02, 0, 0));
                return ((MemoryStream)w.BaseStream).ToArray();
            }

            EnvChange(w, 1, BVarChar(database), BVarChar("master"));
            EnvChange(w, 7, Prefixed(Collation), new byte[] { 0 });
            EnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
            byte[] prog = BVarChar("SqlServerStandIn");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + prog.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            w.Write(prog);
            w.Write(new byte[] { 11, 0, 0, 0 });
            w.Write(Done(0, 0, 0));
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write(newValue);
            w.Write(oldValue);
        }

        static byte[] BVarChar(string s)
        {
            return Prefixed(Encoding.Unicode.GetBytes(s), s.Length);
        }

        static byte[] Prefixed(byte[] data, int count = -1)
        {
            var r = new byte[data.Length + 1];
            r[0] = (byte)(count < 0 ? data.Length : count);
            Buffer.BlockCopy(data, 0, r, 1, data.Length);
            return r;
        }

        static byte[] Done(ushort status, ushort command, long rowCount)
        {
            var r = new byte[13];
            r[0] = 0xFD;
            BitConverter.GetBytes(status).CopyTo(r, 1);
            BitConverter.GetBytes(command).CopyTo(r, 3);
            BitConverter.GetBytes(rowCount).CopyTo(r, 5);
            return r;
        }

        byte[] RunBatch(byte[] message)
        {
            // The batch text follows ALL_HEADERS, whose first 4 bytes give its whole length.
            int skip = (int)BitConverter.ToUInt32(message, 0);
            // The text reaches SQLite unchanged, and nothing translates T-SQL, so only what
            // SQLite's dialect accepts runs. On any failure the reply holds just the error, with
            // results already read dropped, where SQL Server sends the earlier statements' results
            // before the error.
            string sql = Encoding.Unicode.GetString(message, skip, message.Length - skip);
            var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            try
            {
                using (var cmd = new SqliteCommand(sql, db))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                        {
                            var rows = new List<object[]>();
                            while (reader.Read())
                            {
                                var row = new object[reader.FieldCount];
                                reader.GetValues(row);
                                rows.Add(row);
                            }
                            WriteResult(w, reader, rows);
                            w.Write(Done(0x11, 0xC1, rows.Count));
                        }
                    } while (reader.NextResult());
                    w.Write(Done(0x10, 0xC1, Math.Max(reader.RecordsAffected, 0)));
                }
            }
            catch (Exception ex)
            {
                w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                WriteError(w, ex.Message);
                w.Write(Done(0x02, 0xC1, 0));
            }
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        static void WriteError(BinaryWriter w, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = BVarChar("SqlServerStandIn");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(text);
            w.Write(server);
            w.Write((byte)0);
            w.Write(1);
        }

        // The column's TDS type follows the values it holds (SQLite types each value, not the
        // column); a column of mixed values goes as numbers if they all are, else as text.
        static Type ColumnType(SqliteDataReader reader, List<object[]> rows, int i)
        {
            var types = rows.Select(r => r[i]).Where(v => !(v is DBNull)).Select(v => v.GetType()).Distinct().ToList();
            if (types.Count == 0) return reader.GetFieldType(i) == typeof(object) ? typeof(string) : reader.GetFieldType(i);
            if (types.Count == 1) return types[0];
            if (types.All(t => t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte)))
                return typeof(long);
            if (types.All(t => t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(double) || t == typeof(float) || t == typeof(decimal)))
                return typeof(double);
            return typeof(string);
        }

        static void WriteResult(BinaryWriter w, SqliteDataReader reader, List<object[]> rows)
        {
            int count = reader.FieldCount;
            var types = new Type[count];
            var scales = new byte[count];
            w.Write((byte)0x81);
            w.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                Type t = types[i] = ColumnType(reader, rows, i);
                w.Write(0);              // UserType
                // Every column is flagged nullable and typed from its values as intn, bitn,
                // floatn, datetimen, decimal(38, widest scale), varbinary(8000) or nvarchar(4000).
                // SQL Server would report each column's declared type and nullability instead.
                w.Write((ushort)0x0001); // nullable
                if (t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte))
                {
                    w.Write((byte)0x26);
                    w.Write((byte)(t == typeof(long) ? 8 : t == typeof(int) ? 4 : t == typeof(short) ? 2 : 1));
                }
                else if (t == typeof(bool)) { w.Write((byte)0x68); w.Write((byte)1); }
                else if (t == typeof(double) || t == typeof(float)) { w.Write((byte)0x6D); w.Write((byte)8); }
                else if (t == typeof(DateTime)) { w.Write((byte)0x6F); w.Write((byte)8); }
                else if (t == typeof(decimal))
                {
                    scales[i] = (byte)rows.Select(r => r[i]).OfType<decimal>().Select(d => (decimal.GetBits(d)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
                    w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(scales[i]);
                }
                else if (t == typeof(byte[])) { w.Write((byte)0xA5); w.Write((ushort)8000); }
                else { types[i] = typeof(string); w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); }
                string name = reader.GetName(i);
                w.Write((byte)name.Length);
                w.Write(Encoding.Unicode.GetBytes(name));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < count; i++) WriteValue(w, types[i], scales[i], row[i]);
            }
        }

        static void WriteValue(BinaryWriter w, Type t, byte scale, object v)
        {
            bool isNull = v is DBNull;
            if (t == typeof(string) || t == typeof(byte[]))
            {
                if (isNull) { w.Write((ushort)0xFFFF); return; }
                byte[] data = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                w.Write((ushort)data.Length);
                w.Write(data);
                return;
            }
            if (isNull) { w.Write((byte)0); return; }
            if (t == typeof(long)) { w.Write((byte)8); w.Write(Convert.ToInt64(v)); }
            else if (t == typeof(int)) { w.Write((byte)4); w.Write((int)v); }
            else if (t == typeof(short)) { w.Write((byte)2); w.Write((short)v); }
            else if (t == typeof(byte)) { w.Write((byte)1); w.Write((byte)v); }
            else if (t == typeof(bool)) { w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); }
            else if (t == typeof(double) || t == typeof(float)) { w.Write((byte)8); w.Write(Convert.ToDouble(v)); }
            else if (t == typeof(DateTime))
            {
                // datetime: days since 1900-01-01, then 1/300 seconds since midnight.
                DateTime d = (DateTime)v;
                w.Write((byte)8);
                w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                w.Write((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
            }
            else
            {
                // decimal(38, scale): sign byte, then the unscaled value in 16 little-endian bytes.
                decimal d = (decimal)v;
                int[] bits = decimal.GetBits(d);
                BigInteger mantissa = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
                mantissa *= BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
                byte[] raw = mantissa.ToByteArray();
                byte[] fixed16 = new byte[16];
                Buffer.BlockCopy(raw, 0, fixed16, 0, Math.Min(raw.Length, 16));
                w.Write((byte)17);
                w.Write((byte)(d < 0 ? 0 : 1));
                w.Write(fixed16);
            }
        }
    }
}
