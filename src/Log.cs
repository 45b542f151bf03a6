/*
 * Static delegates send messages to Unity's Debug methods by default and can be reassigned.
 */
using UnityEngine;

public class Log {

    public delegate void LogFunc(string msg);
    public delegate void BreakFunc();

    public static LogFunc LogPrint = Debug.Log;
    public static LogFunc LogError = Debug.LogError;
    public static LogFunc LogWarning = Debug.LogWarning;
    public static BreakFunc LogBreak = Debug.Break;

    public static void Assert(bool cond, string msg) {

        // Logs only when AppMgr.MAIN_LOGIC_FLAG is false; it never throws or breaks.
        if (!cond && !AppMgr.MAIN_LOGIC_FLAG) {
            LogError("!!--Assert failed--!!: " + msg);

        }
    }

}
