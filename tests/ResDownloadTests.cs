using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ResDownloadTests
{
    /// <summary>python3 -m http.server on a free port of 127.0.0.1 over a folder holding pc.rif and pc_/.</summary>
    sealed class ResServer : IDisposable
    {
        public readonly string Dir = Dir0("res-server-");
        readonly Process proc;
        public readonly string Url;

        public ResServer(string rif, params string[] files)
        {
            Directory.CreateDirectory(Dir + "/pc_");
            File.WriteAllText(Dir + "/pc.rif", rif);
            for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Dir + "/pc_/" + files[i], files[i + 1]);
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            proc = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Dir)
                { RedirectStandardOutput = true, RedirectStandardError = true });
            proc.OutputDataReceived += (s, e) => { };
            proc.ErrorDataReceived += (s, e) => { };
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();
            Url = "http://127.0.0.1:" + port + "/";
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < 5)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) { Thread.Sleep(20); }
            }
        }

        public void Dispose()
        {
            proc.Kill();
            proc.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }

    static string Dir0(string prefix) { return Path.Combine(Path.GetTempPath(), prefix + Path.GetRandomFileName()); }

    static string Md5(string text) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))); }

    static string Row(string name, string text) { return "\"" + name + "\" \"" + Md5(text) + "\" " + text.Length + " 1\r\n"; }

    /// <summary>Boots with env.ini's resRootUrl (when given) and steps frames until the menu shows, a few seconds at most.</summary>
    static string BootToMenu(string url, Action<string> prepare)
    {
        string data = Dir0("game-test-");
        Directory.CreateDirectory(data + "/pc_");
        if (url != null) File.WriteAllText(data + "/env.ini", "resRootUrl=" + url + "\r\n");
        prepare(data + "/pc_/");
        Boot.Start(data, "");
        Stopwatch sw = Stopwatch.StartNew();
        while (!Boot.Shown("PanelGameMenu") && sw.Elapsed.TotalSeconds < 5)
        {
            EngineLoop.Frame();
            Thread.Sleep(1);
        }
        return data;
    }

    [Fact]
    public void AChangedAndAMissingCoreFileAreDownloadedAndRecorded()
    {
        using (ResServer server = new ResServer(Row("a.bytes", "new a") + Row("b.bytes", "bb"), "a.bytes", "new a", "b.bytes", "bb"))
        {
            string data = BootToMenu(server.Url, res =>
            {
                File.WriteAllText(res + "a.bytes", "old a");
                File.WriteAllText(res + "resMd5.ini", "\"a.bytes\" \"" + Md5("old a") + "\"\r\n");
            });
            string res = data + "/pc_/";
            Assert.True(Boot.Shown("PanelGameMenu"));
            Assert.Equal("new a", File.ReadAllText(res + "a.bytes"));
            Assert.Equal("bb", File.ReadAllText(res + "b.bytes"));
            Assert.Empty(Directory.GetFiles(res, "*.ttl"));
            string md5s = File.ReadAllText(res + "resMd5.ini");
            Assert.Contains("\"a.bytes\" \"" + Md5("new a") + "\"", md5s);
            Assert.Contains("\"b.bytes\" \"" + Md5("bb") + "\"", md5s);
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void AFileTheServerLacksIsSkippedAndTheMenuStillShows()
    {
        using (ResServer server = new ResServer(Row("c.bytes", "cc") + Row("a.bytes", "aa"), "a.bytes", "aa"))
        {
            string data = BootToMenu(server.Url, res => { });
            string res = data + "/pc_/";
            Assert.True(Boot.Shown("PanelGameMenu"));
            Assert.Equal("aa", File.ReadAllText(res + "a.bytes"));
            Assert.False(File.Exists(res + "c.bytes"));
            Assert.DoesNotContain("c.bytes", File.ReadAllText(res + "resMd5.ini"));
            Directory.Delete(data, true);
        }
    }

    class Listener : ResMgr.IAsBundleLoadListener
    {
        public List<AssetBundle> got = new List<AssetBundle>();
        public void OnFinished(AssetBundle asBundle) { got.Add(asBundle); }
    }

    [Fact]
    public void ABundleLoadsFromTheResourceFolderAndReleasingItDoesNothing()
    {
        string data = BootToMenu(null, res => File.WriteAllText(res + "hero.bytes", "hero data"));
        Listener hero = new Listener(), none = new Listener();
        ResMgr.instance.LoadAssetBundleAsync("hero", hero);
        ResMgr.instance.LoadAssetBundleAsync("none", none);
        EngineLoop.RunFrames(5);

        AssetBundle bundle = Assert.Single(hero.got);
        Assert.Equal("hero", bundle.name);
        Assert.Equal("hero data", Encoding.UTF8.GetString(bundle.LoadAsset<TextAsset>("hero").bytes));
        Assert.Null(Assert.Single(none.got));
        Assert.False(ResMgr.instance.ReqRelease("hero"));
        Directory.Delete(data, true);
    }
}
