using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using star_def;
using UnityEngine;
using Xunit;

// PanelPayTest's button: the SDK login reaches PlatformMgr, which sets up TGCP; NetMgr connects to
// the stand-in game server (started here on a free port named in env.ini) and exchanges the
// heartbeat; the payment answers unpaid.
[Collection("Engine")]
public class LoginPayTests : IEventListener
{
    List<uint> events = new List<uint>();
    CSMsgS beat;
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
        string config = new DirectoryInfo(bin).Parent.Name;
        string dll = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/GameServer/bin", config, "net10.0/GameServer.dll"));
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" 0");
        info.RedirectStandardOutput = true;
        Process server = Process.Start(info);
        string line = server.StandardOutput.ReadLine();
        port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        return server;
    }

    // The scene objects the login, pay and network paths use, and the pay test panel.
    PanelPayTest Boot(int port)
    {
        EngineLoop.Reset();
        data = Path.Combine(Path.GetTempPath(), "loginpay-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "env.ini"), "gameServerIP=127.0.0.1\r\ngameServerPorts=" + port + "\r\n");
        Application.persistentDataPath = data;
        GameRunningFlag.instance.flag = 0;
        AndroidSdk.Install();
        GameObject root = new GameObject("Root");
        root.AddComponent<LogicCore>();
        root.AddComponent<AppMgr>();
        root.AddComponent<TimeMgr>();
        root.AddComponent<NetMgr>().AttachListenerNow(this, (uint)CSCmd.CMD_BEAT_C);
        NetMgr.instance.AttachListenerNow(this, (uint)SysEventType.NET_CON_LOST);
        NetMgr.instance.AttachListenerNow(this, (uint)SysEventType.NET_CON_ESTABLISH_FAILED);
        root.AddComponent<PlatformMgr>();
        EngineLoop.RunFrames(2);
        return ComUtil.LoadInstanceComponent<PanelPayTest>("UI/paytest", true);
    }

    static void Click(PanelPayTest panel)
    {
        UIEventListener.Get(panel.btnRestart).onClick(panel.btnRestart);
    }

    static void RunUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 10000)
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
            PanelPayTest panel = Boot(port);
            Click(panel);
            EngineLoop.RunFrames(5);
            Assert.True(TGCPInterface.IsInit());
            Assert.NotEqual("", ((IMsdkLoginSuit)PlatformSuitFactory.GetLoginSuit()).GetOpenID());
            Assert.True(NetMgr.instance.IsConnected());

            // the heartbeat goes out once 60 s have passed; its answer is event 21 on NetMgr
            EngineLoop.RunSeconds(NetMgr.NETWORKCHECK_INTERVAL);
            RunUntil(() => beat != null);
            Assert.NotNull(beat);
            Assert.Equal((int)ENetConErr.ERROR_SUCC, beat.nEno);
            Assert.True(beat.stSData.iSvrTime > 0);

            // the server stops: the loss is seen; the next login's connection is tried 4 times
            server.Kill();
            server.WaitForExit();
            RunUntil(() => events.Contains((uint)SysEventType.NET_CON_LOST));
            Assert.False(NetMgr.instance.IsConnected());
            Click(panel);
            RunUntil(() => events.Contains((uint)SysEventType.NET_CON_ESTABLISH_FAILED));
            Assert.Contains((uint)SysEventType.NET_CON_ESTABLISH_FAILED, events);
            Assert.True(Time.time > 60f + 3 * 2f);
        }
        finally
        {
            if (!server.HasExited) server.Kill();
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void PayTestButton_PaymentAnswersUnpaid()
    {
        int port;
        Process server = StartServer(out port);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        try
        {
            PanelPayTest panel = Boot(port);
            Console.SetOut(TextWriter.Synchronized(log));
            Click(panel);
            EngineLoop.RunFrames(5);
        }
        finally
        {
            Console.SetOut(console);
            server.Kill();
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
        Assert.Contains("PayTest:PayMoneyFail", log.ToString());
        Assert.DoesNotContain("PayTest:PayMoneySuccess", log.ToString());
    }
}
