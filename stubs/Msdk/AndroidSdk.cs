// Stands in for the Java side of the phone SDK that the game reaches through AndroidJavaClass/
// AndroidJavaObject (MsdkAndriodInterface.cs, Android.cs): the game activity's sign-in and billing
// services and its device calls, plus java.lang.System.gc. AndroidSdk.Install() plugs it into
// AndroidJavaObject.Handler (the start and the tests call it at setup; it also clears its state).
// As the SDK does, it answers sign-in and billing by a message to the "Root" object, delivered at
// the start of the next frame: OnSdkLoginOK, OnSdkLoginFail, OnSdkNeedLogin, OnSdkPayFinish,
// OnSdkPayNeedLogin (each with a string), received by MsdkAndriodInterface.
// Billing answers unpaid (payResultCode 0, payState -1) unless a test's own call sets
// AndroidSdk.Paid; only tests touch that switch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class AndroidSdk
{
    /// <summary>Billing switch for tests only: false (the default) answers every payment unpaid.</summary>
    public static bool Paid;

    public const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
    const int BlockSize = 4096;

    static string s_OpenId;
    static string s_Token;
    static int s_LoginMode;
    static int s_Logins;
    static int s_PayResultCode;
    static int s_PayState;
    static int s_PayProvideState;
    static Queue<KeyValuePair<string, string>> s_Messages = new Queue<KeyValuePair<string, string>>();

    /// <summary>Plugs the stand-in into AndroidJavaObject.Handler, signed out and unpaid. Call after EngineLoop.Reset.</summary>
    public static void Install()
    {
        Paid = false;
        s_OpenId = s_Token = null;
        s_LoginMode = s_Logins = s_PayResultCode = s_PayState = s_PayProvideState = 0;
        s_Messages.Clear();
        AndroidJavaObject.Handler = Handle;
        EngineLoop.BeforeFrame -= Deliver;
        EngineLoop.BeforeFrame += Deliver;
    }

    static void Send(string method, string arg)
    {
        s_Messages.Enqueue(new KeyValuePair<string, string>(method, arg));
    }

    static void Deliver()
    {
        while (s_Messages.Count > 0)
        {
            KeyValuePair<string, string> m = s_Messages.Dequeue();
            GameObject root = GameObject.Find("Root");
            if (root == null)
            {
                Debug.LogError("AndroidSdk: no Root object for " + m.Key);
                continue;
            }
            root.SendMessage(m.Key, m.Value);
        }
    }

    static string Hex(string text)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text));
        return Convert.ToHexString(hash, 0, 16);
    }

    static object Handle(AndroidJavaObject target, string member, AndroidCallKind kind, object[] args)
    {
        if (kind == AndroidCallKind.CallStatic && target.className == "java.lang.System" && member == "gc")
        {
            GC.Collect();
            return null;
        }
        if (kind == AndroidCallKind.GetStatic)
        {
            switch (member)
            {
                case "currentActivity": return new AndroidJavaObject(ActivityClass);
                case "openId": return s_OpenId;
                case "qqToken": return s_Token;
                case "payResultCode": return s_PayResultCode;
                case "payState": return s_PayState;
                case "payProvideState": return s_PayProvideState;
            }
            return null;
        }
        if (kind == AndroidCallKind.Get)
        {
            switch (member)
            {
                case "m_name": return SystemInfo.deviceName;
                case "m_width": return Screen.width;
                case "m_height": return Screen.height;
                case "m_mac": return "02:00:00:00:00:00";
                case "m_apn": return Application.internetReachability == NetworkReachability.NotReachable ? "" : "wifi";
                case "m_apnProxy": return "";
            }
            return null;
        }
        if (kind != AndroidCallKind.Call)
        {
            return null;
        }
        switch (member)
        {
            case "CheckAutoLogin":
                // a sign-in kept by the SDK is reported again; without one the game must log in
                if (s_OpenId != null)
                {
                    Send("OnSdkLoginOK", s_OpenId);
                }
                else
                {
                    Send("OnSdkNeedLogin", "no login kept");
                }
                return null;
            case "Login":
                int mode = args.Length > 0 && args[0] is int ? (int)args[0] : 0;
                if (mode != 1 && mode != 2)
                {
                    Send("OnSdkLoginFail", "unsupported login mode " + mode);
                    return null;
                }
                s_LoginMode = mode;
                s_Logins++;
                s_OpenId = Hex("account:" + mode + ":" + SystemInfo.deviceUniqueIdentifier);
                s_Token = Hex("token:" + s_OpenId + ":" + s_Logins);
                Send("OnSdkLoginOK", s_OpenId);
                return null;
            case "Logout":
                s_OpenId = s_Token = null;
                s_LoginMode = 0;
                return null;
            case "GetResChannelID":
                return "1";
            case "GetLoginChannelID":
                return s_OpenId == null ? null : s_LoginMode.ToString();
            case "PayMoneyToGame":
                if (s_OpenId == null)
                {
                    Send("OnSdkPayNeedLogin", "not logged in");
                    return false;
                }
                // the platform's flow ends normally; the payment itself succeeds only when a test
                // has set Paid
                s_PayResultCode = 0;
                s_PayState = Paid ? 0 : -1;
                s_PayProvideState = 1;
                Send("OnSdkPayFinish", s_PayState.ToString());
                return true;
            case "Refresh":
                return null;
            case "GeExtStorageAvailBlockCount":
                return Blocks(true);
            case "GetExtStorageBlockSize":
                return BlockSize;
            case "GetExtStorageTotalBlockCount":
                return Blocks(false);
        }
        Debug.LogError("AndroidSdk: no Java method " + member);
        return null;
    }

    static int Blocks(bool available)
    {
        DriveInfo drive = new DriveInfo(Path.GetFullPath(Application.persistentDataPath));
        long bytes = available ? drive.AvailableFreeSpace : drive.TotalSize;
        return (int)Math.Min(bytes / BlockSize, int.MaxValue);
    }
}
