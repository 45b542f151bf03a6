/*
 * Tracks local copies of downloadable resource files and fetches them over HTTP. Each entry is
 * checked against its expected MD5, which decides whether the file is valid, missing, partly
 * downloaded or invalid. Data for each entry is received in chunks, copied into an in-memory
 * buffer and appended to a temp file named by ttl_name. When the transfer ends, the temp file is
 * renamed to res_name. ResCheckEntry holds the state of one resource and passes all file work to
 * its own ResEntryIO, and its status must be set by CheckStatus before a download starts so that
 * the resume offset is correct.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
/// <summary>
/// One resource listed in the rif table, with its expected MD5, size and core flag, plus the
/// download state that CheckStatus and the HTTP callbacks update.
/// </summary>
public class ResCheckEntry
{
    public enum EntryStatus
    {
        unkown,
        missing,
        downloading,
        invalid,
        valid,
    }
    // name like : file.res; file.ttl
    public string res_name;
    /// <summary>
    /// Temp file that receives downloaded bytes; DecodeRifFileBuffer builds it from res_name by
    /// swapping the last extension for ".ttl".
    /// </summary>
    public string ttl_name;
    public EntryStatus status = EntryStatus.unkown;
    public string fileName = null;
    public string rightMd5 = null;
    public string realMd5 = null;
    /// <summary>
    /// Expected byte size from the rif table; CheckStatus discards a temp file longer than this.
    /// </summary>
    public int res_size;
    public byte res_isCore;
    /// <summary>
    /// Length of the existing temp file, set by CheckStatus only when the status becomes
    /// downloading; it is the byte offset a resumed download starts from.
    /// </summary>
    public int m_already_download_size = 0;
    /// <summary>
    /// Retries counted per entry; OnReDownLoad accepts calls while this is 0 to 3, so four retries
    /// succeed and the fifth returns false.
    /// </summary>
    int m_reDownloadCount = 0;
    /// <summary>
    /// Each entry owns its own buffer and temp-file writer, so several entries can download without
    /// sharing buffer state.
    /// </summary>
    ResEntryIO m_io = new ResEntryIO();

    /// <summary>
    /// _isRif selects full MD5 hashing of an existing file (and discards any temp file);
    /// _is_recheck lets a cached MD5 from resMd5.ini stand in for hashing.
    /// </summary>
    public void CheckStatus(bool _isRif, bool _is_recheck = false)
    {
        m_io.CheckStatus(this, _isRif, _is_recheck);
    }

    //对恢复下载提供了处理
    public void OnDownload(IEventNetIO _resCheckTask, ThreadPriority _priority = ThreadPriority.Normal)
    {
        // Resets the write buffer and removes a res file already judged invalid before any bytes
        // arrive.
        m_io.OnDownload(this);
        // A download resumes from the temp file's length only when CheckStatus found a usable
        // partial file; otherwise it starts at byte 0, e.g. a 300-byte temp file gives from = 300.
        int from = (status == EntryStatus.downloading) ? m_already_download_size : 0;


        // IMPORTANT:(!!!)           
        // status指代资源完整性，全文检索status得知工程已经查服务器时以该status进行初始赋值
        // 对于本次下载而言，首要保证其状态的正正确性
        // make sure the name is the same as the file you want to get.
        HttpMgr.Instance.DownLoad(res_name, AppMgr.GetResDownloadUrl(res_name), (uint)from, 0
            , _resCheckTask, _priority);
    }
    /// <summary>
    /// Returns the number of bytes buffered from this chunk, which ResCheckProfile adds to its
    /// progress totals.
    /// </summary>
    public int OnProgress(HttpRoutine.Progress _progress)
    {
        return m_io.OnProgress(_progress, this);
    }
    public void OnRedirect(string _url, IEventNetIO _resCheckTask)
    {
        // revalidate active first.
        CheckStatus(true);
        // CheckStatus(true) deletes any temp file, so status is never downloading at this point
        // and the redirected download always starts at byte 0.
        m_io.OnDownload(this);

        int from = (status == EntryStatus.downloading) ? m_already_download_size : 0;
        HttpMgr.Instance.DownLoad(res_name, _url, (uint)from, 0, _resCheckTask, ThreadPriority.Normal);
    }


    /// <summary>
    /// Returns false once the retry limit is passed, leaving the caller to give up on this entry.
    /// </summary>
    public bool OnReDownLoad(IEventNetIO _resCheckTask)
    {
        if (m_reDownloadCount > 3)
        {
            return false;
        }
        ++m_reDownloadCount;

        // Rechecks without hashing, so a temp file no longer than res_size is kept and the retry
        // resumes from its end.
        CheckStatus(false, true);
        m_io.OnDownload(this);

        int from = (status == EntryStatus.downloading) ? m_already_download_size : 0;
        HttpMgr.Instance.DownLoad(res_name, AppMgr.GetResDownloadUrl(res_name),
            (uint)from, 0, _resCheckTask, ThreadPriority.Normal);
        return true;
    }

    /// <summary>
    /// Flushes the last buffered bytes and renames the temp file; the value returned is always 0.
    /// </summary>
    public int OnFinished()
    {
        // write the last
        return m_io.OnFinished(this);
    }
    #region misc
    /// <summary>
    /// Removes both the finished file and the temp file, so the next CheckStatus finds nothing and
    /// marks the entry missing unless resMd5.ini holds a matching MD5.
    /// </summary>
    public void DelResFile()
    {
        string resFileName = AppMgr.sLocalResDir + "/" + res_name;
        string tmpResFileName = AppMgr.sLocalResDir + "/" + ttl_name;
        if (File.Exists(resFileName))
        {
            File.Delete(resFileName);
        }
        if (File.Exists(tmpResFileName))
        {
            File.Delete(tmpResFileName);
        }
    }
    #endregion
}
/// <summary>
/// File I/O for one entry: decides status from the files on disk, buffers received chunks in memory
/// and appends them to the temp file.
/// </summary>
public class ResEntryIO
{
    /// <summary>
    /// Buffered bytes are written out once they exceed this 1 MB; the first buffer is allocated at
    /// twice this size.
    /// </summary>
    public const int c_mem_buffer_size = 1024 * 1024;
    public string res_path = AppMgr.sLocalResDir;
    /// <summary>
    /// Grows as needed and is dropped in OnFinished; res_mem_size counts the valid bytes at its
    /// start.
    /// </summary>
    public byte[] res_mem_buffer;
    public int res_mem_size = 0;
    /// <summary>
    /// Status is decided in order: the finished file first (by cached MD5 or hashing), then the
    /// temp file, then the cached MD5 alone; invalid is the default and any finished file not found
    /// valid is deleted.
    /// </summary>
    public void CheckStatus(ResCheckEntry _entry, bool _active, bool _is_recheck)
    {
        //if rif is not actived, but the resource is completed, it should be regarded as integrity
        _entry.status = ResCheckEntry.EntryStatus.invalid;

        string resFullName = res_path + "/" + _entry.res_name;
        if (File.Exists(resFullName))
        {
            string cached_m5 = ResCheckProfile.Instance.GetResMD5(_entry.res_name);
            // The cached MD5 is used only on a recheck; on a recheck with no cached value, or on a
            // first check, the code goes to the hashing branch.
            if ((cached_m5 != null) && _is_recheck)
            {
                if (_entry.rightMd5 == cached_m5)
                {
                    _entry.status = ResCheckEntry.EntryStatus.valid;
                }
            }
            else
            {
                Log.LogPrint("ResEntryIO.OnDownload: check md5 " + _entry.res_name);
                MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();

                FileStream fs = new FileStream(resFullName, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Hashing is done only when active; the MD5 is hex with the dashes removed, so it
                // is compared with rightMd5 as a 32-character upper-case string.
                if (_active)
                {
                    _entry.realMd5 = BitConverter.ToString(hasher.ComputeHash(fs));
                    _entry.realMd5 = _entry.realMd5.Replace("-", string.Empty);
                    if (_entry.realMd5 == _entry.rightMd5)
                    {
                        _entry.status = ResCheckEntry.EntryStatus.valid;
                    }
                    else
                    {
                        Log.LogError("ResEntryIO.OnDownload: rightMd5=" + _entry.rightMd5 + ", realMd5=" + _entry.realMd5);
                    }
                }
                else // media's md5 matching will download 10 M more data , just skip ttm :unkown->valid
                {
                    // Without hashing, an existing finished file is accepted as valid.
                    _entry.status = ResCheckEntry.EntryStatus.valid;
                }
                fs.Close();
            }

            // Invalid files are removed here so that the next download writes a fresh file.
            if (_entry.status != ResCheckEntry.EntryStatus.valid)
            {
                File.Delete(resFullName);
            }
        }
        else//res文件不在，则检测temp文件
        {
            string tmpFileName = res_path + "/" + _entry.ttl_name;
            if (File.Exists(tmpFileName))//如果存在通过temp查看下载情况
            {
                try
                {
                    FileStream fs = new FileStream(tmpFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // A temp file is discarded when active, or when it is longer than res_size,
                    // e.g. 1200 bytes for a 1000-byte resource; otherwise its length becomes the
                    // resume offset.
                    if (_active || ((fs != null) && (_entry.res_size < fs.Length)))
                    {
                        fs.Close();
                        File.Delete(tmpFileName);
                        _entry.status = ResCheckEntry.EntryStatus.missing;
                    }
                    else
                    {
                        _entry.status = ResCheckEntry.EntryStatus.downloading;
                        _entry.m_already_download_size = (int)fs.Length;
                        fs.Close();
                    }
                }
                catch (IOException e)
                {
                    Log.LogPrint("ResEntryIO::CheckStatus->SocketException:" + e.Message);
                    _entry.status = ResCheckEntry.EntryStatus.invalid;
                }
            }
            else
            {
                // With neither file present, a cached MD5 equal to rightMd5 still marks the entry
                // valid.
                string cached_m5 = ResCheckProfile.Instance.GetResMD5(_entry.res_name);
                if ((cached_m5 != null) && (_entry.rightMd5 == cached_m5))
                {
                    _entry.status = ResCheckEntry.EntryStatus.valid;
                }
                else
                {
                    _entry.status = ResCheckEntry.EntryStatus.missing;
                }
            }
        }
    }
    /// <summary>
    /// Must run before each download: it empties the buffer and deletes a finished file that is
    /// marked invalid, while a temp file is left in place so it can be resumed.
    /// </summary>
    public void OnDownload(ResCheckEntry _entry)
    {
        res_mem_size = 0;
        string resFullName = res_path + "/" + _entry.res_name;
        if (_entry.status == ResCheckEntry.EntryStatus.invalid && File.Exists(resFullName))
        {
            Log.LogPrint("ResEntryIO.OnDownload: delete invalid file: " + resFullName);
            File.Delete(resFullName);
        }
        return;
    }
    // pass 4 ex res write io , attention this method not flush the file stream for performance
    private int WriteOut(ResCheckEntry _entry)
    {
        // WriteOut returns the number of bytes appended to the temp file, or 0 when there is no
        // buffer or nothing buffered; it creates the temp file on the first write and appends on
        // later ones.
        if (res_mem_buffer == null)
        {
            Log.LogError("ResEntryIO.WriteOut: null buffer!!!!!!!!!!!!!!!!");
            return 0;
        }
        DateTime before = DateTime.Now;
        // A failed write keeps the bytes buffered for the next write and returns 0.
        int pass = res_mem_size;
        if (res_mem_size != 0)
        {
            string tmpFileFullName = res_path + "/" + _entry.ttl_name;
            try
            {
                FileStream fs = null;
                // A write that throws returns early before res_mem_size is reset, which is why
                // OnFinished can detect a failed flush.
                if (!File.Exists(tmpFileFullName))
                {
                    fs = new FileStream(tmpFileFullName, FileMode.Create, FileAccess.Write, FileShare.Read);
                }
                else
                {
                    fs = new FileStream(tmpFileFullName, FileMode.Append, FileAccess.Write, FileShare.Read);
                }

                if (fs != null)
                {
                    fs.Write(res_mem_buffer, 0, res_mem_size);
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                Log.LogError("ResIO.WriteOut: path: " + tmpFileFullName + "error!");
                Log.LogError(e.Message);
                return 0;
            }
        }
        res_mem_size = 0;
        DateTime after = DateTime.Now;
        TimeSpan diff = after.Subtract(before);
        Log.LogPrint("ResIO.WriteOut: WriteIO=" + diff.TotalMilliseconds.ToString());
        return pass;
    }

    /// <summary>
    /// The chunk is the m_nDoneBytes bytes of m_DataReceived starting at m_nLastRcvByteSize; a null
    /// progress, null data or non-positive count returns 0 and buffers nothing.
    /// </summary>
    public int OnProgress(HttpRoutine.Progress _progress, ResCheckEntry _entry)
    {
        if (_progress == null || _progress.m_DataReceived == null)
        {
            return 0;
        }
        int process_length = _progress.m_nDoneBytes;
        if (process_length <= 0)
        {
            return 0;
        }
        // init resource buffer
        if (res_mem_buffer == null)
        {
            // A first chunk larger than 2 MB gets a buffer of exactly its size, and any smaller
            // chunk gets a 2 MB buffer.
            if (process_length > 2 * c_mem_buffer_size)
            {
                res_mem_buffer = new byte[process_length];
            }
            else
            {
                res_mem_buffer = new byte[2 * c_mem_buffer_size];
            }
        }
        // Growth is exact: with 1.5 MB buffered in a 2 MB buffer and a 0.8 MB chunk, a 2.3 MB
        // array is made and the 1.5 MB is copied over.
        if (process_length + res_mem_size > res_mem_buffer.Length)
        {
            byte[] tmp = new byte[process_length + res_mem_size];
            Array.Copy(res_mem_buffer, 0, tmp, 0, res_mem_size);
            res_mem_buffer = tmp;
        }
        // copy buffer 
        Array.Copy(_progress.m_DataReceived, _progress.m_nLastRcvByteSize, res_mem_buffer, res_mem_size, process_length);
        // With 600 KB chunks, the second chunk raises res_mem_size to 1.2 MB, which passes the 1
        // MB mark and triggers a write.
        res_mem_size += process_length;

        // If this write fails, the bytes stay buffered and the buffer keeps growing until a later
        // write succeeds.
        if (res_mem_size > c_mem_buffer_size)
        {
            WriteOut(_entry);
        }
        return process_length;
    }
    /// <summary>
    /// Flushes the buffer and, if that flush succeeded, renames the temp file to the resource name;
    /// the buffer is dropped whatever the outcome.
    /// </summary>
    public int OnFinished(ResCheckEntry _entry)
    {
        // write last buffer
        WriteOut(_entry);

        string resFileName = res_path + "/" + _entry.res_name;
        string tmpResFileName = res_path + "/" + _entry.ttl_name;
        try
        {
            // A non-zero res_mem_size here means the last write failed, so the incomplete temp
            // file is left unrenamed.
            if (res_mem_size == 0 && File.Exists(tmpResFileName))
            {
                // Only a temp file that holds every byte received is renamed. File.Move throws
                // if the target exists; the exception is only logged.
                File.Move(tmpResFileName, resFileName);
            }
        }
        catch (Exception e)
        {
            Log.LogError(e.Message);
        }
        // Dropping the buffer makes the next OnProgress allocate a fresh one sized by its first
        // chunk.
        res_mem_buffer = null;
        res_mem_size = 0;
        return 0;
    }
}
/// <summary>
/// Holds the header marker for ds temp files as static fields, which serialization skips.
/// </summary>
public class DsTempFileHeader
{
    //ds temp 文件头部开始写入5个 dstd1
    [System.NonSerialized]
    public static char[] s_head = { 'd', 's', 't', 'd', '1' };
    /// <summary>
    /// Built once from s_head when the type initializes, so later changes to the s_head array do
    /// not change this string.
    /// </summary>
    [System.NonSerialized]
    public static string s_head_str = new string(s_head);
}
