using UnityEngine;

/// <summary>
/// The key text matches the constant's name. Senders and readers of the parameter must use exactly
/// the same string.
/// </summary>
public class ParamDef
{
    /// <summary>
    /// Lod级数
    /// </summary>
    public const string lodLevel = "lodLevel";
}
