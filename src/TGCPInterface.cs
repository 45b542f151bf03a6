/*
 * Declares P/Invoke bindings to the native TGCP library and wraps a few of them with static state.
 * IsInit reports true only once CreateAndInit has succeeded. StartConnection and CloseConnection
 * keep a connected flag matched to their native return codes and update it only on zero.
 * Connection start and close are private externs, so outside callers must use the wrappers to keep
 * the flag accurate. Error text is read into one shared StringBuilder.
 */
using System.Runtime.InteropServices;

public class TGCPInterface
{
    /// <summary>
    /// Every extern below loads from this one library name.
    /// </summary>
    private const string DLL_NAME = "TGCP";

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Create();

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Destory();

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Init(int driverNumber, int platformId, int authType, int logLevel, int logForceFlushType, int flags);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Fini();

    [DllImport(DLL_NAME)]
    public static extern int TGCP_SetAppid(string appid, int appidLen);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_SetToken(string value, int valueLen);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_GetAcessToken(ref char outAccToken, ref int outLen);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_RefreshToken(ref char outValue, ref int outLen);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_SetOpenid(string openid, int openidLen, int openidType);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_GetOpenid(ref char outOpenID, ref int outLen);

    [DllImport(DLL_NAME)]
    private static extern int TGCP_StartConnection(string url, int timeout);

    [DllImport(DLL_NAME)]
    private static extern int TGCP_CloseConnection();

    [DllImport(DLL_NAME)]
    public static extern int TGCP_RelayConnection(string relayip, int relayport);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Flush();

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Send(ref byte buf, int bufLen, int flags);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_Recv(ref byte buf, ref int outLen, int flags);
    
    [DllImport(DLL_NAME)]
    public static extern int TGCP_StopSession(int is_reconntect);
    
    [DllImport(DLL_NAME)]
    public static extern int TGCP_QueryStopped(ref int is_stopped, ref int is_reconntect);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_QueryWaitNotify(ref int eagain, ref uint respcode, ref uint event_count, ref uint method, int timeout_ms);

    [DllImport(DLL_NAME)]
    public static extern void TGCP_GetTdrLastErrorString(System.Text.StringBuilder out_buff, int out_len);

    [DllImport(DLL_NAME)]
    public static extern int TGCP_GetLastUnExpectedCmd();

    [DllImport(DLL_NAME)]
    private static extern void TGCP_ErrorString(int errorno, System.Text.StringBuilder buff, int bufflen);

    /// <summary>
    /// Created on first read with capacity 2048 and reused after that; each native error-string
    /// call writes into it, and ToString hands the caller a separate string.
    /// </summary>
    private static System.Text.StringBuilder m_Buffer = null;
    private static System.Text.StringBuilder buffer
    {
        get
        {
            if (m_Buffer == null)
            {
                m_Buffer = new System.Text.StringBuilder(2048);
            }
            return m_Buffer;
        }
        // Assigning null makes the next read allocate a fresh 2048-capacity builder.
        set
        {
            m_Buffer = value;
        }
    }

    /// <summary>
    /// Changed only by StartConnection and CloseConnection, and only when their native call returns
    /// 0.
    /// </summary>
    private static bool m_isConnected = false;

    public static bool IsConnected()
    {
        return m_isConnected;
    }
    
    public static int StartConnection(string url, int timeout)
    {
        // A non-zero result leaves the flag as it was, so a failed start while already connected
        // still reports connected.
        int ret =  TGCP_StartConnection(url, timeout);
        if (ret == 0)
        {
            m_isConnected = true;
        }
        return ret;
    }

    public static int CloseConnection()
    {
        // If the native close fails, the flag stays true.
        int ret = TGCP_CloseConnection();
        if (ret == 0)
        {
            m_isConnected = false;
        }
        return ret;
    }

    public static string GetTdrLastErrorString()
    {
        // The buffer's capacity is passed as the output limit, 2048 unless the buffer was
        // replaced.
        TGCP_GetTdrLastErrorString(buffer, buffer.Capacity);
        return buffer.ToString();
    }
    
    /// <summary>
    /// Runs Create, then Init, and returns the first non-zero code without setting the init flag;
    /// for example, Create returning 0 and Init returning -1 gives -1.
    /// </summary>
    public static int CreateAndInit(int platformId, int authType, int flags)
    {
        int iRet = TGCP_Create();
        if (iRet != 0)
        {
            return iRet;
        }

        // Native driverNumber gets 0, with log level 3 and flush type 2.
        iRet = TGCP_Init(0, platformId, authType, 3, 2, flags);
        if (iRet != 0)
        {
            return iRet;
        }
        // Set only after both native calls return 0, and nothing here clears it again.
        m_isInit = true;
        return 0;
    }
    private static bool m_isInit = false;
    public static bool IsInit()
    {
        return m_isInit;
    }
}

/// <summary>
/// Non-zero returns of TGCP_Send and TGCP_Recv.
/// </summary>
public enum TGCP_ERROR
{
    TGCP_ERR_SEND_FAILTURE = -1,
    TGCP_ERR_SEND_UNCOMPLETED = -2,
    TGCP_ERR_PEER_STOPPED_SESSION = -3,
}
