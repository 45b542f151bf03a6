// Stands in for the game's server (the game server NetMgr talks to through TGCP): listens on
// 127.0.0.1:<port> (0: any free port; the port is printed), reads the messages the TGCP stand-in
// (stubs/tgcp) sends, each a 4-byte big-endian length and a packed CSMsgC, and answers each with a
// CSMsgS packed by star_def's own code: the heartbeat (command 21, GS2C_SVR_TIME) with the server
// time, any other command with its id and no error. One line per message on standard output.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using star_def;
using tsf4g_tdr_csharp;

public class GameServer
{
    public static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: GameServer <port>");
            return 2;
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer: listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Thread t = new Thread(() => Serve(client));
            t.IsBackground = true;
            t.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        string peer = client.Client.RemoteEndPoint.ToString();
        Console.WriteLine("GameServer: " + peer + " connected");
        try
        {
            using (client)
            {
                client.NoDelay = true;
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[4];
                while (ReadFull(stream, head, 4))
                {
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] body = new byte[Math.Max(len, 1)];
                    if (len < 0 || !ReadFull(stream, body, len))
                    {
                        break;
                    }
                    CSMsgC req = new CSMsgC();
                    TdrReadBuf reader = new TdrReadBuf(ref body, len);
                    TdrError.ErrorType err = req.unpack(ref reader, 0);
                    if (err != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        Console.WriteLine("GameServer: " + peer + " bad message (" + len + " bytes): " + TdrError.getErrorString(err));
                        continue;
                    }

                    CSMsgS rsp = new CSMsgS();
                    rsp.nEno = 0;
                    rsp.nCmd = req.nCmd;
                    if (req.nCmd == star_defMacros.GS2C_SVR_TIME)
                    {
                        rsp.stSData.iSvrTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    }
                    byte[] outBuf = new byte[1024];
                    TdrWriteBuf writer = new TdrWriteBuf(ref outBuf, outBuf.Length);
                    writer.reserve(4);
                    err = rsp.pack(ref writer, 0);
                    if (err != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        Console.WriteLine("GameServer: " + peer + " cmd " + req.nCmd + ": pack error: " + TdrError.getErrorString(err));
                        continue;
                    }
                    int n = writer.getUsedSize() - 4;
                    outBuf[0] = (byte)(n >> 24);
                    outBuf[1] = (byte)(n >> 16);
                    outBuf[2] = (byte)(n >> 8);
                    outBuf[3] = (byte)n;
                    stream.Write(outBuf, 0, n + 4);
                    Console.WriteLine("GameServer: " + peer + " cmd " + req.nCmd + " -> eno " + rsp.nEno + " cmd " + rsp.nCmd +
                                      (req.nCmd == star_defMacros.GS2C_SVR_TIME ? " time " + rsp.stSData.iSvrTime : ""));
                }
            }
        }
        catch (IOException)
        {
        }
        Console.WriteLine("GameServer: " + peer + " closed");
    }

    static bool ReadFull(NetworkStream stream, byte[] buf, int count)
    {
        int got = 0;
        while (got < count)
        {
            int n = stream.Read(buf, got, count - got);
            if (n <= 0)
            {
                return false;
            }
            got += n;
        }
        return true;
    }
}
