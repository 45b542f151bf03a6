/*
 * Manages the game's single TCP session to the game server through TGCPInterface: it resolves the
 * host, starts the connection with timed retries and checks its state every FixedUpdate. On each
 * state change it stops and joins the old worker threads. On connect it starts a sender thread
 * that drains msgSendQueue and a receiver thread that unpacks each read into a CSMsgS and queues
 * it as an event keyed by its command id. msgSendQueue is shared with the sender under the
 * m_senderCS lock. Connection steps run through events this object queues and handles itself, and
 * Disconnect records a DoAfter that is read when the loss event arrives.
 */
#region using

using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using star_def;
using tsf4g_tdr_csharp;

#endregion

/// <summary>
/// 网络连接管理类
/// 1. 处理连接相关事宜
/// 2. 处理心跳
/// </summary>
public class NetMgr : EventDispatcher, IEventListener
{
    /// <summary>
    /// Called with each non-null message passed to SendMsg, before the connection check, so it also
    /// sees messages that are then not queued.
    /// </summary>
    public delegate void OnMsgSendToQueue(CSMsgC pkg);

    public const int NETCLIENT_IDLE = 0;

    /// <summary>
    /// 连接状态标识
    /// </summary>
    public const int NETCLIENT_CONNECTED = 0;
    
    /// <summary>
    /// 一次tcp connect 最长时间
    /// </summary>
    public const int TCP_CONNECT_TIMEOUT_MS = 10000;

    /// <summary>
    /// The flags PlatformMgr passes to TGCPInterface.CreateAndInit.
    /// </summary>
    public const int TGCP_INIT_FLAGS = 0;
    /// <summary>
    /// The sender and receiver threads write a tagTFRAMEHEAD_STOP_REASON value here just before
    /// they queue NET_CON_LOST_FORCE.
    /// </summary>
    private int mStopReason;
    
    /// <summary>
    /// 用于心跳包发送
    /// </summary>
    public const float NETWORKCHECK_INTERVAL = 60.0f;

    /// <summary>
    /// 接收缓冲区大小
    /// </summary>
    public static int RECV_BUF_LEN = 1024 * 1024;

    /// <summary>
    /// 静态mNetMgrObj
    /// </summary>
    private static NetMgr mNetMgrObj;
    
    /// <summary>
    /// 心跳包 距离上次发送经过的时间
    /// </summary>
    private float mHeartBeatPassedTime;
    
    
    /// <summary>
    /// 上次连接临时cache
    /// </summary>
    private ConnectTry mCurrentTry;

    /// <summary>
    /// 消息放入发送队列前的回调
    /// </summary>
    public OnMsgSendToQueue onMsgSendToQueue;
    
    /// <summary>
    /// 连接失败的回调
    /// </summary>
    private DoAfter m_failCallback = new DoAfter();
    
    /// <summary>
    /// 线程的cs和cmd
    /// </summary>
    private object m_senderCS = new object();
    /// <summary>
    /// Both threads are replaced on each new connection; FixedUpdate terminates and joins the old
    /// pair first.
    /// </summary>
    private ReceiverThread mReceiverThread;
    private SenderThread mSenderThread;
    
    /// <summary>
    /// 发送缓冲区，避免发送过于频繁，导致服务器报错
    /// </summary>
    private List<NetPkgSuitcase> m_sendBuffer = new List<NetPkgSuitcase>();
    
    /// <summary>
    /// 发送队列
    /// </summary>
    private List<NetPkgSuitcase> msgSendQueue = new List<NetPkgSuitcase>();

    /// <summary>
    /// 记录断线原因
    /// </summary>
    public int StopReason
    {
        get
        {
            return mStopReason;
        }
        set
        {
            mStopReason = value;
        }
    }

    /// <summary>
    /// Always 0, so every event key gets the same priority.
    /// </summary>
    public int GetListenerPriority(uint key)
    {
        return 0;
    }

    /// <summary>
    /// 获取当前NetMgr静态对象
    /// </summary>
    public static NetMgr instance
    {
        // Null until Awake runs.
        get { return mNetMgrObj; }
    }

    /// <summary>
    /// 是否加载完成利用是否存在NetMgr对象判定
    /// </summary>
    public static bool IsLoaded
    {
        get { return mNetMgrObj != null; }
    }

    /// <summary>
    /// 是否已经建立通讯
    /// </summary>
    /// <returns></returns>
    public bool IsConnected()
    {
        // TGCP must be initialised before its connection state is queried.
        if (!TGCPInterface.IsInit())
        {
            return false;
        }
        return TGCPInterface.IsConnected();
    }

