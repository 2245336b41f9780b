// SQL Server 的替身：在 127.0.0.1 以 TDS 接受連線（預設埠 1433，第一個參數可改），
// 將每個語句交給 PostgreSQL（Npgsql）執行；目錄由 catalog.sql 的視圖以 SQL Server 的樣子回答。
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

TcpListener lListener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 1433);
lListener.Start();
while (true)
{
    TcpClient lClient = lListener.AcceptTcpClient();
    Task.Run(() => new TdsSession(lClient.GetStream()).Run());
}

/// <summary>一條 TDS 連線：對應一條 PostgreSQL 連線</summary>
class TdsSession
{
    private NetworkStream _Stream;
    private NpgsqlConnection _Conn;
    private MemoryStream _Buffer = new MemoryStream();
    private BinaryWriter _Out;

    public TdsSession(NetworkStream AStream)
    {
        _Stream = AStream;
        _Out = new BinaryWriter(_Buffer);
    }

    public void Run()
    {
        try
        {
            byte[] lHeader = new byte[8];
            while (true)
            {
                MemoryStream lMessage = new MemoryStream();
                do
                {
                    _Stream.ReadExactly(lHeader);
                    byte[] lPart = new byte[(lHeader[2] << 8 | lHeader[3]) - 8];
                    _Stream.ReadExactly(lPart);
                    lMessage.Write(lPart);
                } while ((lHeader[1] & 1) == 0);
                byte[] lData = lMessage.ToArray();
                // Message types other than prelogin, login, SQL batch and RPC get only an empty
                // reply packet, unlike SQL Server, which for example acknowledges an attention
                // with a DONE token.
                switch (lHeader[0])
                {
                    case 0x12:
                        _Out.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2 });
                        break;
                    case 0x10:
                        Login(lData);
                        break;
                    case 0x01:
                        int lStart = BitConverter.ToInt32(lData, 0);
                        Execute(Encoding.Unicode.GetString(lData, lStart, lData.Length - lStart), new List<NpgsqlParameter>());
                        break;
                    case 0x03:
                        Rpc(lData);
                        break;
                }
                Flush();
                if (_Conn == null && lHeader[0] == 0x10) return;
            }
        }
        finally
        {
            _Conn?.Dispose();
            _Stream.Dispose();
        }
    }

    /// <summary>LOGIN7：以其使用者、密碼、資料庫開啟 PostgreSQL</summary>
    private void Login(byte[] AData)
    {
        byte[] lPassword = Field(AData, 44);
        for (int i = 0; i < lPassword.Length; i++)
        {
            int lByte = lPassword[i] ^ 0xA5;
            lPassword[i] = (byte)(lByte << 4 | lByte >> 4);
        }
        string lDatabase = Encoding.Unicode.GetString(Field(AData, 68));
        NpgsqlConnectionStringBuilder lBuilder = new NpgsqlConnectionStringBuilder();
        lBuilder.Host = "localhost";
        lBuilder.Username = Encoding.Unicode.GetString(Field(AData, 40));
        lBuilder.Password = Encoding.Unicode.GetString(lPassword);
        lBuilder.Database = lDatabase;
        lBuilder.SearchPath = "public,mssql";
        try
        {
            _Conn = new NpgsqlConnection(lBuilder.ConnectionString);
            _Conn.Open();
        }
        catch (Exception E)
        {
            _Conn = null;
            Error(18456, 14, E.Message);
            return;
        }
        Token(0xAD, () =>
        {
            _Out.Write(new byte[] { 1, 0x74, 0, 0, 4 });
            BVarChar("SqlServerStub");
            _Out.Write(new byte[] { 15, 0, 0, 0 });
        });
        Token(0xE3, () =>
        {
            _Out.Write((byte)1);
            BVarChar(lDatabase);
            BVarChar("");
        });
        Token(0xE3, () => _Out.Write(new byte[] { 7, 5, 9, 4, 0xD0, 0, 0x34, 0 }));
        Done(0, 0);
    }

    /// <summary>LOGIN7 的變動欄位：位移與長度（字元數）在 APos</summary>
    private static byte[] Field(byte[] AData, int APos)
    {
        return AData.AsSpan(BitConverter.ToUInt16(AData, APos), BitConverter.ToUInt16(AData, APos + 2) * 2).ToArray();
    }

    /// <summary>RPC sp_executesql：第一個參數是語句，第二個是參數宣告，其餘是具名參數（皆為 nvarchar）</summary>
    private void Rpc(byte[] AData)
    {
        int lPos = BitConverter.ToInt32(AData, 0);
        int lNameLength = BitConverter.ToUInt16(AData, lPos);
        // The procedure name or id is skipped unread, so every RPC runs as sp_executesql with
        // nvarchar parameters, unlike SQL Server, which runs the procedure named.
        lPos += (lNameLength == 0xFFFF ? 4 : 2 + lNameLength * 2) + 2;
        List<string> lNames = new List<string>();
        List<object> lValues = new List<object>();
        while (lPos < AData.Length)
        {
            lNames.Add(Encoding.Unicode.GetString(AData, lPos + 1, AData[lPos] * 2).TrimStart('@'));
            lPos += 1 + AData[lPos] * 2 + 2;
            int lLength = BitConverter.ToUInt16(AData, lPos + 7);
            lValues.Add(lLength == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(AData, lPos + 9, lLength));
            lPos += 9 + (lLength == 0xFFFF ? 0 : lLength);
        }
        List<NpgsqlParameter> lParams = new List<NpgsqlParameter>();
        for (int i = 2; i < lNames.Count; i++) lParams.Add(new NpgsqlParameter(lNames[i], lValues[i]));
        Execute((string)lValues[0], lParams);
    }

    /// <summary>在 PostgreSQL 執行語句，結果集以 SQL Server 的樣子回答；錯誤以錯誤記號回答</summary>
    private void Execute(string ASql, List<NpgsqlParameter> AParams)
    {
        // Brackets are removed only around names made of word characters, and the replacements
        // apply everywhere in the text, string literals included, unlike SQL Server, which parses
        // the batch.
        string lSql = Regex.Replace(Regex.Replace(ASql, @"\[(\w+)\]", "$1"), @"INFORMATION_SCHEMA\.", "mssql.", RegexOptions.IgnoreCase);
        try
        {
            using NpgsqlCommand lCommand = new NpgsqlCommand(lSql, _Conn);
            lCommand.Parameters.AddRange(AParams.ToArray());
            using NpgsqlDataReader lReader = lCommand.ExecuteReader();
            do
            {
                if (lReader.FieldCount == 0) continue;
                _Out.Write((byte)0x81);
                _Out.Write((ushort)lReader.FieldCount);
                for (int i = 0; i < lReader.FieldCount; i++)
                {
                    _Out.Write(0);
                    _Out.Write((ushort)1);
                    Type lType = lReader.GetFieldType(i);
                    if (lType == typeof(bool)) _Out.Write(new byte[] { 0x68, 1 });
                    else if (lType == typeof(long)) _Out.Write(new byte[] { 0x26, 8 });
                    else if (lType == typeof(int) || lType == typeof(short)) _Out.Write(new byte[] { 0x26, 4 });
                    else _Out.Write(new byte[] { 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34 });
                    Match lSpelled = Regex.Match(ASql, @"\b" + Regex.Escape(lReader.GetName(i)) + @"\b", RegexOptions.IgnoreCase);
                    BVarChar(lSpelled.Success ? lSpelled.Value : lReader.GetName(i));
                }
                long lRows = 0;
                for (; lReader.Read(); lRows++)
                {
                    _Out.Write((byte)0xD1);
                    for (int i = 0; i < lReader.FieldCount; i++) Value(lReader.GetFieldType(i), lReader.GetValue(i));
                }
                Done(0x11, lRows);
            } while (lReader.NextResult());
            Done(0x10, Math.Max(lReader.RecordsAffected, 0));
        }
        catch (PostgresException E)
        {
            // Every PostgreSQL error is reported as number 50000 with class 16, unlike SQL Server,
            // which gives each error its own number and severity.
            Error(50000, 16, E.MessageText);
        }
    }

    /// <summary>一個欄位值：bit、int、bigint 或 nvarchar；NULL 保留</summary>
    private void Value(Type AType, object AValue)
    {
        bool lNull = AValue == DBNull.Value;
        if (AType == typeof(bool)) _Out.Write(lNull ? new byte[] { 0 } : new byte[] { 1, (bool)AValue ? (byte)1 : (byte)0 });
        else if (AType == typeof(long)) _Out.Write(lNull ? new byte[] { 0 } : new byte[] { 8 }.Concat(BitConverter.GetBytes((long)AValue)).ToArray());
        else if (AType == typeof(int) || AType == typeof(short)) _Out.Write(lNull ? new byte[] { 0 } : new byte[] { 4 }.Concat(BitConverter.GetBytes(Convert.ToInt32(AValue))).ToArray());
        else if (lNull) _Out.Write((ushort)0xFFFF);
        else
        {
            byte[] lText = Encoding.Unicode.GetBytes(Convert.ToString(AValue, CultureInfo.InvariantCulture));
            _Out.Write((ushort)lText.Length);
            _Out.Write(lText);
        }
    }

    /// <summary>錯誤記號，後接帶錯誤狀態的 DONE</summary>
    private void Error(int ANumber, byte AClass, string AMessage)
    {
        Token(0xAA, () =>
        {
            _Out.Write(ANumber);
            _Out.Write((byte)1);
            _Out.Write(AClass);
            _Out.Write((ushort)AMessage.Length);
            _Out.Write(Encoding.Unicode.GetBytes(AMessage));
            BVarChar("SqlServerStub");
            BVarChar("");
            _Out.Write(0);
        });
        Done(0x02, 0);
    }

    private void Done(ushort AStatus, long ARows)
    {
        _Out.Write((byte)0xFD);
        _Out.Write(AStatus);
        _Out.Write((ushort)0);
        _Out.Write(ARows);
    }

    /// <summary>帶兩位元組長度的記號</summary>
    private void Token(byte AToken, Action ABody)
    {
        _Out.Write(AToken);
        long lLengthPos = _Buffer.Position;
        _Out.Write((ushort)0);
        ABody();
        long lEnd = _Buffer.Position;
        _Buffer.Position = lLengthPos;
        _Out.Write((ushort)(lEnd - lLengthPos - 2));
        _Buffer.Position = lEnd;
    }

    private void BVarChar(string AText)
    {
        _Out.Write((byte)AText.Length);
        _Out.Write(Encoding.Unicode.GetBytes(AText));
    }

    /// <summary>將回應分成 4096 位元組的封包送出</summary>
    private void Flush()
    {
        byte[] lData = _Buffer.ToArray();
        _Buffer.SetLength(0);
        int lPos = 0;
        byte lPacket = 1;
        do
        {
            int lLength = Math.Min(4088, lData.Length - lPos);
            bool lLast = lPos + lLength == lData.Length;
            _Stream.Write(new byte[] { 4, lLast ? (byte)1 : (byte)0, (byte)((lLength + 8) >> 8), (byte)(lLength + 8), 0, 0, lPacket++, 0 });
            _Stream.Write(lData, lPos, lLength);
            lPos += lLength;
        } while (lPos < lData.Length);
    }
}
