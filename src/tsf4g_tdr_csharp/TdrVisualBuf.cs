using System.Text;

namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// The text a visualize call builds, appended piece by piece.
    /// </summary>
    public class TdrVisualBuf
    {
        private StringBuilder visualBuf;

        public TdrVisualBuf()
        {
            visualBuf = new StringBuilder();
        }

        public TdrError.ErrorType sprintf(string format, params object[] args)
        {
            visualBuf.AppendFormat(format, args);
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public string getVisualBuf()
        {
            return visualBuf.ToString();
        }
    }
}
