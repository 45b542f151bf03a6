/// <summary>
/// Log categories of the network and platform code.
/// </summary>
public enum TLogCategories
{
    NET,
    RELEASE,
}

/// <summary>
/// Category logging on top of Log: each line is prefixed with its category.
/// </summary>
public class TLogHelper
{
    public static void Log(TLogCategories category, string msg)
    {
        global::Log.LogPrint("[" + category + "] " + msg);
    }

    public static void LogError(TLogCategories category, string msg)
    {
        global::Log.LogError("[" + category + "] " + msg);
    }
}
