/*
 * Checks the HTTP helpers on their own, without a socket. A URL is split into host, resource path
 * and port. HttpPacker writes a GET request with keep-alive and a byte Range header. HttpUnPacker
 * parses a response header, including one whose bytes arrive over two reads into the same buffer.
 */
using System.Text;
using Xunit;

public class HttpTests
{
    [Fact]
    public void HttpPacker_WritesGetRequestWithHeadersAndRange()
    {
        string host = string.Empty, res = string.Empty;
        int port = 80;
        // The port starts at 80, and the ":8000" in the URL replaces it.
        Assert.True(HttpRoutine.SetHostAndResUrlByHttpUrl("http://127.0.0.1:8000/pc_/a.res", ref host, ref res, ref port));
        Assert.Equal(("127.0.0.1", "/pc_/a.res", 8000), (host, res, port));

        string text = new HttpPacker(host, res, true, 100, 0).Pack(string.Empty);
        Assert.StartsWith("GET /pc_/a.res HTTP/1.1\r\n", text);
        Assert.Contains("\r\nConnection: Keep-Alive\r\n", text);
        Assert.Contains("\r\nHost: 127.0.0.1\r\n", text);
        Assert.Contains("\r\nAccept: */*\r\n", text);
        // Start 100 with an end of 0 gives the open range "bytes=100-"; the next line shows that
        // start 0 with end 9 gives the closed "bytes=0-9".
        Assert.Contains("\r\nRange: bytes=100-\r\n", text);
        Assert.EndsWith("\r\n\r\n", text);
        Assert.Contains("\r\nRange: bytes=0-9\r\n", new HttpPacker(host, res, true, 0, 9).Pack(string.Empty));
    }

    [Fact]
    public void HttpUnPacker_ReadsStatusLengthAndRange()
    {
        string head = "HTTP/1.1 206 Partial Content\r\nContent-Length: 5\r\nContent-Range: bytes 10-14/15\r\n\r\n";
        HttpUnPacker unpacker = new HttpUnPacker();
        unpacker.Unpack(Encoding.UTF8.GetBytes(head + "hello"));
        Assert.True(unpacker.UnPacked);
        Assert.Equal(206u, unpacker.StatusCode);
        Assert.Equal(5, unpacker.m_contentLength);
        // UnpackOffset is the index of the first body byte, just past the blank line that ends the
        // header.
        Assert.Equal(head.Length, unpacker.UnpackOffset);
        // "bytes 10-14/15" comes back as first byte, last byte and total length.
        Assert.Equal(new uint[] { 10, 14, 15 }, unpacker.GetResRangeBaseOnContentRange());
    }

    [Fact]
    public void HttpUnPacker_WaitsForTheWholeHeaderAcrossReads()
    {
        byte[] response = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nServer: test\r\n\r\nbody");
        byte[] buffer = new byte[128];
        HttpUnPacker unpacker = new HttpUnPacker();

        // Only 30 bytes are present, so the blank line ending the header is missing and nothing
        // counts as unpacked yet; the rest of the buffer is still zero.
        System.Array.Copy(response, buffer, 30);
        unpacker.Unpack(buffer);
        Assert.False(unpacker.UnPacked);

        // This copies everything but the last two body bytes, which is enough for the header; the
        // body seen so far is "bo".
        System.Array.Copy(response, 30, buffer, 30, response.Length - 32);
        unpacker.Unpack(buffer);
        Assert.True(unpacker.UnPacked);
        Assert.Equal(200u, unpacker.StatusCode);
        Assert.Equal(4, unpacker.m_contentLength);
        Assert.Equal(response.Length - 4, unpacker.UnpackOffset);
        Assert.Equal("bo", Encoding.UTF8.GetString(buffer, unpacker.UnpackOffset, 2));
    }
}
