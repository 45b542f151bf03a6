/*
 * Holds app-wide state: a Unity component that registers itself as a static singleton in Awake,
 * plus static path, URL and setting accessors. Awake must run before any path or parameter
 * accessor, because it fills s_ProgramRoot, which every env.ini and user.ini access joins to the
 * file name. Settings live in key=value text files that are read whole on each get and rewritten
 * whole on each set. Through LogicCore it queues a focus event on pause and quits the application
 * when the quit event arrives.
 */
using System;

using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class AppMgr : EventDispatcher,IEventListener {
	
	/// <summary>
	/// Event id queued on LogicCore, with the pause flag as its first argument, whenever the app
	/// pauses or resumes.
	/// </summary>
	private const uint APP_FOCUS_CHANGE_EVENT = 2400u;
	/// <summary>
	/// Event id this component listens for between Start and OnDestroy; receiving it quits the
	/// application.
	/// </summary>
	private const uint APP_QUIT_EVENT = 2500u;
	/// <summary>
	/// Bit tested on GameRunningFlag.instance; user.ini is read or written only while it is set.
	/// </summary>
	private const uint LOGINED_FLAG = 2u;
	
	static private AppMgr s_AppMgr = null;
	
	public int  GetListenerPriority( uint eventId )
	{
		return 0;
	}
	
	// sington class
	public static AppMgr Instance { 
		get { return s_AppMgr;  } 
	}

	public void Awake()
	{
		// The editor flag is stored before InitProgramPathParams, since that method branches on it
		// to choose the program root.
		s_AppMgr = this;
		
		s_isEditorPlatform = UnityEngine.Application.isEditor; 										// 获取app平台	
		
		Application.targetFrameRate = 60;
		
		InitProgramPathParams();

	}
	
	
	static public bool HasInstance
	{ 
		get{ return s_AppMgr != null; } 
	}
	
	// Use this for initialization	
	void Start ()
	{
		// Removed again in OnDestroy, so HandleEvent receives APP_QUIT_EVENT only while this
		// component exists.
		LogicCore.Instance.AttachListenerNow( this, APP_QUIT_EVENT );
	}
	
	void OnDestroy()
	{
		if( LogicCore.IsExist ) {
			LogicCore.Instance.DetachListenerNow( this, APP_QUIT_EVENT );
		}
	}
	
	void OnApplicationPause( bool pause )
	{
		if( LogicCore.IsExist ) {
			// Unity passes true when the app goes to the background and false when it returns; the
			// event is queued, not sent at once.
			LogicCore.Instance.QueueEvent( APP_FOCUS_CHANGE_EVENT, pause, null );
		}
	}
	
	public bool HandleEvent( uint id, object arg1, object arg2 )
	{
		// Only APP_QUIT_EVENT is acted on, and every id returns false.
		switch( id ) {
			case APP_QUIT_EVENT:
				Log.LogPrint( "AppMgr.HandleEvent: game quit" );
				Debug.Log("game save");
				Application.Quit();
				return false;
			default:
		break;	}
		
		return false;
	}
	

	static private string s_RelyOsVersion = "1404";												// 依赖操作系统版本的暗号
	
	// 显示配置信息
	static public string RelyOsVersion {
		get {
			return s_RelyOsVersion;
		}
	}
	


	static public bool s_isEditorPlatform = false;												// 编辑器平台标识
	
	// The editor or the Windows player: no phone SDK to call.
	static public bool isWin32 {
		get {
			return UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer;
		}
	}
	
	// Set to silence Log.Assert and to take keyboard input on any platform.
	static public bool MAIN_LOGIC_FLAG = false;
	
	// Set to stop PlatformMgr polling the network state.
	static public bool DisableCheckNetState = false;
	 
	// 程序运行的分辨率信息
	static private int s_ScreenWidth = 960;														// 运行分辨率宽度
	static private int s_ScreenHeight = 640;													// 运行分辨率高度

	// 网络交互环境: env.ini's gameServerIP and gameServerPorts (comma-separated)
	static public string s_GameServerIP { get { return GetEnvParam( "gameServerIP" ); } }
	/// <summary>
	/// Splits the comma list and parses each part, so "8000,8001" gives {8000, 8001}; the key must
	/// be present and every part an integer, or this throws.
	/// </summary>
	static public int [] s_GameServerPorts { get { return Array.ConvertAll( GetEnvParam( "gameServerPorts" ).Split( ',' ), int.Parse ); } }
	
	// 程序版本管理
	static public string ProgramVersionKey
	{
		get {
			return "program_version";
		}
	}
	
	
	
	
	
	static public string ProgramVersion {
		get {
			return "201309102";
		}
	}
	static private string s_UserAccount = string.Empty;
	
	static public string UserAccount {
		get {
			return s_UserAccount;
		}
		
		set {
			s_UserAccount = value;
		}
	}
	
	// 资源版本管理
	static public string ResourceVersionKey {
		get {
			return "resource_version";
		}
	}
	
	// 资源管理
	private static string s_ResRootUrl { get { return GetEnvParam( "resRootUrl" ); } }		// env.ini's resRootUrl, e.g. http://127.0.0.1:8000/
	
	static public string ResRootUrl {
		get {
			return s_ResRootUrl;
		}
	}
	
	
	// filestructure
	static private string PlatformDir {
		get {
			// The editor uses "R" and every other platform "pc"; the prefix names both the
			// per-user directory and the platform rif file.
			return ( s_isEditorPlatform ) ? "R" : "pc";
		}
	}
	
	static public string DefaultRifFile {
		get {
			return "R.rif";
		}
	}
	
	
	static public string UserResDir {
		get { 
			return PlatformDir + "_" + UserAccount + "/";
		}
	}
	
	static public string PlatformRifFile {
		get {
			return PlatformDir + ".rif";
		}
	}
	
	static public string RifFileUrl {
		get { 
			// Both branches give ResRootUrl + "pc.rif", since PlatformDir is "pc" outside the
			// editor.
			return ( s_isEditorPlatform ) ?
				ResRootUrl + @"pc.rif" :
			    ResRootUrl + PlatformDir + @".rif";
		}
	}
	
	// 运行程序管理
	static public string GameName {
		get {
			return "DsGame";
		}
	}
	
	static public string GetResDownloadUrl( string res )
	{
		// With ResRootUrl "root/", the editor and account "abc", GetResDownloadUrl("a.bytes")
		// gives "root/R_abc/a.bytes"; an empty account gives "root/R_/a.bytes".
		return ResRootUrl + UserResDir + res;
	}
	static private bool s_RuntimeFlag = false; 
	static public bool RuntimeFlag { get { return s_RuntimeFlag; } }

	
	static public string ResFileExt { get { return ".bytes"; } }
	static public string TtlExt { get { return ".ttl"; } }
	
	// res file struct
	static public string InnerResRoot { get { return "InnerR"; } }
	static public string InnerResName { get { return "InnerR"; } }
	
	// downloaded resources, their rif and resMd5.ini
	static public string sLocalResDir { get { return ProgramRoot + "/" + UserResDir; } }
	
	// the resource version the rif carries, and the name of the rif's date row
	static public string s_LatestResVer = null;
	static public string s_created_date_name = "created_date";
	
	// enviorment
	static private string s_ProgramRoot = null;												// persistent data path
	static private string s_ProgramRootUrl = null;
	static private string s_StreamingAssetsRoot = null;										// aka streamassetsroot
	static private string s_EnvFile = "env.ini";
	
	private void InitProgramPathParams() 
	{ 
		// In the editor only ProgramRoot is set, to ExternalAssets/pc beside the Assets folder;
		// ProgramRootUrl and StreamingAssetsRoot stay null there.
		if( s_isEditorPlatform ) {
			s_ProgramRoot = UnityEngine.Application.dataPath + "/../ExternalAssets/pc";
		} else {
			s_ProgramRoot = UnityEngine.Application.persistentDataPath; 
			s_StreamingAssetsRoot = UnityEngine.Application.streamingAssetsPath;
			s_ProgramRootUrl = "file://" + s_ProgramRoot;
		}
	}
	
	// path root
	static public string ProgramRoot {
		get {
			return s_ProgramRoot;
		}
	}
	
	static public string ProgramRootUrl {
		get {
			return s_ProgramRootUrl;
		}
	}
	
	static public string StreamingAssetsRoot {
		get {
			return s_StreamingAssetsRoot;
		}
	}
	
	// 游戏全局设置
	static private string UserParamFile {
		get {
			return "user.ini";
		}
	}
	
	static public void SetUserParam( string key, string value )
	{
		// Without the logged-in bit the call only logs an error, so nothing set before login
		// reaches user.ini.
		if( !GameRunningFlag.instance.hasFlag( LOGINED_FLAG ) ) {
			Log.LogError( "AppMgr.SetUserParam: not logined key: " + key + " value: " + value );
			return;
		}
		
		Log.LogPrint( "AppMgr.SetUserParam: key=" + key + " value=" + value );
		
		if( key != null && value != null ) {
			// The whole file is loaded, one key replaced or added, and every pair written back.
			Dictionary<string, string> useinfo = ReadParamFile( UserParamFile );
			useinfo[key] = value;
			WriteParamFile( useinfo, UserParamFile );
		} else {
			Log.LogError( "AppMgr.SetUserParam: error! key: " + key + " value: " + value );
		}
	}
	
	/// <summary>
	/// Returns null for a null key, before login, or when the key is absent; user.ini is read on
	/// every call.
	/// </summary>
	static public string GetUserParam( string key )
	{
		string ret = null;
		if( key != null ) {
			if( GameRunningFlag.instance.hasFlag( LOGINED_FLAG ) ) {
				Dictionary<string, string> useinfo = ReadParamFile( UserParamFile );
				useinfo.TryGetValue( key, out ret );
			} else {
				Log.LogError( "AppMgr.GetUserParam: not logined key: " + key );
			}
		} else {
			Log.LogError( "AppMgr.GetUserParam: error! key: " + key );
		}
		
		return ret;
	}
	
	static public void SetEnvParam( string key, string value )
	{
		Log.LogPrint( "AppMgr.SetEnvParam: key=" + key + " value=" + value );
		
		if( key != null && value != null ) {
			Dictionary<string, string> useinfo = ReadParamFile( s_EnvFile );
			useinfo[key] = value;
			WriteParamFile( useinfo, s_EnvFile );
		} else {
			Log.LogError( "AppMgr.SetEnvParam: error! key: " + key + " value: " + value );
		}
	}
	
	/// <summary>
	/// Returns null for a null or absent key; env.ini is reopened on each call, so s_GameServerIP
	/// sees SetEnvParam changes at once.
	/// </summary>
	static public string GetEnvParam( string key )
	{
		string ret = null;
		if( key != null ) {
			Dictionary<string, string> useinfo = ReadParamFile( s_EnvFile );
			useinfo.TryGetValue( key, out ret );
		} else {
			Log.LogError( "AppMgr.GetEnvParam: error! key: " + key );
		}
		
		return ret;
	}
	
	static private Dictionary<string, string> ReadParamFile( string path )
	{
		Dictionary<string, string> ret = new Dictionary<string, string>();
		
		FileMode fmode = FileMode.Open;
		// A missing file is created empty instead of opened, so a first read leaves an empty file
		// and returns an empty dictionary.
		if( !File.Exists( s_ProgramRoot + "/" + path ) ) {
			fmode = FileMode.Create;
		}
		
		FileStream fs = new FileStream( s_ProgramRoot + "/" + path, fmode );
		StreamReader sr = new StreamReader( fs );
		
		try {
			// Reads until Peek reports end of stream, skipping lines that fail to parse; keys must
			// be unique, since Add throws on a repeat.
			while( sr.Peek() >= 0 ) {
				string key = null;
				string val = null;
				if( ParseUserFileLine( sr.ReadLine(), out key, out val ) ) {
					ret.Add( key, val );
				}
			}
		} finally {
			sr.Close();
			fs.Close();
		}
		
		return ret;
	}
	
	static private bool ParseUserFileLine( string line, out string useKey, out string val )
	{
		useKey = null;
		val = null;
		
		// Splits at the first '=', so "a=b=c" gives key "a" and value "b=c" and "a=" an empty
		// value; a line with no '=' or starting with '=' is rejected.
		int index = line.IndexOf( "=" );		
		if( index > 0 ) {
			useKey = line.Substring( 0, index );
			val = line.Substring( index+1 );
		}
		
		return useKey != null && val != null;
	}
	
	static private void WriteParamFile( Dictionary<string, string> env, string path )
	{
		// An empty dictionary leaves the file untouched; both setters add a key first, so they
		// never reach this return.
		if( env.Count == 0 ) {
			return;
		}
		
		Log.LogPrint( "AppMgr.WriteParamFile: path=" + s_ProgramRoot + "/" + path );
		
		// FileMode.Create truncates the old file, so the dictionary becomes its full content, one
		// pair per CRLF-ended line.
		using( FileStream fstream = new FileStream( s_ProgramRoot + "/" + path, FileMode.Create ) ) {
			using( StreamWriter sw = new StreamWriter( fstream ) ) {
				foreach( KeyValuePair<string, string> pair in env ) {
					sw.Write( pair.Key + "=" + pair.Value + "\r\n" );
					Log.LogPrint( "AppMgr.WriteParamFile: (key,value)=(" + pair.Key + "," + pair.Value + ")" );
				}

				sw.Flush();
			}
		}	
	}
	
	static public int ScreenWidth { get { return s_ScreenWidth; } }
	static public int ScreenHeight { get { return s_ScreenHeight; } }
	
	// plugin inter
	public string PluginName {
		get {
			// The editor reports pc.ds whatever it targets; an unlisted runtime platform gives
			// null.
			if( s_isEditorPlatform ) {
				return "pc.ds";
			}
			
			switch( UnityEngine.Application.platform ) {
				case RuntimePlatform.Android:
					return "android.ds";
				case RuntimePlatform.IPhonePlayer:
					return "ios.ds";
				case RuntimePlatform.WindowsPlayer:
					return "pc.ds";
				default:
					return null;
			}
		}
	}
	
	static public void Gc()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
}
