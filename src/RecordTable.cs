using System.Collections.Generic;
using UnityEngine;
using tsf4g_tdr_csharp;

/// <summary>
/// One data table read from a TextAsset. File layout: an Int32 record count, then that many
/// records one after another in their load() layout (host byte order, fixed 256-byte strings).
/// </summary>
public class RecordTable<T> where T : tsf4g_csharp_interface, new()
{
    private string m_name;
    private List<T> m_records = new List<T>();

    public RecordTable(string name)
    {
        m_name = name;
    }

    public int RecordNum
    {
        get { return m_records.Count; }
    }

    /// <summary>
    /// Returns null for an index outside 0..RecordNum-1.
    /// </summary>
    public T GetRecord(int index)
    {
        if (index < 0 || index >= m_records.Count)
        {
            return default(T);
        }
        return m_records[index];
    }

    /// <summary>
    /// A damaged file keeps the records read before the damage and logs the error.
    /// </summary>
    public void LoadTdrBin(TextAsset text)
    {
        m_records.Clear();
        byte[] data = text.bytes;
        TdrReadBuf buf = new TdrReadBuf(ref data, data.Length);
        buf.disableEndian();
        int count = 0;
        TdrError.ErrorType ret = buf.readInt32(ref count);
        for (int i = 0; i < count && ret == TdrError.ErrorType.TDR_NO_ERROR; i++)
        {
            T record = new T();
            ret = record.load(ref buf, 0);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                m_records.Add(record);
            }
        }
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            Log.LogError("RecordTable.LoadTdrBin: " + m_name + ": " + TdrError.getErrorString(ret));
        }
    }
}
