/*
 * Keeps the resource tables for a single, lazily created instance and drives downloading of their
 * core entries. A rif text buffer, either built in or stored locally, is decoded into entries. The
 * built-in table fills m_innerCorRes, while the local one is split into m_coreRes (core flag 1)
 * and m_entries (every other flag). Expected MD5 values are cached in resMd5.ini and held in m_m5,
 * which ResEntryIO.CheckStatus reads. Once entries have their status set, CalDownloadQueue and
 * CalTotalAmountNeedDownload build the queue and the byte totals. OnDownload then starts one entry
 * at a time, and OnProgress and OnFinished route HTTP callbacks back to the matching entry by
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
/// <summary>
/// The download task is passed into entries and HttpMgr, which call back into OnProgress and
/// OnFinished with the resource name.
/// </summary>
public class ResCheckProfile : IEventNetIO
{
    public enum ProfileStatus
    {
        good,
        update,
    }
    // singleton
    static ResCheckProfile s_instance = null;
    public static ResCheckProfile Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ResCheckProfile();
            }
            return s_instance;
        }
    }
    public string created_date = string.Empty;
    /// <summary>
    /// All three entry tables are keyed by res_name; a name that appears twice in one rif buffer
    /// makes Dictionary.Add throw.
    /// </summary>
    public Dictionary<string, ResCheckEntry> m_entries = new Dictionary<string, ResCheckEntry>();
    public Dictionary<string, ResCheckEntry> m_coreRes = new Dictionary<string, ResCheckEntry>();
    public Dictionary<string, ResCheckEntry> m_innerCorRes = new Dictionary<string, ResCheckEntry>();
    /// <summary>
    /// Resource name mapped to its cached 32-character MD5, loaded from and saved to resMd5.ini.
    /// </summary>
    public Dictionary<string, string> m_m5 = new Dictionary<string, string>();

    public const string s_ResMd5_INIFile = "resMd5.ini";
    public ProfileStatus m_profile_status = ProfileStatus.good;
    public static string s_LatestResVer = string.Empty;

    /// <summary>
    /// Holds only core entries that are not valid, filled by CalDownloadQueue and drained by
    /// OnDownload; OnFinished puts failed entries back.
    /// </summary>
    Queue<ResCheckEntry> m_download_queue = new Queue<ResCheckEntry>();

    /// <summary>
    /// Only valid entries add to this total, and CalTotalAmountNeedDownload does not reset it.
    /// </summary>
    public int m_totalAmountToNeed;
    int m_totalAmountAlready;
    int m_totalAmountBaseAlreadyDown;
    int m_totalAmountBaseNeedDown;
    int m_totalAmountAlreadyDown;

    public int TotalAmountAlready { get { return m_totalAmountAlready; } }
    public int TotalAmountBaseAlreadyDown { get { return m_totalAmountBaseAlreadyDown; } }
    public int TotalAmountBaseNeedDown { get { return m_totalAmountBaseNeedDown; } }
    public int TotalAmountAlreadyDown { get { return m_totalAmountAlreadyDown; } }
    public Queue<ResCheckEntry> DownloadQueue { get { return m_download_queue; } }

    /// <summary>
    /// Looks up the name with AppMgr.TtlExt appended, and falls back to the built-in table while no
    /// local rif has been loaded into m_coreRes.
    /// </summary>
    public bool IsCoreFile(string _mainName)
    {
        string ttlName = _mainName + AppMgr.TtlExt;
        if (m_coreRes.Count == 0)
        {
            return m_innerCorRes.ContainsKey(ttlName);
        }
        else
        {
            return m_coreRes.ContainsKey(ttlName);
        }
    }

    //////////
    /// 步骤二： 重载res内置的md5 表(文件)
    public void RefreshResMd5FromInside()
    {
        // The built-in table is read first so that its MD5 values can overwrite the ones loaded
        // from resMd5.ini.
        this.LoadInnerRFile(); // reload in file.rif
        this.LoadResMd5FromOutside();
        // Each built-in resource gets its built-in MD5, and its local copy is deleted.
        foreach (KeyValuePair<string, ResCheckEntry> pair in m_innerCorRes)
        {
            if (m_m5.ContainsKey(pair.Key))
            {
                m_m5[pair.Key] = pair.Value.rightMd5;
            }
            else
            {
                m_m5.Add(pair.Key, pair.Value.rightMd5);
            }
            // 将原res目录下的资源文件删除
            if (File.Exists(AppMgr.sLocalResDir + "/" + pair.Key))
            {
                File.Delete(AppMgr.sLocalResDir + "/" + pair.Key);
            }
        }
        // 创建外部的新md5表
        string resMd5IniFileName = AppMgr.sLocalResDir + "/" + ResCheckProfile.s_ResMd5_INIFile;
        FileStream fs = new FileStream(resMd5IniFileName, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        // Only built-in entries are written, so any other names loaded from resMd5.ini stay in
        // memory but are gone from the file.
        foreach (ResCheckEntry en in m_innerCorRes.Values)
        {
            sw.Write("\"" + en.res_name + "\" \"" + en.rightMd5 + "\"\r\n");
        }
        sw.Flush();
        sw.Close();
        fs.Close();
    }

    // 资源md5表文件(resMd5.ini)
    public void LoadResMd5FromOutside()
    {
        // m_m5 is cleared first, so a missing, short or malformed file leaves the cache empty.
        this.m_m5.Clear();
        string resMd5IniFileName = AppMgr.sLocalResDir + "/" + ResCheckProfile.s_ResMd5_INIFile;
        if (!File.Exists(resMd5IniFileName))
        {
            return;
        }
        bool ret = true;
        using (FileStream fs = new FileStream(resMd5IniFileName, FileMode.Open))
        {
            // A file under 32 bytes cannot hold one 32-character MD5 and is treated as empty.
            if (fs.Length < 32)
            {
                return;
            }

            byte[] content = new byte[fs.Length];
            fs.Read(content, 0, (int)fs.Length);
            string tmpContent = ComUtil.GetUTF8String(content);

            // Quotes, spaces and line breaks all separate tokens, so the line "a.res" "<32 hex>"
            // gives the two tokens a.res and the MD5, and a name containing a space would split
            // into extra tokens.
            char[] splitTag = new char[] { '\"', ' ', '\r', '\n' };
            string[] contents = tmpContent.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);
            int cnt = contents.Length;
            int fieldsPerRecord = 2; // 每一条数据为2个字段组成

            // 有文件末尾存在一个不知名的空字符串，导致解析出错
            char[] tmpEndChar = contents[contents.Length - 1].ToCharArray();
            // An odd token count is allowed only when the final token begins with a NUL char,
            // which is dropped from the count.
            if (cnt % fieldsPerRecord != 0)
            {
                if ((contents[contents.Length - 1].Length == 0) || ((int)tmpEndChar[0] == 0))//特别给出对0值char的判定，bugue：由于创建fs特别大的文件异常退出造成读出的数据最后全是char的0值
                {
                    cnt--;
                    Log.LogPrint("ResCheckProfile.__FromBuffer: encountered empty string at last index!");
                }
            }
            if (cnt % fieldsPerRecord == 0)
            {// 数据条数奇偶性检测(解析内容与标记的数量平等性检测)
                for (int i = 0; i < cnt; i += fieldsPerRecord)
                {
                    // Any value that is not 32 characters long aborts parsing, and a repeated name
                    // makes Add throw.
                    if (contents[i + 1].Length != 32)
                    {// MD5值长度公式检测
                        ret = false;
                        break;
                    }
                    this.m_m5.Add(contents[i], contents[i + 1]);
                }
            }
            else
            {
                ret = false;
            }
        }
        // On failure the parse is all or nothing, so no partial table is kept.
        if (!ret)
        {// 若有解析失败，则强制清除md5表内的数据
            this.m_m5.Clear();
        }
    }
    // 获取给定资源的md5值
    public string GetResMD5(string _name)
    {
        // Returns null for a name that is not cached, which CheckStatus treats as having no cached
        // MD5.
        string _m5 = null;
        m_m5.TryGetValue(_name, out _m5);
        return _m5;
    }

    // 保存资源md5到外部表
    public void SaveResMD5(string _name, string _m5)
    {
        string resMd5IniFileName = AppMgr.sLocalResDir + "/" + ResCheckProfile.s_ResMd5_INIFile;
        // 若找到现存资源则进行替换，否则添加 再重新写外部文件，外部文件的同步工作在此执行

        if (m_m5.ContainsKey(_name))
        {
            m_m5[_name] = _m5;
        }
        else
        {
            m_m5.Add(_name, _m5);
        }

        // FileMode.Create truncates any existing file, so resMd5.ini always mirrors m_m5 after a
        // save.
        FileStream fs = new FileStream(resMd5IniFileName, FileMode.Create);  //start always create a new md5 file
        StreamWriter sw = new StreamWriter(fs);
        foreach (KeyValuePair<string, string> pair in m_m5)
        {
            sw.Write("\"" + pair.Key + "\" \"" + pair.Value + "\"\r\n");
        }
        sw.Flush();
        sw.Close();
        fs.Close();
    }

    ///////// [内部资源表 <file.rif>]
    public bool LoadInnerRFile()
    {
        bool ret = false;
        // Loads the built-in table as a TextAsset from Resources, and returns false when the asset
        // is absent or decodes to no entries.
        string LoadRFileFullName = AppMgr.InnerResRoot + "/" + AppMgr.InnerResName;
        TextAsset asset = Resources.Load(LoadRFileFullName) as TextAsset;
        if (asset != null)
        {
            ret = InnerRFileFromBuffer(asset.bytes);
        }
        Resources.UnloadAsset(asset);
        return ret;
    }

    /// <summary>
    /// Fills m_innerCorRes from a rif buffer; the version and created-date records are decoded but
    /// discarded here.
    /// </summary>
    public bool InnerRFileFromBuffer(byte[] _buffer)
    {
        // The table is cleared before decoding, so a failed decode leaves it empty.
        ClearInnerRFile();
        bool ret = false;
        string tmpLatestResVer = string.Empty;
        string tmp_created_date = string.Empty;
        List<ResCheckEntry> lstEntry = DecodeRifFileBuffer(_buffer, ref tmpLatestResVer, ref tmp_created_date);
        if (lstEntry.Count != 0)
        {
            for (int i = 0; i < lstEntry.Count; i++)
            {
                m_innerCorRes.Add(lstEntry[i].res_name, lstEntry[i]);
            }
            ret = true;
        }

        return ret;
    }

    public void ClearInnerRFile()
    {
        m_innerCorRes.Clear();
    }

    //////// [外部资源表]
    // 将res_<file>.rif解码成entry数组
    private static List<ResCheckEntry> DecodeRifFileBuffer(byte[] _buffer, ref string _LatestResVer, ref string _CreatedDate)
    {
        // Returns an empty list on any malformed input, so callers treat an empty list as failure.
        List<ResCheckEntry> tmpEntries = new List<ResCheckEntry>();

        string content = ComUtil.GetUTF8String(_buffer);

        char[] splitTag = new char[] { '\"', ' ', '\r', '\n' };
        string[] contents = content.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);
        int cnt = contents.Length;
        // Every record is four tokens: name, MD5, size and core flag, e.g. "a.res" "<md5>" "1024"
        // "1" gives res_name a.res, ttl_name a.ttl, res_size 1024 and res_isCore 1.
        int fieldsPerRecord = 4;

        // 资源版本文件末尾存在一个不知名的空字符串，导致解析出错
        char[] tmpEndChar = contents[contents.Length - 1].ToCharArray();
        // A token count that is not a multiple of four is accepted only after dropping a trailing
        // NUL token; otherwise the empty list is returned.
        if (cnt % fieldsPerRecord != 0)
        {
            if ((contents[contents.Length - 1].Length == 0) || ((int)tmpEndChar[0] == 0))//特别给出对0值char的判定，bug ：由于创建fs特别大的文件异常退出造成读出的数据最后全是char的0值
            {
                cnt--;
                Log.LogPrint("ResCheckProfile.DecodeRifFileBuffer: encountered empty string at last index!");
            }
        }
        if (cnt % fieldsPerRecord == 0)
        {
            int i = 0;
            while (i < cnt)
            {//遍历所有描述内容，将遇到的字段一次解析...
                // Version and created-date records also take four tokens; only the token after the
                // key is used.
                if (contents[i] == AppMgr.ResourceVersionKey)
                {
                    if (_LatestResVer != null)
                    {
                        _LatestResVer = contents[i + 1];
                    }
                }
                else if (contents[i] == AppMgr.s_created_date_name)
                {
                    if (_CreatedDate != null)
                    {
                        _CreatedDate = contents[i + 1];
                    }
                }
                else
                {
                    // A name that resolves outside the local res directory rejects the whole
                    // buffer, so no file operation can reach a path outside it.
                    if (!IsUnderResDir(contents[i]))
                    {//资源名解析到资源目录之外
                        Log.LogError("ResCheckProfile.DecodeRifFileBuffer: invalid res name: " + contents[i]);
                        tmpEntries.Clear();
                        return tmpEntries;
                    }
                    ResCheckEntry entry = new ResCheckEntry();
                    entry.res_name = contents[i];
                    // Requires a '.' in every resource name, because LastIndexOf returns -1
                    // without one and Substring would then throw.
                    entry.ttl_name = entry.res_name.Substring(0, entry.res_name.LastIndexOf(".")) + ".ttl";
                    entry.rightMd5 = contents[i + 1];                        //D41D8CD98F00B204E9800998ECF8427E
                    int tmpPassSize = 0;
                    byte tmpIsCore = 0;
                    // A size that is not an Int32, or a core flag that is not a byte from 0 to
                    // 255, rejects the whole buffer.
                    if (!Int32.TryParse(contents[i + 2], out tmpPassSize) || !byte.TryParse(contents[i + 3], out tmpIsCore))
                    {//尝试解析异常的情况
                        Log.LogError("ResCheckProfile.__FromBuffer: pass size or iscore failure");
                        tmpEntries.Clear();
                        return tmpEntries;
                    }
                    entry.res_size = tmpPassSize;
                    entry.res_isCore = tmpIsCore;
                    tmpEntries.Add(entry);
                }
                i += fieldsPerRecord;
            }//遍历结束
        }
        return tmpEntries;
    }


    /// <summary>
    /// Returns true only for names that resolve strictly inside the local res directory.
    /// </summary>
    private static bool IsUnderResDir(string _name)
    {
        try
        {
            // The base path is normalised to end in exactly one separator, so a sibling such as
            // "res2" cannot match the prefix "res".
            string baseDir = Path.GetFullPath(AppMgr.sLocalResDir + "/").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullName = Path.GetFullPath(AppMgr.sLocalResDir + "/" + _name);
            // Requiring a longer path rejects names that resolve to the directory itself, and an
            // exception from GetFullPath on a bad path gives false.
            return fullName.Length > baseDir.Length && fullName.StartsWith(baseDir, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns false when the platform rif file is missing or cannot be read, after logging the I/O
    /// error.
    /// </summary>
    public bool OuterRFileFromLocalFile()
    {
        bool ret = false;
        string rifFullName = AppMgr.sLocalResDir + "/" + AppMgr.PlatformRifFile;
        if (File.Exists(rifFullName))
        {
            try
            {
                FileStream fs = new FileStream(rifFullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                fs.Close();
                ret = FromBuffer(buffer);
            }
            catch (Exception e)
            {
                ret = false;
                Log.LogError("ResCheckProfile.OuterRFileFromLocalFile: io failed! excption: " + e.ToString());
            }
        }
        return ret;
    }

    /// <summary>
    /// Win32 builds take the PC path first; other runtimes are chosen by Application.platform, and
    /// unknown platforms fail.
    /// </summary>
    public bool FromBuffer(byte[] _buffer)
    {
        //首先处理编辑器|window平台
        if (AppMgr.isWin32)
        {
            return _FromBuffer_PC(_buffer);
        }

        // 按平台切分循环
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return _FromBuffer_Android(_buffer);
            case RuntimePlatform.IPhonePlayer:
                return _FromBuffer_IOS(_buffer);
            case RuntimePlatform.WindowsPlayer:
                return _FromBuffer_PC(_buffer);
            default:
                Log.LogError("ResCheckProfile.FromBuffer: unkown platform");
                break;
        }
        return false;
    }

    private bool _FromBuffer_Android(byte[] _buffer)
    {
        // ret
        bool ret = __FromBuffer(_buffer);
        ret = ret && (null != AppMgr.s_LatestResVer);
        return ret;
    }
    private bool _FromBuffer_IOS(byte[] _buffer)
    {
        // ret
        bool ret = __FromBuffer(_buffer);
        ret = ret && (null != AppMgr.s_LatestResVer);
        return ret;
    }
    private bool _FromBuffer_PC(byte[] _buffer)
    {
        bool ret = __FromBuffer(_buffer);
        ret = ret && (null != AppMgr.s_LatestResVer);
        return ret;
    }

    /// <summary>
    /// Both outer tables are cleared first, so a failed decode leaves them empty.
    /// </summary>
    private bool __FromBuffer(byte[] _buffer)
    {
        m_coreRes.Clear();
        m_entries.Clear();
        string tmpLatestResVer = string.Empty;
        // created_date is passed by reference and is updated when its record is read, even if a
        // later record makes the decode fail.
        List<ResCheckEntry> lstEntry = DecodeRifFileBuffer(_buffer, ref tmpLatestResVer, ref this.created_date);
        if (lstEntry.Count != 0)
        {
            // The global version is set only after a successful decode; if no version record is
            // present it becomes string.Empty rather than null.
            AppMgr.s_LatestResVer = tmpLatestResVer;
            for (int i = 0; i < lstEntry.Count; i++)
            {
                // Only a core flag of exactly 1 counts as core; any other value goes to m_entries.
                if (lstEntry[i].res_isCore == 1)
                    m_coreRes.Add(lstEntry[i].res_name, lstEntry[i]);
                else
                    m_entries.Add(lstEntry[i].res_name, lstEntry[i]);
            }
            return true;
        }
        return false;
    }

    //////////
    public ResCheckEntry GetEntry(string key)
    {
        ResCheckEntry entry = null;
        // Core entries are searched first; a name in neither table returns null, and the progress
        // and finish callbacks would then throw on it.
        if (!m_coreRes.TryGetValue(key, out entry))
        {
            m_entries.TryGetValue(key, out entry);
        }
        return entry;
    }

    /// <summary>
    /// Relies on CheckStatus having set each core entry's status; entries are queued in dictionary
    /// enumeration order, and non-core entries are never queued.
    /// </summary>
    public void CalDownloadQueue()
    {
        m_download_queue.Clear();
        foreach (ResCheckEntry entry in m_coreRes.Values)
        {
            if (entry.status != ResCheckEntry.EntryStatus.valid)
            {
                m_download_queue.Enqueue(entry);
            }
        }
    }

    /// <summary>
    /// Marking every core entry invalid makes ResEntryIO.OnDownload delete existing finished files,
    /// and since none is downloading, each download starts at byte 0.
    /// </summary>
    public void forceFullDownloadAnyEntryWhichIsNotValid()
    {
        foreach (ResCheckEntry entry in m_coreRes.Values)
        {
            entry.status = ResCheckEntry.EntryStatus.invalid;
        }
    }

    /// <summary>
    /// Example: core entries of 100 bytes valid, 300 bytes downloading with 120 done, and 50 bytes
    /// missing give Already 450, BaseAlreadyDown 220, BaseNeedDown 230 and AlreadyDown 0.
    /// </summary>
    public void CalTotalAmountNeedDownload()
    {
        m_totalAmountAlreadyDown = 0;
        m_totalAmountBaseAlreadyDown = 0;
        m_totalAmountAlready = 0;
        m_totalAmountBaseNeedDown = 0;
        foreach (ResCheckEntry entry in m_coreRes.Values)
        {
            switch (entry.status)
            {
                case ResCheckEntry.EntryStatus.valid:
                    m_totalAmountToNeed += entry.res_size;
                    m_totalAmountAlready += entry.res_size;
                    m_totalAmountBaseAlreadyDown += entry.res_size;
                    break;
                case ResCheckEntry.EntryStatus.unkown:
                    Log.LogError("ResCheckProfile.GetTotalAmountNeedDownload: super da bug !!!! status == unkown, name: "
                        + entry.res_name);
                    break;

                case ResCheckEntry.EntryStatus.missing:// 不能直接断言为完整，或许有rif文件下载临时文件，此种情况记做增量下载
                case ResCheckEntry.EntryStatus.invalid:// 表明本地存在的文件在校验后没有通过
                    m_totalAmountBaseNeedDown += entry.res_size;
                    m_totalAmountAlready += entry.res_size;
                    Log.LogPrint("ResCheckProfile.GetTotalAmountNeedDownload: missing or invalid, name: " + entry.res_name);
                    break;

                case ResCheckEntry.EntryStatus.downloading:
                    // Only the remaining bytes count as needed, while bytes already in the temp
                    // file count as already downloaded.
                    m_totalAmountBaseNeedDown += entry.res_size - entry.m_already_download_size;
                    m_totalAmountAlready += entry.res_size;
                    m_totalAmountBaseAlreadyDown += entry.m_already_download_size;
                    Log.LogPrint("ResCheckProfile.GetTotalAmountNeedDownload: downloading, name: " + entry.res_name);
                    break;

                default:
                    Log.LogError("ResCheckProfile.GetTotalAmountNeedDownload: super da bug !!!! status == unkown, name: "
                        + entry.res_name);
                    break;
            }
        }
    }

    public bool StillEntriesToDownload()
    {
        return m_download_queue.Count != 0;
    }

    /// <summary>
    /// Starts at most one download per call and returns its name, or null once the queue is empty.
    /// </summary>
    public string OnDownload(IEventNetIO _resCheckTask)
    {
        if (m_download_queue.Count != 0)
        {
            ResCheckEntry entry = m_download_queue.Dequeue();
            entry.OnDownload(_resCheckTask);
            return entry.res_name;
        }
        return null;
    }

    /// <summary>
    /// Bytes buffered by the entry are added to both running totals, even before they reach the
    /// temp file.
    /// </summary>
    public void OnProgress(string _name, HttpRoutine.Progress _progress)
    {
        int add_data_size = GetEntry(_name).OnProgress(_progress);
        m_totalAmountBaseAlreadyDown += add_data_size;
        m_totalAmountAlreadyDown += add_data_size;
    }

    /// <summary>
    /// The entry is found by the name carried in m_sMsgArg, and the amount added is whatever the
    /// entry's OnFinished returns, which is always 0.
    /// </summary>
    public void OnFinished(HttpRoutine _httpLoad)
    {
        ResCheckEntry entry = GetEntry(_httpLoad.m_sMsgArg);
        m_totalAmountBaseAlreadyDown += entry.OnFinished();
        // On connection failure the entry is rechecked with hashing, which deletes its temp file,
        // and is requeued, so the next attempt downloads from the start.
        if (_httpLoad.ConnectFailed)
        {
            entry.CheckStatus(true);
            m_download_queue.Enqueue(entry);
        }
    }
    #region misc
    public bool IsDownLoadOK()
    {
        return m_profile_status == ProfileStatus.good;
    }

    public void DelResFileAndTTF(string _name)
    {
        //方法作用： 删除现存的瞬态资源及ttl文件，下次启动即会重新校验,resCheckEntry内部的人工检测会失效  
        ResCheckEntry entry = GetEntry(_name);
        entry.DelResFile();
    }
    // 基于服外的资源版本 与 基于服内的资源版本 进行比较 简易判断是否需要重新拉取资源
    public static bool IsResVerChange()
    {
        // An update is needed when the outer version is null or empty, or when the built-in AppMgr
        // version is greater than it.
        string resouVerOutSide = ResCheckProfile.s_LatestResVer;

        bool isNeed = true;
        if (resouVerOutSide != null && resouVerOutSide != string.Empty)
        {
            // Both versions must parse as long, or long.Parse throws.
            long lLResouVerOutSide = long.Parse(resouVerOutSide);
            long lResouVerInSide = long.Parse(AppMgr.s_LatestResVer);
            // E.g. an outer version of 105 with a built-in version of 100 needs no update, while a
            // built-in version of 110 does.
            if (lResouVerInSide <= lLResouVerOutSide)
            {
                isNeed = false;
            }
        }
        return isNeed;
    }
    #endregion
}
