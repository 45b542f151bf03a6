using System;

namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// Writes into the first len bytes of the caller's byte array. Numbers are big-endian
    /// (network order) until disableEndian is called; then they are written in the host's order.
    /// A write that does not fit returns TDR_ERR_SHORT_BUF_FOR_WRITE and writes nothing.
    /// </summary>
    public class TdrWriteBuf
    {
        private byte[] beginPtr;
        private int position;
        private int length;
        private bool isNetEndian;

        public TdrWriteBuf(ref byte[] buf, int len)
        {
            beginPtr = buf;
            position = 0;
            length = len;
            isNetEndian = true;
        }

        public void disableEndian()
        {
            isNetEndian = false;
        }

        public int getUsedSize()
        {
            return position;
        }

        public int getLeftSize()
        {
            return length - position;
        }

        public byte[] getBeginPtr()
        {
            return beginPtr;
        }

        // Puts the low count bytes of value at pos.
        private TdrError.ErrorType writeNumber(ulong value, int count, int pos)
        {
            if (pos < 0 || pos + count > length)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            bool bigEndian = isNetEndian || !BitConverter.IsLittleEndian;
            for (int i = 0; i < count; i++)
            {
                int index = bigEndian ? count - 1 - i : i;
                beginPtr[pos + index] = (byte)(value >> (8 * i));
            }
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        private TdrError.ErrorType appendNumber(ulong value, int count)
        {
            TdrError.ErrorType ret = writeNumber(value, count, position);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                position += count;
            return ret;
        }

        public TdrError.ErrorType writeUInt8(byte src)
        {
            return appendNumber(src, 1);
        }

        public TdrError.ErrorType writeInt8(sbyte src)
        {
            return appendNumber((byte)src, 1);
        }

        public TdrError.ErrorType writeUInt16(ushort src)
        {
            return appendNumber(src, 2);
        }

        public TdrError.ErrorType writeInt16(short src)
        {
            return appendNumber((ushort)src, 2);
        }

        public TdrError.ErrorType writeUInt32(uint src)
        {
            return appendNumber(src, 4);
        }

        public TdrError.ErrorType writeInt32(int src)
        {
            return appendNumber((uint)src, 4);
        }

        /// <summary>
        /// Writes src at pos, inside what is already written (a length slot kept by reserve),
        /// without moving the write position.
        /// </summary>
        public TdrError.ErrorType writeUInt32(uint src, int pos)
        {
            if (pos + 4 > position)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            return writeNumber(src, 4, pos);
        }

        /// <summary>
        /// Writes the first count bytes of src; the caller writes the terminator itself.
        /// </summary>
        public TdrError.ErrorType writeCString(byte[] src, int count)
        {
            if (count > getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            Array.Copy(src, 0, beginPtr, position, count);
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        /// <summary>
        /// Skips count bytes, to be filled later with writeUInt32(v, pos).
        /// </summary>
        public TdrError.ErrorType reserve(int count)
        {
            if (count > getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }
    }
}
