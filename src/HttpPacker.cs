/*
 * Builds an HTTP request as one string: a request line from method, path and version, one "Name:
 * value" line per stored field, an empty line, then the body. The constructor presets Connection,
 * Host, Accept and Range; later SetField calls overwrite or add fields before Pack.
 */
using UnityEngine;
using System.Collections.Generic;

public class HttpPacker {

    public const string Const_SLASH_FIELD = "/";

    string tp;//POST/GET
    uint rngBgn;
    uint rngEnd;
    string path;
    Dictionary<string, string> fieldMap = new Dictionary<string, string>();

    public HttpPacker(string hostAddr, string inPath, bool get, uint range_bgn, uint range_end) {

        // get true gives GET, false gives POST.
        this.tp = get ? HttpDefs.HTTP_GET : HttpDefs.HTTP_POST;
        this.path = inPath;

        SetField(HttpDefs.HTTP_REQ_HDR_CONNECTION, "Keep-Alive");
        SetField(HttpDefs.HTTP_REQ_HDR_HOST, hostAddr);
        SetField(HttpDefs.HTTP_REQ_HDR_ACCEPT, "*/*");
        SetRange(range_bgn, range_end);
    }

    public uint RangeBgn {
        get { return this.rngBgn; }
    }

    public string Path {
        get {
            return this.path;
        }

        set {
            this.path = value;
        }
    }

    /// <summary>
    /// Replaces an existing value, so each header name appears at most once.
    /// </summary>
    public void SetField(string field, string value) {

        if (fieldMap.ContainsKey(field)) {
            fieldMap[field] = value;
        } else {
            fieldMap.Add(field, value);
        }

    }

    public string GetField(string field) {

        if (fieldMap.ContainsKey(field)) {
            return fieldMap[field];
        } else {
            return null;
        }

    }

    /// <summary>
    /// Also removes the preset Host and Range fields; Pack then emits only fields set afterwards.
    /// </summary>
    public void ClearFields() {
        fieldMap.Clear();
    }

    /// <summary>
    /// For GET, path "/a" and only a Host field of "h", this yields "GET /a HTTP/1.1\r\nHost:
    /// h\r\n\r\n".
    /// </summary>
    string GenerateHttpHeader() {
        string httpHeader = string.Empty;
        httpHeader += this.tp;
        httpHeader += HttpDefs.HTTP_SP1;
        httpHeader += this.path;
        httpHeader += HttpDefs.HTTP_SP1;
        httpHeader += HttpDefs.HTTP_VERSION;
        httpHeader += HttpDefs.HTTP_CRLF;

        foreach (KeyValuePair<string, string> elt in fieldMap) {
            httpHeader += elt.Key;
            httpHeader += HttpDefs.HTTP_SP;
            httpHeader += elt.Value;
            httpHeader += HttpDefs.HTTP_CRLF;
        }

        httpHeader += HttpDefs.HTTP_CRLF;

        return httpHeader;
    }

    void SetLength(int len) {
        SetField(HttpDefs.HTTP_REQ_HDR_CONTENT_LENGTH, len.ToString());
    }

    public void SetRange(uint bgn, uint end) {

        // Both ends are kept, but only rngBgn has a public getter.
        this.rngBgn = bgn;
        this.rngEnd = end;

        string strRng = string.Empty;

        // (100,0) gives "bytes=100-" and (100,200) gives "bytes=100-200". End 0 means open-ended,
        // so a range ending at byte 0 cannot be expressed.
        strRng = HttpDefs.HTTP_REQ_HDR_BYTES + this.rngBgn.ToString() + HttpDefs.HTTP_MIN;

        if (this.rngEnd != 0) {
            strRng += rngEnd.ToString();
        }

        SetField(HttpDefs.HTTP_REQ_HDR_RANGE, strRng);
    }

    /// <summary>
    /// Appends content unchanged; Content-Length is not added here.
    /// </summary>
    public string Pack(string content) {

        string strPkt = string.Empty;

        //construct Http-Header
        strPkt += GenerateHttpHeader();

        //add content
        strPkt += content;

        return strPkt;
    }
}