    /// <summary>
    /// 在 Awake 中完成静态对象引用
    /// </summary>
    public void Awake()
    {
        mNetMgrObj = this;
    }

    // Use this for initialization
    private void Start()
    {
        // Registers this dispatcher with LogicCore, then subscribes itself to the connection and
        // logout events that HandleEvent handles.
        LogicCore.Instance.AttachDispatcherNow(this);

        AttachListenerNow(this, (uint) SysEventType.NET_CON_LOST_FORCE);
        AttachListenerNow(this, (uint) SysEventType.NET_CON_LOST);
        AttachListenerNow(this, (uint) SysEventType.LOGOUT_MSDK);
        AttachListenerNow(this, (uint) SysEventType.NET_CON_ESTABLISH_NEW_TRY);
        AttachListenerNow(this, (uint) SysEventType.NET_CON_ESTABLISH_RE_TRY);
        AttachListenerNow(this, (uint) SysEventType.NET_CON_ESTABLISH_FAILED);
    }

    private void OnDestroy()
    {
        // Closes the connection and waits for the sender and receiver threads before the listeners
        // are detached and before TGCP is finalised and destroyed at the end.
        Disconnect(new DoAfter(DoAfterDisconnect.Nothing, null));
        WaitTermination();

        if (LogicCore.IsExist)
        {
            LogicCore.Instance.DetachDispatcherNow(this);
        }

        DetachListenerNow(this, (uint) SysEventType.NET_CON_LOST_FORCE);
        DetachListenerNow(this, (uint) SysEventType.NET_CON_LOST);
        DetachListenerNow(this, (uint) SysEventType.LOGOUT_MSDK);
        DetachListenerNow(this, (uint) SysEventType.NET_CON_ESTABLISH_NEW_TRY);
        DetachListenerNow(this, (uint) SysEventType.NET_CON_ESTABLISH_RE_TRY);
        DetachListenerNow(this, (uint) SysEventType.NET_CON_ESTABLISH_FAILED);
        
        TGCPInterface.TGCP_Fini();
        TGCPInterface.TGCP_Destory();
    }

    private void FixedUpdate()
    {
        if (!TGCPInterface.IsInit())
        {
            return;
        }

        bool isConnected = IsConnected();
        // The NET_CONNETCTED flag holds the state seen on the previous step, so this branch runs
        // once per transition, not every step.
        if (isConnected != GameRunningFlag.instance.hasFlag(GameRunningFlagType.NET_CONNETCTED))
        {
            // we must terminate & wait for previous threads
            // before the threads of a new session are started
            SetTerminateFlag();
            WaitTermination();

            if (isConnected)
            {
                // The attempt is finished, so its host list and retry count are dropped.
                mCurrentTry = null;
                StartSendThread();
                StartReceiveThread();
                GameRunningFlag.instance.AddFlag(GameRunningFlagType.NET_SHOULD_AUTO_CONNECT);
                GameRunningFlag.instance.AddFlag(GameRunningFlagType.NET_CONNETCTED);
                // Success of an attempt is only recognised here; _ConnectAsyncWithUrl leaves
                // NET_ESTABLISHING set when StartConnection returns 0.
                GameRunningFlag.instance.RemoveFlag(GameRunningFlagType.NET_ESTABLISHING);
                // Queued after the threads start and the flags are set, so listeners see a ready
                // connection.
                QueueEvent((uint) SysEventType.NET_CON_ESTABLISH_SUCC, null);
            }
            else
            {
                GameRunningFlag.instance.RemoveFlag(GameRunningFlagType.NET_CONNETCTED);
                // Losing the connection also drops authorisation, so the first SendMsg after
                // reconnecting takes the unauthorised path again.
                GameRunningFlag.instance.RemoveFlag(GameRunningFlagType.NET_AUTHORIZED);
                // HandleEvent receives this and reads m_failCallback to decide what to log.
                QueueEvent((uint) SysEventType.NET_CON_LOST, null);
            }
        }

        mHeartBeatPassedTime += Time.deltaTime;
        // Time.deltaTime inside FixedUpdate is the fixed step, so with a 0.02 s step about 3000
        // steps pass before a beat. The timer keeps running while disconnected, so the first check
        // after connecting may send a beat at once.
        if (mHeartBeatPassedTime > NETWORKCHECK_INTERVAL && isConnected)
        {
            SendHeartBeat();
            mHeartBeatPassedTime = 0.0f;
        }
    }

