/*
 * Reads fixed-width integers and raw byte runs from a caller's array through one cursor that
 * starts at 0. Each read checks its size against len, not against the array's own length. A failed
 * read leaves both the cursor and the destination unchanged. readNumber builds every integer as a
 * ulong, and the typed readers narrow it, so signed values come out by two's-complement
 * truncation.
 */
using System;

namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// Reads from the first len bytes of a byte array. Numbers are big-endian (network order)
    /// until disableEndian is called; then they are read in the host's order.
    /// </summary>
    public class TdrReadBuf
    {
        /// <summary>
        /// The array is held by reference, not copied, so changes the caller makes to it afterwards
        /// show up in later reads.
        /// </summary>
        private byte[] beginPtr;
        private int position;
        /// <summary>
        /// Can be smaller than the array; bytes past it are never read, so a large receive buffer
        /// can be parsed with only the received count.
        /// </summary>
        private int length;
        /// <summary>
        /// Read at every call, so calling disableEndian partway through changes the byte order of
        /// all later reads only.
        /// </summary>
        private bool isNetEndian;

        public TdrReadBuf(ref byte[] buf, int len)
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

        // Takes count bytes as one number; the caller casts it to the field's type.
        private TdrError.ErrorType readNumber(int count, ref ulong value)
        {
            if (count > getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // On a big-endian host both modes read in the same order, so disableEndian only
            // matters on little-endian hosts.
            bool bigEndian = isNetEndian || !BitConverter.IsLittleEndian;
            value = 0;
            for (int i = 0; i < count; i++)
            {
                // Bytes 0x12 0x34 give 0x1234 in network order. After disableEndian on a
                // little-endian host, index runs 1 then 0, giving 0x3412.
                int index = bigEndian ? i : count - 1 - i;
                value = (value << 8) | beginPtr[position + index];
            }
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType readUInt8(ref byte dest)
        {
            ulong value = 0;
            TdrError.ErrorType ret = readNumber(1, ref value);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                dest = (byte)value;
            return ret;
        }

        public TdrError.ErrorType readInt8(ref sbyte dest)
        {
            ulong value = 0;
            TdrError.ErrorType ret = readNumber(1, ref value);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                dest = (sbyte)value;
            return ret;
        }

        public TdrError.ErrorType readUInt16(ref ushort dest)
        {
            ulong value = 0;
            TdrError.ErrorType ret = readNumber(2, ref value);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                dest = (ushort)value;
            return ret;
        }

        public TdrError.ErrorType readInt16(ref short dest)
        {
            ulong value = 0;
            TdrError.ErrorType ret = readNumber(2, ref value);
            // The cast truncates the ulong: bytes 0xFF 0xFF become 0xFFFF, which gives -1.
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                dest = (short)value;
            return ret;
        }

        public TdrError.ErrorType readUInt32(ref uint dest)
        {
            ulong value = 0;
            TdrError.ErrorType ret = readNumber(4, ref value);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                dest = (uint)value;
            return ret;
        }

        public TdrError.ErrorType readInt32(ref int dest)
        {
            ulong value = 0;
            TdrError.ErrorType ret = readNumber(4, ref value);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
                dest = (int)value;
            return ret;
        }

        /// <summary>
        /// Copies count raw bytes into the start of dest; the terminator is whatever the data
        /// holds (the generated code checks it).
        /// </summary>
        public TdrError.ErrorType readCString(ref byte[] dest, int count)
        {
            if (count > getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // dest must hold at least count bytes; if it is shorter, Array.Copy throws before the
            // cursor moves.
            Array.Copy(beginPtr, position, dest, 0, count);
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }
    }
}
