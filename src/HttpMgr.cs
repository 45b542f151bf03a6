/*
 * Keeps the list of HTTP download routines and starts or stops them. DownLoad builds a HttpRoutine
 * and registers it without running it; the routine runs when an HTTP_STARTROUTINE event carrying
 * it as param1 reaches HandleEvent. Start hooks this manager under LogicCore as a child dispatcher
 * and as its own listener, so LogicCore's Update drives its event queue. Every access to
 * httpRtnList goes through thisLock.
 */
using UnityEngine;
using System.Collections.Generic;

public class HttpMgr : EventDispatcher,
            IEventListener {

    /// <summary>
    /// Set by Awake; a later instance replaces an earlier one.
    /// </summary>
    static HttpMgr instance = null;

    /// <summary>
    /// Events the routines queue here. A connected routine is started by its EV_CONNECTED.
    /// </summary>
    public const uint EV_CONNECTED = (uint)EventKeyDefine.HTTP_STARTROUTINE;
    public const uint EV_CONNECT_FAIL = 3103;
    public const uint EV_NET_SIGNAL_EXCEPT = 3104;
    public const uint EV_NO_NETWORK = 3105;
    public const uint EV_PROGRESS = 3106;
    public const uint EV_COMPLETE = 3107;
    public const uint EV_REDOWNLOAD = 3108;
    public const uint EV_302_305 = 3109;

    /// <summary>
    /// Guards httpRtnList. Start and terminate run under it; WaitTermination joins outside it, as
    /// an ending routine takes it in RemoveRoutine.
    /// </summary>
    private object thisLock = new object();
    private List<HttpRoutine> httpRtnList = new List<HttpRoutine>();

    /// <summary>
    /// The same priority for every key, so among equal-priority listeners attach order decides.
    /// </summary>
    public int GetListenerPriority(uint evtKey) {
        return 0;
    }

    public static HttpMgr Instance {
        get { return instance; }
    }

    public static bool IsExist {
        get { return instance != null; }
    }

    public void Awake() {
        instance = this;
    }

    void Start() {

        // Attaching directly to LogicCore makes its per-frame update deliver this manager's queued
        // events.
        LogicCore.Instance.AttachDispatcherNow(this);
        this.AttachListenerNow(this, (uint)EventKeyDefine.HTTP_CORE);
        this.AttachListenerNow(this, (uint)EventKeyDefine.HTTP_REGISTROUTINE);
        this.AttachListenerNow(this, (uint)EventKeyDefine.HTTP_STARTROUTINE);
    }

    void OnDestroy() {

        // Flags every routine before joining any, so they can wind down together; WaitTermination
        // also empties httpRtnList.
        this.SetTerminateFlag();
        this.WaitTermination();

        if (LogicCore.IsExist) {
            LogicCore.Instance.DetachDispatcherNow(this);
        }

        this.DetachListenerNow(this, (uint)EventKeyDefine.HTTP_CORE);
        this.DetachListenerNow(this, (uint)EventKeyDefine.HTTP_REGISTROUTINE);
        this.DetachListenerNow(this, (uint)EventKeyDefine.HTTP_STARTROUTINE);

    }

    public void SetTerminateFlag() {

        lock (thisLock) {

            for (int i = 0; i < httpRtnList.Count; i++) {
                httpRtnList[i].SetTerminateFlag();
            }
        }
    }

    public void WaitTermination() {

        HttpRoutine[] rtns;
        lock (thisLock) {

            rtns = httpRtnList.ToArray();

            httpRtnList.Clear();
        }
        for (int i = 0; i < rtns.Length; i++) {
            rtns[i].WaitTermination();
        }
    }

    public void TerminateAll() {

        // Each routine is flagged and then joined one after another while thisLock is held.
        lock (thisLock) {

            for (int i = 0; i < httpRtnList.Count; i++) {
                httpRtnList[i].SetTerminateFlag();
                httpRtnList[i].WaitTermination();
            }

            httpRtnList.Clear();
        }
    }

    public void TerminateAllCore(ResCheckProfile prf) {

        // Log.Assert only logs, so execution continues past it.
        Log.Assert(prf != null, "HttpMgr.TerminateAllCore: null resCheckProfile.");

        Log.LogPrint("HttpMgr.TerminateAllCore: terminate all core download.");

        lock (thisLock) {

            // Matches are collected and removed after the loop, since removing inside the index
            // loop would skip the next routine.
            List<HttpRoutine> httpRtnTermList = new List<HttpRoutine>();
            httpRtnTermList.Clear();

            for (int i = 0; i < httpRtnList.Count; i++) {

                // A routine matches when its m_sMsgArg is a key of prf.m_coreRes.
                if (prf.m_coreRes.ContainsKey(httpRtnList[i].m_sMsgArg)) {
                    httpRtnList[i].SetTerminateFlag();
                    httpRtnList[i].WaitTermination();
                    httpRtnTermList.Add(httpRtnList[i]);
                }
            }

            for (int i = 0; i < httpRtnTermList.Count; i++) {
                httpRtnList.Remove(httpRtnTermList[i]);
            }

        }
    }

    public void TerminateAllNormal(ResCheckProfile prf) {

        Log.Assert(prf != null, "HttpMgr.TerminateAllNormal: null resCheckProfile.");

        lock (thisLock) {

            // Matched routines are flagged and joined but, unlike in TerminateAllCore, stay in
            // httpRtnList.
            for (int i = 0; i < httpRtnList.Count; i++) {

                if (prf.m_entries.ContainsKey(httpRtnList[i].m_sMsgArg)) {
                    httpRtnList[i].SetTerminateFlag();
                    httpRtnList[i].WaitTermination();
                }
            }

        }
    }

    public void RegisterRoutine(HttpRoutine rtn) {
        lock (thisLock) {
            httpRtnList.Add(rtn);
        }
    }

    public void RemoveRoutine(HttpRoutine rtn) {
        lock (thisLock) {
            httpRtnList.Remove(rtn);
        }
    }

    void StartRoutine(HttpRoutine rtn) {
        lock (thisLock) {
            // Run is called while thisLock is held, so it cannot overlap registration or
            // termination.
            rtn.Run();
        }
    }

    public bool HandleEvent(uint evtKey, System.Object param1, System.Object param2) {

        switch (evtKey) {

            case (uint)EventKeyDefine.HTTP_CORE: {

                }
                break;

            case (uint)EventKeyDefine.HTTP_REGISTROUTINE: {

                }
                break;

            // param1 is cast with as, so anything other than a HttpRoutine reaches StartRoutine as
            // null.
            case (uint)EventKeyDefine.HTTP_STARTROUTINE: {

                    HttpRoutine rtn = param1 as HttpRoutine;
                    StartRoutine(rtn);
                }
                break;

            default:
                break;
        }

        // Never consumes, so other listeners of these keys still receive the event.
        return false;
    }

    /// <summary>
    /// Takes host, resource path and port separately, where the other overload takes one URL; both
    /// pass the byte range and thread priority to the routine, which is only registered here.
    /// </summary>
    public void DownLoad(string sMsgArg, string hostUrl, string resUrl, int hostPort,
        uint rangeBegin, uint rangeEnd, IEventNetIO eventNetIO,
        System.Threading.ThreadPriority thdPrior = System.Threading.ThreadPriority.Normal) {

        HttpRoutine newRtn = new HttpRoutine(sMsgArg, hostUrl, resUrl, hostPort,
            rangeBegin, rangeEnd, eventNetIO, thdPrior);

        RegisterRoutine(newRtn);
    }

    public void DownLoad(string sMsgArg, string sHttpUrl, uint rangeBegin, uint rangeEnd, IEventNetIO eventNetIO,
        System.Threading.ThreadPriority thdPrior = System.Threading.ThreadPriority.Normal) {

        HttpRoutine newRtn = new HttpRoutine(sMsgArg, sHttpUrl, rangeBegin, rangeEnd, eventNetIO, thdPrior);

        RegisterRoutine(newRtn);
    }
}