    /// <summary>
    /// Aborts URL connection.
    /// </summary>
    /// <param name="afterDisconnection">After disconnection.</param>
    public void Disconnect(DoAfter afterDisconnection)
    {
        // Overwrites any earlier DoAfter, even with null; the value is read later when
        // NET_CON_LOST is handled.
        m_failCallback = afterDisconnection;
        // Only signals the threads and does not wait for them; FixedUpdate or OnDestroy joins them
        // later.
        SetTerminateFlag();

        TGCPInterface.CloseConnection();
    }

    /// <summary>
    /// 检查是否需要连接
    /// true if connect
    /// </summary>
    /// <returns></returns>
    private bool ConnectIfNeeded()
    {
        // While an attempt is already running this returns false, so SendMsg goes on to queue the
        // message even though no connection exists.
        if (!IsConnected() && !GameRunningFlag.instance.hasFlag(GameRunningFlagType.NET_ESTABLISHING))
        {
            GameRunningFlag.instance.AddFlag(GameRunningFlagType.NET_ESTABLISHING);
            // The attempt itself starts when HandleEvent receives NET_CON_ESTABLISH_NEW_TRY.
            QueueEvent((uint) SysEventType.NET_CON_ESTABLISH_NEW_TRY, null);

            return true;
        }
        return false;
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    private void ConnectAsyncWithUrl()
    {
        if (IsConnected())
        {
            // Any live connection is dropped first, which also replaces m_failCallback with a
            // Nothing DoAfter.
            Disconnect(new DoAfter(DoAfterDisconnect.Nothing, null));
        }

        // Domain Check
        mCurrentTry = new ConnectTry();
        // This is a blocking DNS lookup on the calling thread. All addresses are stored, but
        // _ConnectAsyncWithUrl only uses m_hosts[0]. A failed lookup stores none, so the attempt
        // fails there.
        IPAddress[] hosts = new IPAddress[0];
        try
        {
            hosts = Dns.GetHostAddresses(AppMgr.s_GameServerIP);
        }
        catch (System.Net.Sockets.SocketException e)
        {
            TLogHelper.Log(TLogCategories.NET, "NetMgr.ConnectAsyncWithUrl: " + e.Message);
        }
        for (int i = 0; i < hosts.Length; i++)
        {
            mCurrentTry.m_hosts.Add(hosts[i]);
        }

        _ConnectAsyncWithUrl();
    }

    /// <summary>
    /// 异步连接
    /// </summary>
    private void _ConnectAsyncWithUrl()
    {
        // An empty host list means the DNS lookup found nothing or failed, so the attempt ends at
        // once with NET_CON_ESTABLISH_FAILED queued.
        if (mCurrentTry == null || mCurrentTry.m_hosts.Count == 0)
        {
            TLogHelper.Log(TLogCategories.NET, "m_currentTry=" + (mCurrentTry == null ? 0 : mCurrentTry.m_hosts.Count));
            _ConnectFail();
            return;
        }

        // Set again here because a NET_CON_ESTABLISH_RE_TRY event reaches this method directly,
        // without going through ConnectIfNeeded.
        GameRunningFlag.instance.AddFlag(GameRunningFlagType.NET_ESTABLISHING);

        // The seed is reset on every attempt, so each retry may pick a different port from
        // AppMgr.s_GameServerPorts while the host stays the same.
        UnityEngine.Random.seed = Environment.TickCount;
        IPAddress hostIp = mCurrentTry.m_hosts[0];
		// Random.Range with int bounds excludes the upper bound, so with three ports the index is
		// 0, 1 or 2.
		int port = AppMgr.s_GameServerPorts[UnityEngine.Random.Range(0, AppMgr.s_GameServerPorts.Length)];

        // try this host for 3 times
        TLogHelper.Log(TLogCategories.NET, "HttpMgr._ConnectAsyncWithUrl: try url: " + hostIp.ToString() +
                                         " port: " + port.ToString());

        string serverUrl = "tcp://" + hostIp.ToString() + ":" + port + "?" + "reuse=1";

        int ret = TGCPInterface.StartConnection(serverUrl, TCP_CONNECT_TIMEOUT_MS);
        // A non-zero return means the start failed; after a zero return the outcome is left to
        // FixedUpdate.
        if (ret != 0)
        {
            TLogHelper.Log(TLogCategories.NET, "tryCount=" + mCurrentTry.tryCount);
            
            // tryCount starts at 3 and drops by one per failure, so if each scheduled call runs
            // once there are up to four StartConnection calls, 2 s apart, before _ConnectFail.
            if (mCurrentTry.tryCount > 0)
            {
                TLogHelper.Log(TLogCategories.NET, "tryCount" );
                mCurrentTry.tryCount--;
                TimeMgr.instance.SetInterval(2.0f, _ConnectAsyncWithUrl);
            }
            else
            {
                TLogHelper.Log(TLogCategories.NET, "_ConnectFail,ret=" + ret);
                _ConnectFail();
            }
        }
    }

    /// <summary>
    /// connect fail
    /// </summary>
    private void _ConnectFail()
    {
        // Clearing the attempt makes a later NET_CON_ESTABLISH_RE_TRY fail immediately in
        // _ConnectAsyncWithUrl.
        mCurrentTry = null;

        GameRunningFlag.instance.RemoveFlag(GameRunningFlagType.NET_ESTABLISHING);
        QueueEvent( (uint) SysEventType.NET_CON_ESTABLISH_FAILED, null );
    }

    /// <summary>
    /// One connection attempt: the resolved addresses and the retries left.
    /// </summary>
    private class ConnectTry
    {
        public List<IPAddress> m_hosts = new List<IPAddress>();
        public int tryCount = 3;
    }

    /// <summary>
    /// 断开连接后的处理
    /// </summary>
    public class DoAfter
    {
        /// <summary>
        /// The default constructor leaves reason at Nothing, the enum's zero value, and detail
        /// empty; the other constructor stores detail as given, even null.
        /// </summary>
        public DoAfterDisconnect reason;
        public string detail = string.Empty;

        public DoAfter()
        {
        }

        public DoAfter(DoAfterDisconnect reason, string detail)
        {
            this.detail = detail;
            this.reason = reason;
        }

        /// <summary>
        /// Used on MSDK logout so that a later connection loss logs no entrance reason.
        /// </summary>
        public void Reset()
        {
            reason = DoAfterDisconnect.Nothing;
            detail = string.Empty;
        }
    }

    public enum DoAfterDisconnect
    {
        Nothing = 0,
        ServerDisconnectGoToEntrance = 1,
        ServerCmdErrJustTip = 2,
        ServerKickOffGotoEntrance = 3,
        JustGoToEntrance = 4,
    }

    public enum tagTFRAMEHEAD_STOP_REASON
    {
        TFRAMEHEAD_REASON_NONE = 0,
        TFRAMEHEAD_REASON_IDLE_CLOSE = 1,
        TFRAMEHEAD_REASON_PEER_CLOSE = 2,
        TFRAMEHEAD_REASON_NETWORK_FAIL = 3,
        TFRAMEHEAD_REASON_BAD_PKGLEN = 4,
        TFRAMEHEAD_REASON_EXCEED_LIMIT = 5,
        TFRAMEHEAD_REASON_TCONND_SHUTDOWN = 6,
        TFRAMEHEAD_REASON_SELF_CLOSE = 7,
        TFRAMEHEAD_REASON_AUTH_FAIL = 8,
        TFRAMEHEAD_REASON_SYNACK_FAIL = 9,
        TFRAMEHEAD_REASON_WR_BLOCKED = 10,
        TFRAMEHEAD_REASON_SEQUENCE_INVALID = 11,
        TFRAMEHEAD_REASON_TRANS_RELAY = 12,
        TFRAMEHEAD_REASON_TRANS_LOST = 13,
        TFRAMEHEAD_REASON_RELAY_FAIL = 14,
        TFRAMEHEAD_REASON_MBA_FAIL = 15,
        TFRAMEHEAD_REASON_MBA_TIMEOUT = 16,
        TFRAMEHEAD_REASON_TAOWEI_IDPW_ERROR = 19,
        TFRAMEHEAD_REASON_CLIENT_CLOSE = 21,
        TFRAMEHEAD_REASON_COUNT = 22,
    }

    /// <summary>
    /// Either thread may be null before the first connection; only existing threads are signalled.
    /// </summary>
    public void SetTerminateFlag()
    {
        if (mSenderThread != null)
        {
            mSenderThread.SetTerminateFlag();
        }
        if (mReceiverThread != null)
        {
            mReceiverThread.SetTerminateFlag();
        }
    }

    /// <summary>
    /// Every caller in this class sets the terminate flag first, which is what makes each thread's
    /// loop exit.
    /// </summary>
    public void WaitTermination()
    {
        if (mSenderThread != null)
        {
            mSenderThread.WaitTermination();
        }
        if (mReceiverThread != null)
        {
            mReceiverThread.WaitTermination();
        }
    }

    /// <summary>
    /// 开启receive 接收线程
    /// </summary>
    protected void StartReceiveThread()
    {
        // The receiver keeps this NetMgr so it can queue each package as an event on it.
        mReceiverThread = new ReceiverThread(this);
        mReceiverThread.Run();
    }

    /// <summary>
    /// 开启send 发送线程
    /// </summary>
    protected void StartSendThread()
    {
        // The sender shares msgSendQueue and m_senderCS with this object, so messages added under
        // the lock here are seen by the thread.
        mSenderThread = new SenderThread(msgSendQueue, m_senderCS);
        mSenderThread.Run();
    }

    /// <summary>
    /// 游戏退出时(有DontDestroyOnLoad且没有执行OnDestory的都会执行)
    /// </summary>
    public override void OnApplicationQuit()
    {
        // Closes the connection without waiting for the threads; OnDestroy is the path that joins
        // them.
        Disconnect(new DoAfter(DoAfterDisconnect.Nothing, null));
		
		base.OnApplicationQuit();
    }

    /// <summary>
    /// 断线
    /// </summary>
    /// <param name="pauseStatus"></param>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            TLogHelper.Log(TLogCategories.RELEASE, "NetMgr.OnApplicationPause: entering background, shut down connection");
            // Only entering the background disconnects; resuming does not reconnect here, and the
            // next SendMsg starts a new attempt through ConnectIfNeeded.
            Disconnect(new DoAfter(DoAfterDisconnect.Nothing, "NetMgr.OnApplicationPause entering back ground"));
        }
    }

    /// <summary>
    /// 处理事件
    /// 1. 收到断开服务器的消息时断开服务器连接
    /// </summary>
    /// <param name="evt">Evt.</param>
    /// <param name="param1">Parameter1.</param>
    /// <param name="param2">Parameter2.</param>
    public bool HandleEvent(uint evt, object param1, object param2)
    {
        // Every case returns false.
        switch (evt)
        {
            case (uint) SysEventType.NET_CON_ESTABLISH_NEW_TRY:
                TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_ESTABLISH_NEW_TRY");
                ConnectAsyncWithUrl();
                return false;

            case (uint) SysEventType.NET_CON_ESTABLISH_RE_TRY:
                TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_ESTABLISH_RE_TRY");
                // Retries reuse mCurrentTry without a new DNS lookup; if it is null, the attempt
                // fails at once.
                _ConnectAsyncWithUrl();
                return false;

            case (uint) SysEventType.NET_CON_LOST_FORCE:
                TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_LOST_FORCE.");
                // A param1 that is not a DoAfter becomes null here.
                var doAfter = param1 as DoAfter;
                Disconnect(doAfter);
                return false;
            case (uint)SysEventType.NET_CON_LOST:
                TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_LOST");

                // A null here comes from a NET_CON_LOST_FORCE whose param1 was not a DoAfter.
                if (this.m_failCallback == null)
                {
                    return false;
                }
                // Nothing is what this class's own Disconnect calls pass; other reasons, such as
                // those the worker threads send, are logged at release level.
                if (this.m_failCallback.reason != DoAfterDisconnect.Nothing)
                {
                    TLogHelper.Log(TLogCategories.RELEASE, "NetMgr.HandleEvent: CON_LOST, " +
                                                           "asking to jump back to Entrance, reason: " + m_failCallback.reason.ToString() + ". detail: " + m_failCallback.detail);
                }
                
                // Each reason is only logged; no navigation happens in this handler.
                if (m_failCallback.reason == DoAfterDisconnect.ServerDisconnectGoToEntrance)
                {
                    TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_LOST: ServerDisconnectGoToEntrance");
                }
                else if (m_failCallback.reason == DoAfterDisconnect.ServerCmdErrJustTip)
                {
                    TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_LOST: ServerCmdErrJustTip");
                }
                else if (m_failCallback.reason == DoAfterDisconnect.ServerKickOffGotoEntrance)
                {
                    TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_LOST: ServerKickOffGotoEntrance");
                }
                else if (m_failCallback.reason == DoAfterDisconnect.JustGoToEntrance)
                {
                    TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_LOST: JustGoToEntrance");
                }
                return false;
            case (uint) SysEventType.LOGOUT_MSDK:
                {
                    PlatformSuitFactory.GetLoginSuit().Logout();
                }
                // Clearing the reason stops a disconnect that follows logout from being logged as
                // a server-side drop.
                this.m_failCallback.Reset();
                return false;
            case (uint) SysEventType.NET_CON_ESTABLISH_FAILED:
                TLogHelper.Log(TLogCategories.NET, "NetMgr.HandleEvent: CON_ESTABLISH_FAILED");
                mCurrentTry = null;
                // Messages held back in m_sendBuffer while unauthorised are discarded along with
                // the failed attempt.
                lock (m_senderCS)
                {
                    m_sendBuffer.Clear();
                }
                return false;

            default:
                return false;
        }
    }

    /// <summary>
    /// 发送心跳包
    /// </summary>
    private void SendHeartBeat()
    {
        CSMsgC outMsg = new CSMsgC();
        outMsg.nCmd = (int)CSCmd.CMD_BEAT_C;
        lock (m_senderCS)
        {
            // Heartbeats go straight to the send queue with rid and npcId 0 and skip the
            // authorisation check in SendMsg.
            msgSendQueue.Add(new NetPkgSuitcase(outMsg, false, 0, 0));
        }
    }

    public CSMsgC GenerateAGetRolePkg()
    {
        return null;
    }

    /// <summary>
    /// 投递给服务器网络消息
    /// </summary>
    /// <param name="msg">投递服务器CSMsgC</param>
    /// <param name="forceSend">发送消息到队列尾端</param>
    /// <param name="rid">角色ID</param>
    /// <param name="npcId">NPC唯一ID</param>
    public void SendMsg(CSMsgC msg, bool forceSend, int rid = -1, int npcId = -1)
    {
        if (msg == null)
        {
            return;
        }

        if (onMsgSendToQueue != null)
        {
            onMsgSendToQueue(msg);
        }
        // When this starts a new attempt, the message is dropped rather than queued for after the
        // connection.
        if (ConnectIfNeeded())
        {
            return;
        }

        // at first time of un-authorized, add Get User Info ahead
        if(!GameRunningFlag.instance.hasFlag(GameRunningFlagType.NET_AUTHORIZED))
        {
            
            // A heartbeat and the get-role package go ahead of the held message, which waits in
            // m_sendBuffer instead of the send queue.
            SendHeartBeat();
            lock (m_senderCS)
            {
                msgSendQueue.Add(new NetPkgSuitcase(GenerateAGetRolePkg(), false));
            }
            m_sendBuffer.Add(new NetPkgSuitcase(msg, forceSend, rid, npcId));
            return;
        }
        lock (m_senderCS)
        {
            msgSendQueue.Add(new NetPkgSuitcase(msg, forceSend, rid, npcId));
        }
    }
    
    /// <summary>
    /// sender线程
    /// </summary>
    private class SenderThread : BasicThread
    {
        /// <summary>
        /// Holds the packed bytes of one package at a time; the same buffer is reused for every
        /// send.
        /// </summary>
        private const int SEND_BUF_MAX_LEN = 1024 * 512;

        //数据队列锁
        private object m_senderCS;

        /// <summary>
        /// 发送消息队列
        /// </summary>
        private List<NetPkgSuitcase> msgQueue;

        /// <summary>
        /// 发送缓存
        /// </summary>
        private byte[] mSendBuffer = new byte[SEND_BUF_MAX_LEN];

        /// <summary>
        /// Main data structure
        /// </summary>
        /// <param name="msgQueue">Message queue.</param>
        public SenderThread(List<NetPkgSuitcase> msgQueue, object cs)
        {
            m_senderCS = cs;
            this.msgQueue = msgQueue;
        }

        /// <summary>
        /// 当线程启动后执行这个函数
        /// 内部处理发送逻辑
        /// 1. 加锁后返回信息队列第一个消息
        /// 2. 序列化CSMsgC
        /// 3. 发送数据序列化后数据
        /// </summary>
        protected override void Main()
        {
            TLogHelper.Log(TLogCategories.NET, "NetMgr.SenderThread.Main: Begin");
            while (!IsTerminateFlagSet())
            {
                bool doSleep = false;
                CSMsgC pkgToSend = null;
                lock (m_senderCS)
                {
                    if (msgQueue.Count > 0)
                    {
                        // Only the head is taken per pass, under the lock, so SendMsg can add
                        // messages while a send is in progress.
                        NetPkgSuitcase msgInQueue = msgQueue[0];
                        msgQueue.RemoveAt(0);
                        pkgToSend = msgInQueue.msg;
                    }
                    else
                    {
                        doSleep = true;
                    }
                }

                // A suitcase whose msg is null is removed and skipped.
                if (pkgToSend != null)
                {
                    //发送数据
                    TLogHelper.Log(TLogCategories.NET, "NetMgr.SenderThread.Main: sending cmd id: " + pkgToSend.nCmd.ToString());

                    //序列化
                    tsf4g_tdr_csharp.TdrWriteBuf outWriter = new tsf4g_tdr_csharp.TdrWriteBuf(ref mSendBuffer, mSendBuffer.Length);
                    tsf4g_tdr_csharp.TdrError.ErrorType isOk = pkgToSend.pack(ref outWriter, 0);
                    if (isOk != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        //序列化错误
                        TLogHelper.LogError(TLogCategories.NET, "NetMgr.SenderThread.Main: pack error : " + TdrError.getErrorString(isOk));
                        // The package is already removed from the queue, so a pack error drops it
                        // and the loop moves on without sleeping.
                        continue;
                    }
                    int nSendLen = outWriter.getUsedSize();

                    // Passing a ref to the first byte hands TGCP the start of the buffer, and
                    // nSendLen limits the send to the packed bytes.
                    int ret = TGCPInterface.TGCP_Send(ref mSendBuffer[0], nSendLen, 0);
                    if (ret != 0)
                    {
                        switch ((TGCP_ERROR) ret)
                        {
                            case TGCP_ERROR.TGCP_ERR_SEND_FAILTURE:
                            {
                                // StopReason is written from this worker thread before the event
                                // is queued.
                                NetMgr.instance.StopReason = (int)tagTFRAMEHEAD_STOP_REASON.TFRAMEHEAD_REASON_NETWORK_FAIL;
                                // A failed send is not retried; the package is lost and the main
                                // flow is asked to disconnect with a go-to-entrance reason.
                                NetMgr.instance.QueueEvent((uint) SysEventType.NET_CON_LOST_FORCE,new DoAfter(DoAfterDisconnect.ServerDisconnectGoToEntrance,"TGCP " + isOk));
                                break;
                            }

                            case TGCP_ERROR.TGCP_ERR_SEND_UNCOMPLETED:
                            {
                                // An incomplete send is flushed, and the package is not sent
                                // again.
                                TGCPInterface.TGCP_Flush();
                                break;
                            }
                        }

                        TLogHelper.Log(TLogCategories.NET, "TGCP_Send error. ret=" + ret);
                    }
                }

                if (doSleep)
                {
                    // Sleeps only when the queue was empty, so a backlog drains back to back.
                    System.Threading.Thread.Sleep(15);
                }
            }

            TLogHelper.Log(TLogCategories.NET, "NetMgr.SenderThread.Main: End");
        }
    }

    /// <summary>
    /// Receiver thread.
    /// 1. 监听本地是否有TGCP接收到包，有则启动
    /// 2. 读取TGCP包，并序列化
    /// 3. 事件到主线程
    /// </summary>
    private class ReceiverThread : BasicThread
    {
        private const uint RECV_BUF_MAX_LEN = 1024 * 512;

        /// <summary>
        /// 包的最小长度
        /// </summary>
        private const uint RECV_MIN_LEN = 1;

        /// <summary>
        /// 接收解析缓存
        /// </summary>
        private byte[] TmpRecvBuf;

        /// <summary>
        /// 接收临时缓存
        /// </summary>
        private byte[] recvBuffer;
        
        /// <summary>
        /// 接收数据长度
        /// </summary>
        private int nRecvLen;

        /// <summary>
        /// 接收队列
        /// </summary>
        private Queue<CSMsgS> packageQueue;

        /// <summary>
        /// net mgr
        /// </summary>
        private NetMgr netMgr;

        /// <summary>
        /// Main data structure
        /// </summary>
        /// <param name="netMgr">netMgr.</param>
        public ReceiverThread(NetMgr netMgr)
        {
            // Both buffers use the outer RECV_BUF_LEN of 1 MiB, which is the capacity TGCP_Recv is
            // told.
            TmpRecvBuf = new byte[RECV_BUF_LEN];
            recvBuffer = new byte[RECV_BUF_LEN];
            nRecvLen = 0;
            packageQueue = new Queue<CSMsgS>();
            this.netMgr = netMgr;
        }

        /// <summary>
        /// 当线程启动后执行这个函数
        /// 循环接收数据，解析后投递到主线程
        /// </summary>
        protected override void Main()
        {
            TLogHelper.Log(TLogCategories.NET, "NetMgr.ReceiverThread.Main: Begin");
            while (!IsTerminateFlagSet())
            {
                // A non-zero read has already slept 16 ms, so the loop does not spin when nothing
                // arrives.
                if (ReadFromStream() == 0)
                {
                    ScanPackets();
                    ParsePackets();
                }
            }
            TLogHelper.Log(TLogCategories.NET, "NetMgr.ReceiverThread.Main: End");
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <returns>接收数据</returns>
        protected int ReadFromStream()
        {
            // recvLen goes in as the buffer capacity and comes back as the received length.
            int recvLen = recvBuffer.Length;
            
            //ref 传弟一个字节点，记录接收数据首地址进行拷贝
            int ret = TGCPInterface.TGCP_Recv(ref recvBuffer[0], ref recvLen, 0);
            
            
            if (ret == 0)
            {
                nRecvLen = recvLen;
                return 0;
            }
            else
            {
                switch ((TGCP_ERROR) ret)
                {
                    // Only a session stopped by the peer is reported; any other non-zero code just
                    // sleeps and returns.
                    case TGCP_ERROR.TGCP_ERR_PEER_STOPPED_SESSION:
						NetMgr.instance.StopReason = (int) tagTFRAMEHEAD_STOP_REASON.TFRAMEHEAD_REASON_SELF_CLOSE;
						NetMgr.instance.QueueEvent((uint) SysEventType.NET_CON_LOST_FORCE,
						new DoAfter(DoAfterDisconnect.ServerDisconnectGoToEntrance, "Server Disconnected."));
                        break;
                }
            }

            System.Threading.Thread.Sleep(16);
            return ret;
        }

        /// <summary>
        /// 扫描获取数据，解析包数据，将CSMsgS放入队列，等待处理
        /// </summary>
        protected void ScanPackets()
        {
            // Each successful read is unpacked as exactly one CSMsgS from its start; a zero-length
            // read is skipped.
            if (nRecvLen >= RECV_MIN_LEN)
            {
                Array.Copy(recvBuffer, 0, TmpRecvBuf, 0, nRecvLen);
                TdrReadBuf reader = new TdrReadBuf( ref TmpRecvBuf, nRecvLen );
                CSMsgS pkg = new CSMsgS();
                //解析点包信息
                try
                {
                    TdrError.ErrorType isError = pkg.unpack(ref reader, 0);
                    if (isError != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        throw new Exception("ReceiverThread, ScanPackets: visualize error: " +
                                            TdrError.getErrorString(isError) + "! recv Packet Cmd:" + pkg.nCmd);
                    }
                }
                catch (Exception ex)
                {
                    TLogHelper.LogError(TLogCategories.NET, ex.ToString());
                    // A package that fails to unpack is logged and discarded, and nRecvLen is
                    // still reset below.
                    pkg = null;
                }
                //是否收到包
                if (pkg != null)
                {

                    TLogHelper.LogError(TLogCategories.NET, "NetMgr.ReceiverThread.ScanPackets: packet.cmd id:" + pkg.nCmd + " nEno error: " + pkg.nEno);
                    //数据nEno为不为0
                    if (pkg.nEno != (int) ENetConErr.ERROR_SUCC)
                    {
                        // A non-zero nEno asks for a disconnect with a just-tip reason carrying
                        // the code, yet the package is still queued below.
                        NetMgr.instance.QueueEvent((uint)SysEventType.NET_CON_LOST_FORCE, new DoAfter(DoAfterDisconnect.ServerCmdErrJustTip, pkg.nEno.ToString()),null);
                    }
                    packageQueue.Enqueue(pkg);
                }
                // Reset so that the same bytes are not unpacked again if the next read fails.
                nRecvLen = 0; 
            }
        }

        /// <summary>
        /// 解析数据包
        /// </summary>
        protected void ParsePackets()
        {
            //处理包
            while (packageQueue.Count > 0 && !IsTerminateFlagSet())
            {
                // Packages left when the flag is set stay in this thread's own queue and are not
                // delivered, since the next connection gets a new thread.
                CSMsgS package = packageQueue.Dequeue();
                //请求命令数据类型，主要通过这里 分发服务接受协议
                TLogHelper.Log(TLogCategories.NET, "NetMgr.ReceiverThread.Main: receiving cmd id: " +
                                                 package.nCmd.ToString());
                // The command id doubles as the event key, with the CSMsgS as param1, so listeners
                // subscribe per command.
                netMgr.QueueEvent((uint) package.nCmd, package, null);
            }
        }
    }

    /// <summary>
    /// The sender thread only reads msg.
    /// </summary>
    public class NetPkgSuitcase
    {
        public CSMsgC msg;
        public int rid;
        public int npcId;
        public bool forceSend;

        /// <summary>
        /// rid and npcId default to -1, matching the defaults in SendMsg.
        /// </summary>
        public NetPkgSuitcase(CSMsgC cSMsg, bool forceSend, int rid = -1, int npcId = -1)
        {
            this.msg = cSMsg;
            this.forceSend = forceSend;
            this.rid = rid;
            this.npcId = npcId;
        }
    }
}
