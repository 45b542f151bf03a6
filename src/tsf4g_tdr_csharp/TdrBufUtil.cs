using System.Text;

namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// The line pieces of visualize: an indent of four spaces a level (none when negative), the
    /// field name, its value, then the separator.
    /// </summary>
    public class TdrBufUtil
    {
        private static TdrError.ErrorType printIndent(ref TdrVisualBuf buf, int indent)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            for (int i = 0; i < indent && ret == TdrError.ErrorType.TDR_NO_ERROR; i++)
            {
                ret = buf.sprintf("    ");
            }
            return ret;
        }

        /// <summary>
        /// "name: value" then the separator.
        /// </summary>
        public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char sep, string name, string format, params object[] args)
        {
            TdrError.ErrorType ret = printIndent(ref buf, indent);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                ret = buf.sprintf("{0}: ", name);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                ret = buf.sprintf(format, args);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                ret = buf.sprintf("{0}", sep);
            return ret;
        }

        /// <summary>
        /// The heading of a nested record; its fields follow one level deeper.
        /// </summary>
        public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char sep, string name, bool withSep)
        {
            TdrError.ErrorType ret = printIndent(ref buf, indent);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                ret = buf.sprintf("{0}", name);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR && withSep)
                ret = buf.sprintf("{0}", sep);
            return ret;
        }

        /// <summary>
        /// The heading of entry idx of an array of records: "name[idx]".
        /// </summary>
        public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char sep, string name, int idx, bool withSep)
        {
            TdrError.ErrorType ret = printIndent(ref buf, indent);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                ret = buf.sprintf("{0}[{1:d}]", name, idx);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR && withSep)
                ret = buf.sprintf("{0}", sep);
            return ret;
        }

        /// <summary>
        /// "name[count]: "; the caller appends the values and the separator.
        /// </summary>
        public static TdrError.ErrorType printArray(ref TdrVisualBuf buf, int indent, char sep, string name, long count)
        {
            TdrError.ErrorType ret = printIndent(ref buf, indent);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                ret = buf.sprintf("{0}[{1:d}]: ", name, count);
            return ret;
        }

        /// <summary>
        /// "name: text" with the text up to the first 0 byte, read as UTF-8, then the separator.
        /// </summary>
        public static TdrError.ErrorType printString(ref TdrVisualBuf buf, int indent, char sep, string name, byte[] str)
        {
            string text = Encoding.UTF8.GetString(str, 0, TdrTypeUtil.cstrlen(str));
            return printVariable(ref buf, indent, sep, name, "{0}", text);
        }
    }
}
