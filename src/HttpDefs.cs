/*
 * Collects the string tokens, header names and size limits used to build raw HTTP/1.1 requests;
 * HttpPacker joins them into a request line, header lines and an empty line that ends the header
 * block.
 */
using UnityEngine;

public class HttpDefs
{

    //http defines
    public const string HTTP_SP = ": ";
    /// <summary>
    /// Same value as HTTP_COL1.
    /// </summary>
    public const string HTTP_COL = ":";
    public const string HTTP_MIN = "-";
    public const string HTTP_POST = "POST";
    public const string HTTP_GET = "GET";
    public const string HTTP_VERSION = "HTTP/1.1";
    /// <summary>
    /// Two CRLFs in a row: the last header line's ending plus the empty line that closes the header
    /// block.
    /// </summary>
    public const string HTTP_HDR_END = "\r\n\r\n";
    public const string HTTP_CRLF = "\r\n";
    /// <summary>
    /// Separates method, path and version in the request line.
    /// </summary>
    public const string HTTP_SP1 = " ";
    public const string HTTP_COL1 = ":";

    //
    //       HTTP_Requet-Headers
    //
    //Accept 指定客户端能够接收的内容类型，内容类型中的先后次序表示客户端接收的先后次序
    public const string HTTP_REQ_HDR_ACCEPT = "Accept";

    //Cache-Control Request 指定请求和响应遵循的缓存机制，在请求消息或响应消息中设置 Cache-Control 并不会修改另一个消息处理过程中的缓存处理过程。
    public const string HTTP_REQ_HDR_CACHE_CONTROL = "Cache-Control";

    //Content-Length 请求的内容长度
    public const string HTTP_REQ_HDR_CONTENT_LENGTH = "Content-Length";

    //Content-Type 请求的与实体对应的MIME信息 Content-Type: application/x-www-form-urlencoded Content-Type: text/html; charset=utf-8
    public const string HTTP_REQ_HDR_CONTENT_TYPE = "Content-Type";

    //Content-Range 客户端请求文件的一部分，由起始地址开始计算
    public const string HTTP_REQ_HDR_CONTENT_RANGE = "Content-Range";

    //Connection 客户端希望浏览器使用的HTTP特性
    public const string HTTP_REQ_HDR_CONNECTION = "Connection";

    //Host 请求的服务器URL
    public const string HTTP_REQ_HDR_HOST = "Host";

    //User-Agent 允许从事HTTP请求的代理服务器将自己标志为一个特定的浏览器或其它客户端
    public const string HTTP_REQ_HDR_USER_AGENT = "User-Agent";

    public const string HTTP_REQ_HDR_RANGE = "Range";
    /// <summary>
    /// Prefix of the Range header value; SetRange appends the begin offset, a "-" and optionally
    /// the end.
    /// </summary>
    public const string HTTP_REQ_HDR_BYTES = "bytes=";

    //
    //			HTTP_Response-Headers 
    //
    public const string HTTP_RSP_HDR_LOCATION = "Location";
    /// <summary>
    /// The scheme prefix in lower and upper case.
    /// </summary>
    public const string HTTP_URL_1 = "http://";
    public const string HTTP_URL_2 = "HTTP://";

    /// <summary>
    /// 1024 * 1024 bytes.
    /// </summary>
    public const int HTTP_BOUND = 1048576;//1MB
    public const int HTTP_SOCK_TIMEOUT = 20000;
    public const int HTTP_RECV_BUF_LEN = 10240; //10K
    public const int HTTP_SEND_BUF_LEN = 10000;
    /// <summary>
    /// 4 * 1024 * 1024 bytes.
    /// </summary>
    public const int HTTP_SERVER_BUF_LEN = 4194304; //4MB

}
