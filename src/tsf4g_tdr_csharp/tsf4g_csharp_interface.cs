namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// What every generated record offers: pack/unpack in network order with length-prefixed
    /// strings, load in host order with fixed-size strings, and a text dump.
    /// </summary>
    public interface tsf4g_csharp_interface
    {
        TdrError.ErrorType construct();
        TdrError.ErrorType pack(ref byte[] buffer, int size, ref int used, uint cutVer);
        TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer);
        TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int used, uint cutVer);
        TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer);
        TdrError.ErrorType load(ref byte[] buffer, int size, ref int used, uint cutVer);
        TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer);
        TdrError.ErrorType visualize(ref string buffer, int indent, char sep);
        TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char sep);
        TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo);
        TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo);
    }
}
