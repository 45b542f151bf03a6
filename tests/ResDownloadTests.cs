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
            // The rif sits at the root and the files under pc_/, so the root URL serves both.
            Directory.CreateDirectory(Dir + "/pc_");
            File.WriteAllText(Dir + "/pc.rif", rif);
            // The files come as name and content pairs: even indexes are names, odd ones their
            // text.
            for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Dir + "/pc_/" + files[i], files[i + 1]);
            // Binding port 0 makes the OS pick a free port, which is read and then released so
            // python3 can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            proc = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Dir)
                { RedirectStandardOutput = true, RedirectStandardError = true });
            // Both redirected pipes are read and dropped, so a full pipe cannot stall the server.
            proc.OutputDataReceived += (s, e) => { };
            proc.ErrorDataReceived += (s, e) => { };
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();
            Url = "http://127.0.0.1:" + port + "/";
            Stopwatch sw = Stopwatch.StartNew();
            // Polls for up to 5 s until a connection succeeds; the first success breaks out, and a
            // server that never answers lets the constructor return anyway.
            while (sw.Elapsed.TotalSeconds < 5)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) { Thread.Sleep(20); }
            }
        }

        public void Dispose()
        {
            // The process is killed and waited for before its folder is deleted, because it serves
            // from that folder.
            proc.Kill();
            proc.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Only builds a unique temp path; callers create the folder.
    /// </summary>
    static string Dir0(string prefix) { return Path.Combine(Path.GetTempPath(), prefix + Path.GetRandomFileName()); }

    /// <summary>
    /// Convert.ToHexString gives uppercase hex, the same form as the MD5s in the rif rows.
    /// </summary>
    static string Md5(string text) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))); }

    /// <summary>
    /// One core row, for example Row("b.bytes", "bb") gives the quoted name, the quoted MD5 of
    /// "bb", size 2 and flag 1; the size counts chars, which equals bytes for this ASCII text.
    /// </summary>
    static string Row(string name, string text) { return "\"" + name + "\" \"" + Md5(text) + "\" " + text.Length + " 1\r\n"; }

    /// <summary>Boots with env.ini's resRootUrl (when given) and steps frames until the menu shows, a few seconds at most.</summary>
    static string BootToMenu(string url, Action<string> prepare, Action booted = null, double seconds = 5)
    {
        string data = Dir0("game-test-");
        Directory.CreateDirectory(data + "/pc_");
        // With a null url no env.ini is written.
        if (url != null) File.WriteAllText(data + "/env.ini", "resRootUrl=" + url + "\r\n");
        // prepare gets the pc_ path with its trailing slash, so it can add files or an old
        // resMd5.ini before boot.
        prepare(data + "/pc_/");
        Boot.Start(data, "");
        // booted runs after Boot.Start but before any frame is stepped, so a listener attached
        // there sees the first events.
        if (booted != null) booted();
        Stopwatch sw = Stopwatch.StartNew();
        while (!Boot.Shown("PanelGameMenu") && sw.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Frame();
            // The 1 ms sleep gives download threads time between frames.
            Thread.Sleep(1);
        }
        return data;
    }

    [Fact]
    public void AChangedAndAMissingCoreFileAreDownloadedAndRecorded()
    {
        // Old a is recorded in resMd5.ini with its own MD5, so only the rif's new MD5 marks it
        // changed; b is not in pc_ at all.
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
            // Downloads leave no .ttl files in pc_ once they are done.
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
        // The rif lists c.bytes but the server has no such file, so its request fails while
        // a.bytes still loads.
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

    /// <summary>The bytes that HttpMgr's queued progress events carry, in order.</summary>
    class Chunks : IEventListener
    {
        public MemoryStream got = new MemoryStream();
        public int GetListenerPriority(uint key) { return 0; }
        public bool HandleEvent(uint key, object name, object progress)
        {
            HttpRoutine.Progress p = (HttpRoutine.Progress)progress;
            // Writes the slice of m_DataReceived that starts at m_nLastRcvByteSize and is
            // m_nDoneBytes long; the stream equals the file only if the events, taken in order,
            // cover it once.
            got.Write(p.m_DataReceived, p.m_nLastRcvByteSize, p.m_nDoneBytes);
            return false;
        }
    }

    [Fact]
    public void TheQueuedProgressEventsCarryTheFileAsReceived()
    {
        StringBuilder text = new StringBuilder();
        // 300000 numbers and commas make 1988890 chars, so the file arrives over many progress
        // events.
        for (int i = 0; i < 300000; i++) text.Append(i).Append(',');
        string big = text.ToString();
        using (ResServer server = new ResServer(Row("big.bytes", big), "big.bytes", big))
        {
            Chunks chunks = new Chunks();
            // The listener is attached before the first frame, so no progress event is missed.
            string data = BootToMenu(server.Url, res => { }, () => HttpMgr.Instance.AttachListenerNow(chunks, HttpMgr.EV_PROGRESS));
            Assert.Equal(big, File.ReadAllText(data + "/pc_/big.bytes"));
            Assert.True(big == Encoding.UTF8.GetString(chunks.got.ToArray()));
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void ADownloadThatStallsIsAskedForAgainWithoutTheBytesItHadBuffered()
    {
        // a server that sends the first half of a.bytes and then nothing; after the routine's 60 s
        // the file is asked for again and sent whole
        string text = new string('1', 5000) + new string('2', 5000), rif = Row("a.bytes", text);
        // A raw listener on a free port answers each request by hand, so one reply can be left
        // short.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        int asks = 0;
        // Accepted clients stay open; closing the stalled one would end its reply early rather
        // than leave it stalled.
        List<TcpClient> open = new List<TcpClient>();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient c = server.AcceptTcpClient();
                    open.Add(c);
                    byte[] head = new byte[4096];
                    // Only the first read of each request is checked; a request naming pc.rif gets
                    // the rif.
                    bool isRif = Encoding.ASCII.GetString(head, 0, c.GetStream().Read(head, 0, head.Length)).Contains("pc.rif");
                    // asks counts file requests only: the first gets the first 5000 chars, and
                    // every later one gets the whole text.
                    string body = isRif ? rif : asks++ == 0 ? text.Substring(0, 5000) : text;
                    // Content-Length always states the full length, so a short body leaves the
                    // client waiting for 5000 more bytes.
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + (isRif ? rif : text).Length + "\r\n\r\n" + body);
                    c.GetStream().Write(reply, 0, reply.Length);
                }
            }
            catch (SocketException) { }
        }) { IsBackground = true }.Start();
        // The 70 s limit covers the routine's 60 s stall plus the second download.
        string data = BootToMenu("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/", res => { }, null, 70);
        server.Stop();
        open.ForEach(c => c.Close());
        Assert.True(Boot.Shown("PanelGameMenu"));
        // Exactly one retry was made.
        Assert.Equal(2, asks);
        // The file holds the text once; the first request's 5000 buffered chars were not kept in
        // front of it.
        Assert.Equal(text, File.ReadAllText(data + "/pc_/a.bytes"));
        Directory.Delete(data, true);
    }

    [Fact]
    public void ARootUrlThatIsNotHttpTriesNoConnectionAndTheMenuStillShows()
    {
        string root = Dir0("res-root-");
        Directory.CreateDirectory(root);
        File.WriteAllText(root + "/pc.rif", Row("a.bytes", "aa"));
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        string data;
        try
        {
            // Console output is captured through a synchronized writer, since threads besides the
            // test's may write to it; the finally block restores the old writer even if boot
            // throws.
            Console.SetOut(TextWriter.Synchronized(log));
            data = BootToMenu("file://" + root + "/", res => { });
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(Boot.Shown("PanelGameMenu"));
        Assert.DoesNotContain("HttpRoutine.TryToConnect", log.ToString());
        Directory.Delete(data, true);
        Directory.Delete(root, true);
    }

    class Listener : ResMgr.IAsBundleLoadListener
    {
        public List<AssetBundle> got = new List<AssetBundle>();
        /// <summary>
        /// Adds each bundle it is given, null included, so a test can count callbacks.
        /// </summary>
        public void OnFinished(AssetBundle asBundle) { got.Add(asBundle); }
    }

    [Fact]
    public void ABundleLoadsFromTheResourceFolderAndReleasingItDoesNothing()
    {
        // With no url there is no env.ini, and hero.bytes is placed in pc_ before boot.
        string data = BootToMenu(null, res => File.WriteAllText(res + "hero.bytes", "hero data"));
        Listener hero = new Listener(), none = new Listener();
        ResMgr.instance.LoadAssetBundleAsync("hero", hero);
        ResMgr.instance.LoadAssetBundleAsync("none", none);
        // Five frames give both async loads time to call back.
        EngineLoop.RunFrames(5);

        AssetBundle bundle = Assert.Single(hero.got);
        Assert.Equal("hero", bundle.name);
        Assert.Equal("hero data", Encoding.UTF8.GetString(bundle.LoadAsset<TextAsset>("hero").bytes));
        // A bundle with no file still calls back, once, with null.
        Assert.Null(Assert.Single(none.got));
        // ReqRelease on the loaded bundle returns false.
        Assert.False(ResMgr.instance.ReqRelease("hero"));
        Directory.Delete(data, true);
    }
}
