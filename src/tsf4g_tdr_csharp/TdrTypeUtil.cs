namespace tsf4g_tdr_csharp
{
    public class TdrTypeUtil
    {
        /// <summary>
        /// Length of the 0-terminated text in str: the index of the first 0, or str's length if
        /// it has none.
        /// </summary>
        public static int cstrlen(byte[] str)
        {
            int len = System.Array.IndexOf(str, (byte)0);
            return len < 0 ? str.Length : len;
        }
    }
}
