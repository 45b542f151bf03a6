/*
 * Defines the result codes that the buffer, date and time classes return and turns any code into a
 * short English message for logs. TDR_NO_ERROR is 0 and the other codes count up from it in
 * declaration order, so the last code, TDR_ERR_INVALID_TDRTIME_VALUE, is 12.
 */
namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// Result codes of every pack, unpack, load and visualize call, and their text.
    /// </summary>
    public class TdrError
    {
        public enum ErrorType
        {
            /// <summary>
            /// Zero is the only success value, and callers test for success by comparing with it,
            /// so it must stay first and keep the value 0.
            /// </summary>
            TDR_NO_ERROR = 0,
            TDR_ERR_SHORT_BUF_FOR_WRITE,
            TDR_ERR_SHORT_BUF_FOR_READ,
            TDR_ERR_STR_LEN_TOO_SMALL,
            TDR_ERR_STR_LEN_TOO_BIG,
            TDR_ERR_STR_LEN_CONFLICT,
            TDR_ERR_MINUS_REFER_VALUE,
            TDR_ERR_REFER_SURPASS_COUNT,
            TDR_ERR_CUTVER_TOO_SMALL,
            TDR_ERR_HAVE_NOT_SET_SIZEINFO,
            TDR_ERR_INVALID_BUFFER_PARAMETER,
            TDR_ERR_INVALID_TDRDATE_VALUE,
            TDR_ERR_INVALID_TDRTIME_VALUE,
        }

        public static string getErrorString(ErrorType errorCode)
        {
            switch (errorCode)
            {
                case ErrorType.TDR_NO_ERROR: return "no error";
                case ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE: return "buffer too small to write the data";
                case ErrorType.TDR_ERR_SHORT_BUF_FOR_READ: return "buffer too short to read the data";
                case ErrorType.TDR_ERR_STR_LEN_TOO_SMALL: return "string length is smaller than its terminator";
                case ErrorType.TDR_ERR_STR_LEN_TOO_BIG: return "string length is bigger than its field";
                case ErrorType.TDR_ERR_STR_LEN_CONFLICT: return "string length does not match its content";
                case ErrorType.TDR_ERR_MINUS_REFER_VALUE: return "refer value is negative";
                case ErrorType.TDR_ERR_REFER_SURPASS_COUNT: return "refer value is bigger than the array count";
                case ErrorType.TDR_ERR_CUTVER_TOO_SMALL: return "cut version is smaller than the base version";
                case ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO: return "the meta has no size info";
                case ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER: return "invalid buffer parameter";
                case ErrorType.TDR_ERR_INVALID_TDRDATE_VALUE: return "invalid date value";
                case ErrorType.TDR_ERR_INVALID_TDRTIME_VALUE: return "invalid time value";
                // Covers integers cast to ErrorType that match no member: (ErrorType)13 gives
                // "unknown error 13", so a code received from elsewhere still prints.
                default: return "unknown error " + (int)errorCode;
            }
        }
    }
}
