/*
 * Parses an HTTP response header from the start of a receive buffer into a status code and a
 * case-insensitive header map. Unpack does nothing until the blank line that ends the headers is
 * present, so callers can call it again as more bytes arrive. Once it succeeds, UnPacked is true
 * and UnpackOffset gives the header length. Reset clears all of this for the next response.
 */
using System;
using System.Collections.Generic;


public class HttpUnPacker
{
	uint m_uStatusCode;
    bool m_bUnPacked = false;
	int m_uUnpackOffset = 0;
	/// <summary>
	/// Lookups ignore case, so "content-length" and "Content-Length" name the same field.
	/// </summary>
	System.Collections.Generic.Dictionary<string, string> m_mapHeader = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	public HttpUnPacker()
	{

	}

	public void Reset()
	{
		m_uStatusCode = 0;
		m_uUnpackOffset = 0;
		m_bUnPacked = false;
		m_mapHeader.Clear();
	}
	public uint StatusCode
	{
		get { return m_uStatusCode; }
	}
	public bool UnPacked
	{
		get { return m_bUnPacked; }
	}
	public int UnpackOffset
	{
		get { return m_uUnpackOffset; }
	}
	/// <summary>
	/// A missing, unparsable or negative Content-Length all yield 0.
	/// </summary>
	public int m_contentLength
	{
		get 
		{
			string length = GetField("Content-Length");
			int nLength;
			if (length != null && int.TryParse(length.Trim(), out nLength) && nLength >= 0)
			{
				return nLength;
			}
			else
				return 0;
		}
	}
	public void SetField(string key, string val)
	{
		if (m_mapHeader.ContainsKey(key))
		{
			m_mapHeader[key] = val;
		}
		else
		{
			m_mapHeader.Add(key, val);
		}
	}
	public string GetField(string key)
	{
		if (m_mapHeader.ContainsKey(key))
		{
			return m_mapHeader[key];
		}
		else
		{
			return null;
		}
	}
	//devide rescontent rang, other wise null
	public uint[] GetResRangeBaseOnContentRange()
	{
		uint[] range = null;
		string ret = GetField("Content-Range");
		if (ret != null)
		{
			char[] split = { ' ', '-', '/'};
			string[] segments = ret.Split(split, StringSplitOptions.RemoveEmptyEntries);
			if (segments.Length == 4)
			{
				range = new uint[3];
				range[0] = uint.Parse(segments[1]);
				range[1] = uint.Parse(segments[2]);
				range[2] = uint.Parse(segments[3]); 
			}
		}
		return range;
	}
	/// <summary>
	/// Decodes the whole buffer and works on the text. It returns early, leaving UnPacked false,
	/// when the header end is missing or the status line or a field cannot be split.
	/// </summary>
	public void Unpack(byte[] bitstream)
	{
		//progress respone include header and result code
		m_bUnPacked = false;
		string s = string.Empty;
		s = ComUtil.GetUTF8String(bitstream);
		
		//put off unpacking untill full responeHeader received
		int nEndId = s.IndexOf("\r\n\r\n");
		if (nEndId == -1)
		{
			return;
		}

		int nSP_LEN = " ".Length;
		int nCRLF_LEN = "\r\n".Length;
		int nENTER_HTTP_ALL_LEN = "\r\n\r\n".Length;
		// Header length including the blank line: a header end found at index 120 gives offset
		// 124, where the body begins.
		m_uUnpackOffset = nEndId + nENTER_HTTP_ALL_LEN;
		
		int p =0;
		p =s.IndexOf(" ");
		if (p == -1)
		{
			Log.LogError("HttpUnPacker.Unpack: unable to find http version");
			return;//fail to parse
		}
		s = s.Substring(p + nSP_LEN);//exclude "HTTP/1.1"

		p =s.IndexOf("\r\n");
		if (p == -1)
		{
			Log.LogError("HttpUnPacker.Unpack: unable to find http status code");
			return;
		}
		string tmp = s.Substring(0, p);
		// The first three characters after the version are taken as the code, so "206 Partial
		// Content" gives 206; uint.Parse throws if they are not digits.
		m_uStatusCode = uint.Parse(tmp.Substring(0, 3));//head status code,eg 200,215
		int nIndex = 0;
		// Each pass reads one "key: value" line. The loop stops when that line's CRLF is the start
		// of the final blank line, that is, when p equals nIndex.
		do
		{
			s = s.Substring(p + nCRLF_LEN);
			p = s.IndexOf(": ");
			if (p == -1)
			{
				Log.LogError("HttpUnPacker.Unpack: http field key decode failed");
				return;
			}
			string key = s.Substring(0, p);
			s = s.Substring(p + ": ".Length);//": "

			p = s.IndexOf("\r\n");
			if (p == -1)
			{
				Log.LogError("HttpUnPacker.Unpack: http field value decode failed");
				return;
			}
			string val = s.Substring(0, p);
			SetField(key, val);
			nIndex = s.IndexOf("\r\n\r\n");
		} while (p != -1 && p < nIndex);
		m_bUnPacked = true;
	}
}
