using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using star_def;
using tsf4g_tdr_csharp;
using UnityEngine;
using Xunit;

// PanelPayTest's button: the SDK login reaches PlatformMgr, which sets up TGCP; NetMgr connects to
// the stand-in game server (started here on a free port named in env.ini) and exchanges the
// heartbeat; the payment answers unpaid.
[Collection("Engine")]
public class LoginPayTests : IEventListener
{
    /// <summary>
    /// Every event id heard, in arrival order; the tests search it for loss and failure events and
    /// count them.
    /// </summary>
    List<uint> events = new List<uint>();
    /// <summary>
    /// The heartbeat reply taken from the event's first parameter; it stays null until one is
    /// dispatched.
    /// </summary>
    CSMsgS beat;
    /// <summary>
    /// The data folder of the current test, deleted in each test's finally block.
    /// </summary>
    string data;

    public int GetListenerPriority(uint key) { return 0; }

    public bool HandleEvent(uint key, object param1, object param2)
    {
        events.Add(key);
        if (key == (uint)CSCmd.CMD_BEAT_C) beat = param1 as CSMsgS;
        return false;
    }

    static Process StartServer(out int port)
    {
        string bin = AppContext.BaseDirectory;
        // The parent of the output folder is the build configuration folder, so the server is
        // loaded from the same configuration as the tests.
        string config = new DirectoryInfo(bin).Parent.Name;
        string dll = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/GameServer/bin", config, "net10.0/GameServer.dll"));
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" 0");
        info.RedirectStandardOutput = true;
        Process server = Process.Start(info);
        string line = server.StandardOutput.ReadLine();
        // The server's first output line ends with ':' followed by the port it bound, which is
        // parsed from there.
        port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        // The rest of its output is drained on a background thread, so that a full pipe cannot
        // stall the server.
        new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        return server;
    }

    // The game as the start boots it, with env.ini naming the server; the script shows the pay
    // test panel and clicks its button.
    void Start(int port, string script, string ip = "127.0.0.1")
    {
        // A fresh folder per test, so no save or env.ini is carried over from another run.
        data = Path.Combine(Path.GetTempPath(), "loginpay-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "env.ini"), "gameServerIP=" + ip + "\r\ngameServerPorts=" + port + "\r\n");
        // Script times are game seconds: the panel shows at 0.1 s, and the button's first login is
        // clicked at 0.2 s.
        Boot.Start(data, "0.1 show paytest\n0.2 click paytest(Clone)/btnRestart\n" + script);
        NetMgr.instance.AttachListenerNow(this, (uint)CSCmd.CMD_BEAT_C);
        NetMgr.instance.AttachListenerNow(this, (uint)SysEventType.NET_CON_LOST);
        NetMgr.instance.AttachListenerNow(this, (uint)SysEventType.NET_CON_ESTABLISH_FAILED);
    }

    /// <summary>
    /// Runs frames until the condition holds or the wall-clock budget runs out. The sleep gives the
    /// network and the server process real time between frames. It does not report a timeout, so
    /// callers assert afterwards.
    /// </summary>
    static void RunUntil(Func<bool> done, int ms = 10000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < ms)
        {
            EngineLoop.Frame();
            Thread.Sleep(2);
        }
    }

    [Fact]
    public void PayTestButton_LogsInConnectsExchangesTheHeartbeatAndRetriesAfterTheServerStops()
    {
        int port;
        Process server = StartServer(out port);
        try
        {
            // The extra click at 70 s starts a second login; the retry checks below depend on it.
            Start(port, "70 click paytest(Clone)/btnRestart\n");
            EngineLoop.RunSeconds(0.5f);
            Assert.True(TGCPInterface.IsInit());
            Assert.NotEqual("", ((IMsdkLoginSuit)PlatformSuitFactory.GetLoginSuit()).GetOpenID());
            Assert.True(NetMgr.instance.IsConnected());

            // the heartbeat goes out once 60 s have passed; its answer is event 21 on NetMgr
            EngineLoop.RunSeconds(NetMgr.NETWORKCHECK_INTERVAL);
            // The reply needs real time as well as game time, hence the wall-clock wait.
            RunUntil(() => beat != null);
            Assert.NotNull(beat);
            Assert.Equal((int)ENetConErr.ERROR_SUCC, beat.nEno);
            Assert.True(beat.stSData.iSvrTime > 0);

            // the server stops: the loss is seen; the next login's connection (at 70 s) is tried 4 times
            server.Kill();
            server.WaitForExit();
            // A loss seen before 70 s comes from the server stopping, not from the second login.
            RunUntil(() => events.Contains((uint)SysEventType.NET_CON_LOST));
            Assert.False(NetMgr.instance.IsConnected());
            Assert.True(Time.time < 70f);
            RunUntil(() => events.Contains((uint)SysEventType.NET_CON_ESTABLISH_FAILED));
            Assert.Contains((uint)SysEventType.NET_CON_ESTABLISH_FAILED, events);
            // A failure later than 76 s fits four attempts with three 2 s waits between them,
            // starting at 70 s.
            Assert.True(Time.time > 70f + 3 * 2f);
        }
        finally
        {
            // The server is killed only if it is still running; the first test has already killed
            // it.
            if (!server.HasExited) server.Kill();
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void PayTestButton_AServerNameThatDoesNotResolveFailsTheAttemptAndTheNextLoginTriesAgain()
    {
        try
        {
            // This IP has an empty label, so the name cannot resolve and the port number is never
            // used. The extra click at 0.4 s makes a second login.
            Start(1, "0.4 click paytest(Clone)/btnRestart\n", "127.0.0..1");
            EngineLoop.RunSeconds(0.8f);
            // One failure for the click at 0.2 s and one for the click at 0.4 s: a failed attempt
            // does not stop the next login from trying.
            Assert.Equal(2, events.FindAll(e => e == (uint)SysEventType.NET_CON_ESTABLISH_FAILED).Count);
        }
        finally
        {
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void PayTestButton_AReplyThatFailsToUnpackIsNotDispatched()
    {
        // a server whose heartbeat reply arrives two bytes short
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            try
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    CSMsgS rsp = new CSMsgS();
                    rsp.nCmd = (short)CSCmd.CMD_BEAT_C;
                    rsp.stSData.iSvrTime = 1;
                    byte[] buf = new byte[1024];
                    TdrWriteBuf writer = new TdrWriteBuf(ref buf, buf.Length);
                    writer.reserve(4);
                    rsp.pack(ref writer, 0);
                    // The prefix states a length two bytes shorter than the packed message, and
                    // exactly that many bytes are sent. The framing agrees, but the message cannot
                    // unpack. Only the prefix's last byte is written; the other three stay zero.
                    int n = writer.getUsedSize() - 4 - 2;
                    buf[3] = (byte)n;
                    client.GetStream().Write(buf, 0, n + 4);
                    // Keeps the connection open while the game waits, so the outcome turns on the
                    // short reply and not on a closed socket.
                    Thread.Sleep(2000);
                }
            }
            catch (SocketException) { }
        }) { IsBackground = true }.Start();
        try
        {
            Start(((IPEndPoint)listener.LocalEndpoint).Port, "");
            EngineLoop.RunSeconds(0.5f);
            // Waits only 1.5 s, since a null reply is the expected result.
            RunUntil(() => beat != null, 1500);
            Assert.Null(beat);
        }
        finally
        {
            listener.Stop();
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void PayTestButton_PaymentAnswersUnpaid()
    {
        int port;
        Process server = StartServer(out port);
        // The console writer is kept so it can be restored in finally.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        try
        {
            // Synchronized, because output may be written from more than the test thread.
            Console.SetOut(TextWriter.Synchronized(log));
            Start(port, "");
            EngineLoop.RunSeconds(0.5f);
        }
        finally
        {
            Console.SetOut(console);
            server.Kill();
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
        // Checked after finally has restored the console and stopped the server.
        Assert.Contains("PayTest:PayMoneyFail", log.ToString());
        Assert.DoesNotContain("PayTest:PayMoneySuccess", log.ToString());
    }
}
