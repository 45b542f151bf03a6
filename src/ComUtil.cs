using UnityEngine;
using System.Text;

/// <summary>
/// Loading and parenting helpers, and the decoding of table and network text.
/// </summary>
public class ComUtil
{
    /// <summary>
    /// A new instance of the resource at path, or null when there is none.
    /// </summary>
    public static T LoadInstance<T>(string path) where T : Object
    {
        T res = Resources.Load<T>(path);
        if (res == null)
        {
            return null;
        }
        return (T)Object.Instantiate(res);
    }

    /// <summary>
    /// Instantiates the prefab at path, sets it active or not, and returns its component T
    /// (null when the prefab or the component is missing).
    /// </summary>
    public static T LoadInstanceComponent<T>(string path, bool bActive) where T : Component
    {
        GameObject go = LoadInstance<GameObject>(path);
        if (go == null)
        {
            return null;
        }
        go.SetActive(bActive);
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Puts child under parent with the local pose it had, so it keeps its offset from the new
    /// parent.
    /// </summary>
    public static void AddGameObjectTo(Transform child, Transform parent)
    {
        Vector3 pos = child.localPosition;
        Quaternion rot = child.localRotation;
        Vector3 scale = child.localScale;
        child.parent = parent;
        child.localPosition = pos;
        child.localRotation = rot;
        child.localScale = scale;
    }

    /// <summary>
    /// Puts child under parent at the parent's origin.
    /// </summary>
    public static void AddGameObjectToZeroPos(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
    }

    public static string GetUTF8String(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Table strings are fixed-size, NUL-terminated UTF-8.
    /// </summary>
    public static string GetUTF8StringFromTableData(byte[] bytes)
    {
        int len = System.Array.IndexOf(bytes, (byte)0);
        return Encoding.UTF8.GetString(bytes, 0, len < 0 ? bytes.Length : len);
    }
}
