/*
 * Reads and writes a binary actor config format: a file tag, a record count, then for each record
 * a position, a rotation, a group byte and length-prefixed data entries. Encode writes files under
 * SAVE_PATH, which is inside a Resources folder, so DecodeForRuntime can later load the same file
 * by name through Resources.Load. DecodeForEditor opens any file path directly instead. Both
 * decoders pass their stream to _DecodeFromStream, which fills the config's ordered incubator list
 * and its per-group lookup. Encode serializes each incubator through _EncodeIncubators and then
 * patches the record count in the header.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class ActorConfigUtil
{
    /// <summary>
    /// Encode appends "/&lt;configPath&gt;.bytes"; with the .bytes extension Unity imports the file
    /// as a TextAsset, and DecodeForRuntime reads its raw bytes.
    /// </summary>
    public const string SAVE_PATH = "Assets/Standard Assets/Resources/ActorConfigs";

    //for runtime only
    public static ActorConfig DecodeForRuntime(string _name)
    {
        ActorConfig rv = null;
        // The Resources path takes no extension, so a file saved by Encode as
        // ActorConfigs/level1.bytes loads here with _name "level1".
        UnityEngine.TextAsset asset = UnityEngine.Resources.Load("ActorConfigs/" + _name) as UnityEngine.TextAsset;
        if(asset != null)
        {
            // The asset bytes are wrapped in a memory stream so that runtime and editor loading
            // share one stream decoder.
            using (MemoryStream ms = new MemoryStream(asset.bytes))
            {
                rv = _DecodeFromStream(ms, _name);
                if(rv == null) { Log.LogWarning("ActorConfigUtil.DecodeForRuntime: failed!"); }
            }
        }
        else
        {
            Log.LogWarning ("ActorConfigUtil.DecodeForRuntime: failed! asset not found at: ActorConfigs/" + _name);
        }
        return rv;
    }

    //for editor only
    public static ActorConfig DecodeForEditor (string path)
    {
        ActorConfig rv = null;
        // A null or missing path returns null and logs nothing.
        if (path != null && File.Exists (path))
        {
            using (FileStream fs = new FileStream (path, FileMode.Open))
            {
                // The file name without its extension becomes the config name, the same name
                // runtime loading would pass.
                rv = _DecodeFromStream (fs, Path.GetFileNameWithoutExtension(path));
                if (rv == null) { Log.LogWarning ("ActorConfigUtil.DecodeForEditor: failed!"); }
            }
        }
        return rv;
    }

    /// <summary>
    /// Returns null on a wrong tag, an out-of-range count or any short read; once records are being
    /// read, a failure returns null and not the partly filled config.
    /// </summary>
    private static ActorConfig _DecodeFromStream(Stream s, string _name)
    {
        ActorConfig rv = null;
        if (s.CanRead)
        {
            // The header must equal FileTag byte for byte; a shorter read or any differing byte
            // rejects the stream.
            byte[] header = new byte[ActorConfig.FileTag.Length];
            if (s.Read(header, 0, header.Length) != ActorConfig.FileTag.Length)
            {
                Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                return rv;
            }
            for (int i = 0; i < header.Length; i++)
            {
                if (header[i] != ActorConfig.FileTag[i])
                {
                    Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                    return rv;
                }
            }
            int incubatorCount = 0;
            byte[] intBytes = new byte[4];
            if (s.Read(intBytes, 0, intBytes.Length) != intBytes.Length)
            {
                Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                return rv;
            }
            // BitConverter uses the machine's byte order, the same order Encode writes with.
            incubatorCount = BitConverter.ToInt32(intBytes, 0);
            // Counts from 0 to 1000 are accepted; a count of 0 gives an empty config with no
            // incubators.
            if (incubatorCount < 0 || incubatorCount > 1000)
            {
                Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                return rv;
            }


            byte[] doubleBytes = new byte[8];
            byte[] int32Bytes = new byte[4];
            
            //读取数据
            rv = new ActorConfig (_name);
            // Each record is 24 bytes of position (three doubles), 32 bytes of rotation (x, y, z,
            // w as doubles), a group byte, an entry-count byte, then the entries.
            for (int iIndex = 0; iIndex < incubatorCount; iIndex++)
            {
                //读取坐标
                double[] pos = new double[3];
                for (int iPosIdx = 0; iPosIdx < pos.Length; iPosIdx++)
                {
                    if (s.Read(doubleBytes, 0, doubleBytes.Length) != doubleBytes.Length)
                    {
                        Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                        return null;
                    }
                    pos[iPosIdx] = BitConverter.ToDouble (doubleBytes, 0);
                }
                double[] quat = new double[4];
                for (int iPosIdx = 0; iPosIdx < quat.Length; iPosIdx++)
                {
                    if (s.Read(doubleBytes, 0, doubleBytes.Length) != doubleBytes.Length)
                    {
                        Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                        return null;
                    }
                    quat[iPosIdx] = BitConverter.ToDouble (doubleBytes, 0);
                }
                // This byte is stored in the config and also used as the key of the per-group
                // lookup.
                byte type = (byte)s.ReadByte ();
                //读取配置数据
                byte dataCount = (byte)s.ReadByte();
                ActorConfig.IncubatorData[] datas = new ActorConfig.IncubatorData[dataCount];
                for (int dataIdx = 0; dataIdx < dataCount; dataIdx++)
                {
                    datas[dataIdx] = new ActorConfig.IncubatorData();
                    if (s.Read(int32Bytes, 0, int32Bytes.Length) != int32Bytes.Length)
                    {
                        Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                        return null;
                    }
                    int byteCount = BitConverter.ToInt32(int32Bytes, 0);
                    // A length of zero or less reads no bytes and leaves the entry as newly
                    // constructed, without calling Decode.
                    if (byteCount > 0)
                    {
                        byte[] dataBytes = new byte[byteCount];
                        if (s.Read(dataBytes, 0, byteCount) != byteCount)
                        {
                            Log.LogWarning("ActorConfigUtil._DecodeFromStream: Invalid file selected");
                            return null;
                        }
                        datas[dataIdx].Decode(dataBytes, 0);
                    }
                }
                // The doubles are narrowed to float to build the Vector3 and the Quaternion.
                ActorConfig.IncubatorConfig cfg = new ActorConfig.IncubatorConfig(datas, new UnityEngine.Vector3((float)pos[0], (float)pos[1], (float)pos[2]), new UnityEngine.Quaternion ((float)quat[0], (float)quat[1], (float)quat[2], (float)quat[3]), type);

                List<ActorConfig.IncubatorConfig> incubatorList = null;
                // The first record of a group creates that group's list.
                if (!rv.incubatorsByGroup.TryGetValue (type, out incubatorList))
                {
                    incubatorList = new List<ActorConfig.IncubatorConfig>();
                    rv.incubatorsByGroup.Add (type, incubatorList);
                }
                // Encode writes back incubators, so this list keeps file order. The per-type
                // lists only group the same objects.
                rv.incubators.Add(cfg);
                incubatorList.Add(cfg);
            }
        }
        else
        {
            Log.LogWarning("ActorConfigUtil._DecodeFromStream: name: " + _name + ", unable to read");
        }
        return rv;
    }

    /// <summary>
    /// Encode actor config to file.
    /// </summary>
    /// <param name="cfg">Cfg.</param>
    public static bool Encode(ActorConfig cfg)
    {
        // FileMode.Create replaces any existing file at this path.
        string encodePath = SAVE_PATH + "/" + cfg.configPath + ".bytes";
        using (FileStream stream = new FileStream(encodePath, FileMode.Create))
        {
            if(stream.CanWrite)
            {
                stream.Write(ActorConfig.FileTag, 0, ActorConfig.FileTag.Length);
                // The decoder reads exactly this many records after the header, so the count is
                // set again below to the records written (an incubator with no data entries, or
                // with 255 or more, is skipped).
                byte[] intBytes = BitConverter.GetBytes(cfg.incubators.Count);
                stream.Write(intBytes, 0, intBytes.Length);
                int written = 0;
                for (int i = 0; i < cfg.incubators.Count; i++)
                {
                    // A null result means the incubator was skipped, so it is neither written nor
                    // counted.
                    byte[] data = _EncodeIncubators (cfg.incubators [i], cfg.configPath);
                    if (data != null)
                    {
                        stream.Write(data, 0, data.Length);
                        written++;
                    }
                }
                // The stream rewinds to just past the tag to overwrite the placeholder count; for
                // example, 5 incubators with one having no data entries is rewritten from 5 to 4.
                stream.Position = ActorConfig.FileTag.Length;
                intBytes = BitConverter.GetBytes(written);
                stream.Write(intBytes, 0, intBytes.Length);
            }
            else
            {
                Log.LogWarning("ActorConfigUtil.Encode: name: " + cfg.configPath + ", unable to write");
            }
        }
        // The result is true whenever no exception is thrown, including when the stream is not
        // writable.
        return true;
    }

    /// <summary>
    /// Encode incubators' data. No header
    /// </summary>
    /// <param name="cfg">Cfg.</param>
    private static byte[] _EncodeIncubators(ActorConfig.IncubatorConfig cfg, string _name)
    {
        // Returns null when datas is null or empty, or has 255 or more entries; Encode then skips
        // the incubator.
        byte[] rv = null;
        if (cfg.datas != null && cfg.datas.Length > 0)
        {
            if (cfg.datas.Length < byte.MaxValue)
            {
                // Fixed part is 58 bytes: 24 for position, 32 for rotation, 1 group byte and 1
                // count byte. Two entries of 10 and 6 bytes give 58 + 4 + 10 + 4 + 6 = 82.
                int len = 8 * 3 + 8 * 4 + 2;
                for (int i = 0; i < cfg.datas.Length; i++)
                {
                    len += 4;
                    len += cfg.datas[i].TotalDataBytesLen();
                }
                rv = new byte[len];
                int index = 0;

                // Field order here must match the read order in _DecodeFromStream: position x, y,
                // z, then rotation x, y, z, w.
                byte[] bytes = BitConverter.GetBytes ((double)cfg.position.x);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;
                bytes = BitConverter.GetBytes ((double)cfg.position.y);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;
                bytes = BitConverter.GetBytes ((double)cfg.position.z);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;

                bytes = BitConverter.GetBytes ((double)cfg.rotation.x);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;
                bytes = BitConverter.GetBytes ((double)cfg.rotation.y);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;
                bytes = BitConverter.GetBytes ((double)cfg.rotation.z);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;
                bytes = BitConverter.GetBytes ((double)cfg.rotation.w);
                Array.Copy (bytes, 0, rv, index, bytes.Length);
                index += bytes.Length;

                rv [index++] = cfg.group;
                rv [index++] = (byte)cfg.datas.Length;
                ActorConfig.IncubatorData item = null;
                for (int i = 0; i < cfg.datas.Length; i++)
                {
                    item = cfg.datas [i];
                    // The decoder reads exactly this prefix's number of bytes for the entry, so it
                    // must equal the bytes copied below.
                    byte[] len_bytes = BitConverter.GetBytes (item.TotalDataBytesLen ());
                    Array.Copy (len_bytes, 0, rv, index, len_bytes.Length);
                    index += len_bytes.Length;

                    //encode data
                    Array.Copy (item.Encode (), 0, rv, index, item.TotalDataBytesLen ());
                    index += item.TotalDataBytesLen ();
                }
            }
            else
            {
                Log.LogWarning ("ActorConfigUtil._Encode: name: " + _name + ", actorTypeRange invalid");
            }
        }
        return rv;
    }
}
