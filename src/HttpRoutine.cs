/*
 * Runs one HTTP request on its own thread over a TcpClient and streams the response body to
 * listeners. A constructor resolves the host, builds the request packer and response unpacker, and
 * starts an asynchronous connect. A dotted IPv4 string is used as is; any other host goes through
 * DNS. The static callback queues EV_CONNECTED or tries again through TryToConnect. Main then
 * calls OnePass, which sends the request, polls the stream into a growing receive buffer, parses
 * the headers once, and hands each batch of body bytes to OnProgress and to an EV_PROGRESS event.
 * Redirect, 404, timeout, lost network and completion are reported as HttpMgr events, and Main
 * finally disconnects, drops the buffers and removes the routine.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using System.Text;
using System.IO;

using System.Net;
using System.Net.Sockets;



public class HttpRoutine : BasicThread
{
	/// <summary>
	/// Bounds the DNS lookups in InitNet: m_triedTimes is incremented before each lookup, so
	/// resolving gives up after the fourth failure (4 &gt; 3).
	/// </summary>
	const int ctryTimes = 3;
	public string m_sMsgArg;
	IEventNetIO m_IEventNetIO;
	int m_triedTimes = 0;
	byte[] m_BufferSend = null;
	/// <summary>
	/// Body bytes already handed out across batches; ResetBuffer adds each batch to it and
	/// IsFinished compares it with Content-Length.
	/// </summary>
	int m_totalBytes = 0;
	/// <summary>
	/// Fill level of m_BufferRcv. Receive writes at this offset, UnPack subtracts the header length
	/// once the headers are parsed, and ResetBuffer sets it back to zero.
	/// </summary>
	int m_totalDoneBytes = 0;
	/// <summary>
	/// Offset in m_BufferRcv where body bytes begin: the header length after the first parse, and
	/// zero after each ResetBuffer.
	/// </summary>
	int m_lastRcvByteSize = 0;
	
	public HttpPacker m_httpPacker;
	public HttpUnPacker m_httpUnPacker;
	ConnectTry m_connectTry;
	
	public ThreadPriority m_threadPriority = ThreadPriority.Normal;
	NetworkStream ns = null;
	bool bConnectedFail;
	int nHttpTimeout = 60;
	/// <summary>
	/// Starts at 4 MiB and grows by 1 MiB in Receive whenever less than 1 MiB of free space
	/// remains.
	/// </summary>
	byte[] m_BufferRcv = new byte[4096 * 1024];
	bool m_bFirstDataForDetectFlag = true;
	TcpClient m_TCPClient = new TcpClient();

	public HttpRoutine(string sMsgArg, string hostUrl, string resUrl, int hostPort, uint rangeBegin, uint rangeEnd, IEventNetIO eventNetIO, ThreadPriority priority = ThreadPriority.Normal)
	{
		
		m_sMsgArg = sMsgArg;
		m_IEventNetIO = eventNetIO;
		m_threadPriority = priority;
		this.m_thread.Priority = m_threadPriority;
		InitNet(hostUrl, resUrl, hostPort, rangeBegin, rangeEnd);
	}
	public HttpRoutine(string sMsgArg, string sHttpUrl, uint rangeBegin, uint rangeEnd, IEventNetIO eventNetIO, ThreadPriority priority = ThreadPriority.Normal)
	{
		
		m_sMsgArg = sMsgArg;
		m_IEventNetIO = eventNetIO;
		string sHostUrl = string.Empty;
		string sResUrl = string.Empty;
		int nHostPort = 80;
		m_threadPriority = priority;
		this.m_thread.Priority = m_threadPriority;
		// The port stays 80 unless the URL carries an explicit :port. On a bad URL only the
		// failure event is queued and InitNet is not called, so no packer, unpacker or connection
		// is created.
		if (!SetHostAndResUrlByHttpUrl(sHttpUrl, ref sHostUrl, ref sResUrl, ref nHostPort))
		{
			HttpMgr.Instance.QueueEvent(HttpMgr.EV_CONNECT_FAIL, m_sMsgArg);//invalid url
			return;
		}
		InitNet(sHostUrl, sResUrl, nHostPort, rangeBegin, rangeEnd);
	}
	public int m_nHttpTimeout
	{
		get { return nHttpTimeout; }
		set { nHttpTimeout = value; }
	}
	public IEventNetIO m_EventIO
	{
		get { return m_IEventNetIO; }
		set { m_IEventNetIO = value; }
	}

	//inifial intraneted object for httphelper and httpdecoder
	void InitNet(string hostUrl, string resUrl, int hostPort, uint rangeBegin, uint rangeEnd)
	{
		Log.LogPrint("HttpRoutine.InitNet: hostUrl= " + hostUrl + " resUrl=" + resUrl);
		m_httpPacker = new HttpPacker(hostUrl, resUrl, true, rangeBegin, rangeEnd);
		m_httpUnPacker = new HttpUnPacker();

		// A host made of four dot-separated unsigned integers is connected to directly; any other
		// host is resolved through DNS and its addresses are tried in turn.
		if (IsIp(hostUrl))
		{
			m_connectTry = new ConnectTry(hostUrl, hostPort);
		}
		else
		{//if host is domain, it may return multiIp(dns), first its ip, 

			// Repeats the lookup until it succeeds or m_triedTimes exceeds ctryTimes. On giving
			// up, the routine removes itself and queues EV_CONNECT_FAIL without ever connecting.
			while (true)
			{
				IPAddress[] iPAddresses = null;
				bool bHaveAHost = true;
				try
				{
					m_triedTimes++;
					iPAddresses = Dns.GetHostAddresses(hostUrl);
				}
				catch (SocketException ex)
				{
					Log.LogError("HttpRoutine.InitNet: no sush host is known." + ex.Message);
					bHaveAHost = false;
				}
				if (bHaveAHost)
				{
					m_connectTry = new ConnectTry(iPAddresses, hostPort);
					break;
				}
				else if (m_triedTimes > ctryTimes)
				{
					HttpMgr.Instance.RemoveRoutine(this);
					HttpMgr.Instance.QueueEvent(HttpMgr.EV_CONNECT_FAIL, m_sMsgArg);//connect failed
					 return;
				}
			}

		}

		// The connect finishes in CallBackMethod on another thread, not here.
		TryToConnect();
	}
	/// <summary>
	/// Returns null until the headers are parsed. After that, the progress refers to the live
	/// receive buffer, with m_lastRcvByteSize as the offset of the body bytes in it.
	/// </summary>
	public Progress TellProgress()
	{
		if (m_httpUnPacker.UnPacked)
		{
			return new Progress(m_totalDoneBytes, m_httpUnPacker.m_contentLength, GetLastReceivedBuffer(), m_lastRcvByteSize);
		}
		else
		{
			Log.LogError("HttpRoutine.TellProgress: null tell progress! name " + m_sMsgArg);
			return null;
		}
	}
	public int TellTotal()
	{
		if (m_httpUnPacker.UnPacked)
		{
			return m_httpUnPacker.m_contentLength;
		}
		else
			return 0;
	}
	public string HostUrl
	{
		get { return m_httpPacker.GetField("Host"); }
	}
	public string ResUrl
	{
		get { return m_httpPacker.Path; }
	}
	public uint ResponseCode
	{
		get { return m_httpUnPacker.StatusCode; }
	}
	bool IsIp(string sUrl)
	{
		char[] splitChar = { '.' };
		string[] ipSeg = sUrl.Split(splitChar);
		if (ipSeg.Length == 4)
		{
			uint res;
			int num = 0;
			for (int n = 0; n < ipSeg.Length; n++)
			{
				if (uint.TryParse(ipSeg[n], out res))
				{
					num++;
				}
			}
			if (num == 4)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Called after each Send in OnePass so the new response is parsed from the start of
	/// m_BufferRcv; m_totalBytes is left unchanged.
	/// </summary>
	public void ResetUnpackerAndReceiveBuffer()
	{
		m_httpUnPacker.Reset();
		m_totalDoneBytes = 0;
		m_bFirstDataForDetectFlag = true;
		m_lastRcvByteSize = 0;

	}
	public bool IsNeedSpecialCare()
	{
		return m_bFirstDataForDetectFlag;
	}
	public void Pack()
	{
		string text = string.Empty;
		text = m_httpPacker.Pack(text);
		m_BufferSend = Encoding.UTF8.GetBytes(text);
	}
	/// <summary>
	/// Parses from the buffer start while the headers are incomplete. Once the header end is found,
	/// the header length is removed from m_totalDoneBytes, so it counts only body bytes, and
	/// m_lastRcvByteSize records where the body begins. Example: 300 bytes read with a 250-byte
	/// header leaves 50 body bytes at offset 250.
	/// </summary>
	public void UnPack()
	{
		if (!IsUnPacked() && m_totalDoneBytes > 0)
		{
			m_httpUnPacker.Unpack(m_BufferRcv);
			if (IsUnPacked())//has unpacked
			{
				m_totalDoneBytes -= m_httpUnPacker.UnpackOffset;
				m_lastRcvByteSize = m_httpUnPacker.UnpackOffset;
			}
		}
	}
	public bool IsUnPacked()
	{
		return m_httpUnPacker.UnPacked;
	}
	public void Send()
	{
		ns.Write(m_BufferSend, 0, m_BufferSend.Length);
		ns.Flush();
	}
	/// <summary>
	/// Appends to m_BufferRcv at offset m_totalDoneBytes. An IOException is logged and rethrown so
	/// that OnePass can queue EV_NET_SIGNAL_EXCEPT.
	/// </summary>
	public void Receive()
	{
		try
		{
			m_totalDoneBytes += ns.Read(m_BufferRcv, m_totalDoneBytes, m_BufferRcv.Length - m_totalDoneBytes);
			// Example: with a 4 MiB buffer, once 3 MiB or more is filled the buffer becomes 5 MiB
			// and the existing bytes are copied over.
			if (m_totalDoneBytes >= (m_BufferRcv.Length - 1024 * 1024))//if almost filled then inc the buffer
			{ 
				byte[] tmp = new byte[m_BufferRcv.Length + 1024 * 1024];
				Array.Copy(m_BufferRcv, tmp, m_BufferRcv.Length);
				m_BufferRcv = tmp;
				Log.LogPrint("HttpRoutine.Receive: buffer inc to: " + m_BufferRcv.Length.ToString());
			}
		}
		catch (System.IO.IOException e)
		{
			Log.LogError("HttpMgr.HttpThread.OnePass: name: " + m_sMsgArg + ", Send: " + e.Message);
			throw;
		}
	}
	public byte[] GetLastReceivedBuffer()
	{
		if (IsUnPacked())
		{
			return m_BufferRcv;
		}
		else
			return null;
	}
	/// <summary>
	/// Any status other than 200, 206, 302 or 305 counts as an error, and OnePass then ends its
	/// receive loop at the first header check.
	/// </summary>
	public bool IsErrorOccurred()
	{
		return m_httpUnPacker.StatusCode != 200u && m_httpUnPacker.StatusCode != 206u && m_httpUnPacker.StatusCode != 302u && m_httpUnPacker.StatusCode != 305u;
	}
	/// <summary>
	/// True when the body bytes handed out so far equal Content-Length; a missing or unparsable
	/// Content-Length counts as 0.
	/// </summary>
	public bool IsFinished()
	{
		return m_totalBytes == m_httpUnPacker.m_contentLength;
	}
	void Release()
	{
		m_BufferSend = null;
		m_BufferRcv = null;

	}
	public void UpdateBasedOn305_302()
	{
		HttpMgr.Instance.QueueEvent(HttpMgr.EV_302_305, this);
	}
	public static bool SetHostAndResUrlByHttpUrl(string sLocation, ref string sHostUrl, ref string sResUrl, ref int nPort)
	{
		if (sLocation != null)
		{
			sLocation = sLocation.TrimStart(' ');//to avoid the head of server return string has " "
			string sHttpHead = "http://";

			int nIndex = sLocation.IndexOf(sHttpHead);
			if (nIndex == -1)
			{
				sHttpHead = "HTTP://";
				nIndex = sLocation.IndexOf(sHttpHead);
				if (nIndex == -1)
				{
					Log.LogError("HttpRoutine.UpdateBasedOn305_302 invalid Location url");
					return false;
				}
			}

		   //type1: HostUrl:Host/res/path
			sLocation = sLocation.Substring(sHttpHead.Length);
			nIndex = sLocation.IndexOf(HttpPacker.Const_SLASH_FIELD);

			if (nIndex == -1)
			{
				return false;
			}
			sHostUrl = sLocation.Substring(0, nIndex);
			sResUrl = sLocation.Substring(nIndex);

			sLocation = sHostUrl;
			nIndex = sLocation.IndexOf(":");
			if (nIndex == -1)
			{
				return true;
			}
			else
			{
				sHostUrl = sLocation.Substring(0, nIndex);
				// int.Parse throws when the text after ':' is not a number, so that case raises an
				// exception instead of returning false.
				nPort = int.Parse(sLocation.Substring(nIndex).TrimStart(':'));
				return true;

			}

		}
		return false;
	}
	//connected
	public bool IsConnected()
	{
		return m_TCPClient != null && m_TCPClient.Connected;
	}
	//close session
	public void Disconnect()
	{
		if (m_TCPClient.Connected)
		{
			m_TCPClient.GetStream().Close();
		}
		m_TCPClient.Close();
		SetTerminateFlag();//terminate
	}


	/// <summary>
	/// Used both at startup and from the connect callback. A client that is still connected is
	/// closed and replaced with a new one before the next BeginConnect.
	/// </summary>
	void TryToConnect()
	{
		if (IsConnected())
		{
			m_TCPClient.GetStream().Close();
			m_TCPClient.Close();
			m_TCPClient = new TcpClient();
		}

		if (m_connectTry.m_eTryTypeProperty == ConnectTry.TryType.tryIp)
		{
			//connect to host
			Log.LogPrint("HttpRoutine.TryToConnect: ConnectAsyncWithIp");
			_ConnectAsyncWithIp();
		}
		else
		{
			Log.LogPrint("HttpRoutine.TryToConnect: _ConnectAsyncWithUrl");
			_ConnectAsyncWithUrl();
		}
	}
	public bool ConnectFailed
	{
		get { return bConnectedFail; }
	}
	/// <summary>
	/// Each call dequeues one resolved address, so repeated failures walk through all the DNS
	/// results. A synchronous SocketException moves straight on to the next address, and an empty
	/// queue removes the routine and queues EV_CONNECT_FAIL.
	/// </summary>
	void _ConnectAsyncWithUrl()//to connect multi ip in a cycle in content of called in a callback
	{

		if (m_connectTry.m_queueIp.Count > 0)
		{
			IPAddress ipAddress = m_connectTry.m_queueIp.Dequeue();

			try
			{
				m_TCPClient.BeginConnect(ipAddress, m_connectTry.m_nPort, CallBackMethod, this);

			}
			catch (SocketException e)
			{
				Log.LogPrint("HttpRoutine::_ConnectAsyncWithUrl->SocketException:" + e.Message);
				_ConnectAsyncWithUrl();
			}

		}
		else
		{
			HttpMgr.Instance.RemoveRoutine(this);
			HttpMgr.Instance.QueueEvent(HttpMgr.EV_CONNECT_FAIL, m_sMsgArg);//connect failed
		}
	}
	/// <summary>
	/// m_totalTryTimes starts at 2 and is decremented before the test, so one BeginConnect is
	/// issued. The next call, whether from a failed callback or a SocketException, reaches 0 and
	/// reports EV_CONNECT_FAIL.
	/// </summary>
	void _ConnectAsyncWithIp()//the nmuber of connect try
	{
		if ((--m_connectTry.m_totalTryTimes) > 0)
		{
			try
			{
				m_TCPClient.BeginConnect(m_connectTry.m_sIpAddress, m_connectTry.m_nPort, CallBackMethod, this);
			}
			catch (SocketException e)
			{
				Log.LogPrint("HttpRoutine::_ConnectAsyncWithIp->SocketException:" + e.Message);
				_ConnectAsyncWithIp();
			}
		}
		else
		{
			HttpMgr.Instance.RemoveRoutine(this);
			HttpMgr.Instance.QueueEvent(HttpMgr.EV_CONNECT_FAIL, m_sMsgArg);//connect failed
		}
	}
	/// <summary>
	/// Runs on a callback thread when BeginConnect completes. It finishes the connect, takes the
	/// stream, sets the socket options and queues EV_CONNECTED for HttpMgr. Any exception,
	/// including one from EndConnect, removes the routine and queues EV_CONNECT_FAIL.
	/// </summary>
	static void CallBackMethod(IAsyncResult ar)
	{
		//to connect
		HttpRoutine hr = ar.AsyncState as HttpRoutine;

		try
		{
			TcpClient tc = hr.m_TCPClient;

			// A failed connect leaves Connected false, so TryToConnect issues the next attempt:
			// the next DNS address, or the failure report for a literal IP.
			if (null == tc.Client || !tc.Connected)
			{
				hr.TryToConnect();
			}
			else
			{

				tc.EndConnect(ar);
				hr.ns = tc.GetStream();
				tc.NoDelay = true;
				tc.ReceiveBufferSize = 1024 * 1024;//in anothr thread
				// ReceiveTimeout bounds each blocking Read made in Receive.
				tc.ReceiveTimeout = HttpDefs.HTTP_SOCK_TIMEOUT;
				tc.SendBufferSize = 1024*10;
				tc.SendTimeout = 1000 * 10;
			
				HttpMgr.Instance.QueueEvent(HttpMgr.EV_CONNECTED, hr);//connected
				
			}
		}
		catch (System.Exception e)
		{
			HttpMgr.Instance.RemoveRoutine(hr);
			HttpMgr.Instance.QueueEvent(HttpMgr.EV_CONNECT_FAIL, hr.m_sMsgArg);//connect failed
			Log.LogError("HttpRoutine.CallBackMethod: exception " + e.Message);
		}

	}

	/// <summary>
	/// Sends the request once, then polls until terminated, complete, failed or timed out. Every
	/// path returns false, so Main runs at most one pass.
	/// </summary>
	protected bool OnePass()
	{
		bool bComplete = false;
		try
		{
			//send
			Pack();
			Send();
		}
		catch (System.IO.IOException e)
		{
			bConnectedFail = true;
			SetTerminateFlag();
			Log.LogError("HttpMgr.HttpThread.OnePass: name: " + m_sMsgArg + ", Send: " + e.Message);
			Log.LogError("HttpMgr.HttpThread.OnePass: name: " + m_sMsgArg + ", Send: " + e.InnerException.Message);
			HttpMgr.Instance.QueueEvent(HttpMgr.EV_NET_SIGNAL_EXCEPT, this);
			return false;
		}
		// Must come after Send so that parsing of this response starts at buffer offset 0.
		ResetUnpackerAndReceiveBuffer();
		// The error test runs only on the first iteration after the headers are parsed; later
		// iterations check only IsFinished.
		bool b1stCheck = true;
		// Idle timer: reset whenever a read leaves bytes in the buffer. If nHttpTimeout seconds
		// pass without that happening, EV_REDOWNLOAD is queued.
		System.DateTime oldTime = System.DateTime.Now;

		try
		{
			while (!IsTerminateFlagSet() && !bComplete)
			{

				//net signal failed
				if (PlatformMgr.Instance.GetMobileNet() == (int)PlatformConst.NetConnect.NO_NET)
				{
					Log.LogPrint("HttpMgr.HttpThread.OnePass: NO_NET " + m_sMsgArg);
					HttpMgr.Instance.QueueEvent(HttpMgr.EV_NO_NETWORK, this);
					return false;
				}

				//not connect
				if (!m_TCPClient.Connected)
				{
					Log.LogPrint("HttpMgr.HttpThread.OnePass: NET_SIGNAL_EXCEPT " + m_sMsgArg);
					HttpMgr.Instance.QueueEvent(HttpMgr.EV_NET_SIGNAL_EXCEPT, this);
					return false;
				}
				if (ns.DataAvailable)
				{
					Receive();
					if (!IsUnPacked())
					{
						UnPack();
					}
					if (m_totalDoneBytes > 0)
					{
						oldTime = System.DateTime.Now;
					}

				}
				else
				{//encounting busplocking due to dataavailable return false
					Thread.Sleep(10);				
				}
				if (IsUnPacked())
				{
					if (b1stCheck)//while complete data can be ensured
					{
						bComplete |= IsErrorOccurred();
						b1stCheck = false;
					}
					bComplete |= IsFinished();
					if (!b1stCheck)
					{
						// Body bytes are passed on only for 200 and 206; for other codes the loop
						// just waits for completion or the timeout.
						if (ResponseCode == 200u || ResponseCode == 206u)//if error dont update progress
						{
							Progress mP = TellProgress();
							if (mP.m_DataReceived != null && mP.m_DataReceived.Length > 0)
							{
								if (m_IEventNetIO != null)
								{
									m_IEventNetIO.OnProgress(m_sMsgArg, mP);
								}
								// the queued event is handled after the next read reuses the buffer: it gets a copy
								byte[] data = new byte[mP.m_nDoneBytes];
								// Copies the m_nDoneBytes body bytes starting at the header
								// offset, which is 0 after the first batch. Example: a 250-byte
								// header plus 50 body bytes copies indices 250 to 299. ResetBuffer
								// then adds 50 to m_totalBytes, and the next read writes from
								// index 0.
								Array.Copy(mP.m_DataReceived, mP.m_nLastRcvByteSize, data, 0, mP.m_nDoneBytes);
								HttpMgr.Instance.QueueEvent(HttpMgr.EV_PROGRESS, m_sMsgArg, new Progress(mP.m_nDoneBytes, mP.m_nTotalBytes, data, 0));
								ResetBuffer();

							}
						}
					}
				}
				TimeSpan tmpTS = System.DateTime.Now.Subtract(oldTime);
				if (tmpTS.TotalSeconds > nHttpTimeout)
				{
					Log.LogPrint("HttpMgr.HttpThread.OnePass: ROUTINE_REDOWNLOAD " + m_sMsgArg);
					HttpMgr.Instance.QueueEvent(HttpMgr.EV_REDOWNLOAD, this);
					return false;
				}

			}
		}
		catch (System.IO.IOException e)
		{
			bConnectedFail = true;
			SetTerminateFlag();
			Log.LogError("HttpMgr.HttpThread.OnePass: name: " + m_sMsgArg + ", Receive: " + e.Message);
			Log.LogError("HttpMgr.HttpThread.OnePass: name: " + m_sMsgArg + ", Receive: " + e.InnerException.Message);
			HttpMgr.Instance.QueueEvent(HttpMgr.EV_NET_SIGNAL_EXCEPT, this);
			return false;
		}

		// The final status picks the event: 302 and 305 go to HttpMgr for redirect handling, 404
		// asks for a redownload, and any other code raises OnFinished and EV_COMPLETE only when
		// bComplete is set. bComplete is set both by a finished body and by an error status.
		switch (ResponseCode)
		{
			case 302:
			case 305:
				Log.LogPrint("HttpRoutine.HttpThread.Main: HttpRountine UpdateBasedOn305_302. name: " + m_sMsgArg);
				UpdateBasedOn305_302();
				return false;
			case 404:
				Log.LogWarning("HttpRoutine.OnePass: 404: " + m_sMsgArg);
				HttpMgr.Instance.QueueEvent(HttpMgr.EV_REDOWNLOAD, this);
				return false;
			default:
				{

					if (bComplete)
					{
						if (m_IEventNetIO != null)
						{
							m_IEventNetIO.OnFinished(this);
						}
						HttpMgr.Instance.QueueEvent(HttpMgr.EV_COMPLETE, this);//complete
					}
					if (IsTerminateFlagSet())
					{
						Log.LogPrint("HttpRoutine.OnePass: HttpRountine terminate. name: " + m_sMsgArg);
					}
					if (!m_TCPClient.Connected)
					{
						Log.LogPrint("HttpRoutine.OnePass: HttpRountine Socket Close. name: " + m_sMsgArg);
					}
					return false;
				}
		}
	}
	
	/// <summary>
	/// Moves the delivered batch into m_totalBytes and empties the receive buffer so the next read
	/// starts at index 0.
	/// </summary>
	void ResetBuffer()
	{
		m_totalBytes += m_totalDoneBytes; 
		m_totalDoneBytes = 0;
		m_lastRcvByteSize = 0;
	}
	

	/// <summary>
	/// After the loop, the connection is closed, the buffers are dropped and the routine is removed
	/// from HttpMgr, whatever the outcome.
	/// </summary>
	protected override void Main()
	{
		while (!IsTerminateFlagSet() && OnePass()) { }
		Disconnect();
		Release();
		HttpMgr.Instance.RemoveRoutine(this);
	}

	//inner classes
	public class Progress
	{
		public Progress(int nDoneBytes, int nToatalBytes, byte[] datareceived, int nsize)
		{
			m_nDoneBytes = nDoneBytes;
			m_nTotalBytes = nToatalBytes;
			m_DataReceived = datareceived;
			m_nLastRcvByteSize = nsize;
		}
		public int m_nDoneBytes;
		public int m_nTotalBytes;
		/// <summary>
		/// Offset in m_DataReceived where this batch starts; the copies queued as EV_PROGRESS use
		/// 0.
		/// </summary>
		public int m_nLastRcvByteSize;
		public byte[] m_DataReceived;
	}

	
	/// <summary>
	/// Holds the connect plan: either a literal IP with a try counter, or a queue of DNS addresses
	/// consumed one per attempt. The constructor used fixes the TryType.
	/// </summary>
	class ConnectTry
	{
		public enum TryType { tryUrl, tryIp }
		public ConnectTry(string sUrl, int nPort)
		{
			m_eTryType = TryType.tryIp;
			m_sIpAddress = sUrl;
			m_nPort = nPort;
		}
		public ConnectTry(IPAddress[] iPAddresses, int nPort)
		{
			m_eTryType = TryType.tryUrl;
			m_nPort = nPort;
			for (int n = 0; n < iPAddresses.Length; n++)
			{
				m_queueIp.Enqueue(iPAddresses[n]);
			}
		}
		TryType m_eTryType;
		public string m_sIpAddress;
		public Queue<IPAddress> m_queueIp = new Queue<IPAddress>();
		public int m_nPort = 80;
		public int m_totalTryTimes = 2;
		public TryType m_eTryTypeProperty
		{
			get { return m_eTryType; }
		}
	}
}
