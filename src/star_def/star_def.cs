/*
 * Defines two record tables and one flat record that serialize through the TDR runtime's buffer
 * classes. ResGamePloyTab and ResBlockPloyTab each pair an iTotal count with a fixed array of
 * 10000 element objects built up front, and ResBlockPloy holds scalar fields and two five-entry
 * arrays. Each type offers pack into a TdrWriteBuf, unpack and load from a TdrReadBuf, and
 * visualize into a TdrVisualBuf, with byte-array or string overloads that wrap a buffer and
 * delegate to the buffer overloads. Tables write or read the count first and then call the same
 * method on each element with the clamped cut version, so the element types' field order defines
 * the table's layout. unpack and pack honor iTotal, while load always reads all 10000 slots.
 */
using tsf4g_tdr_csharp;
namespace star_def {
    /// <summary>
    /// Table whose wire form is an int32 count followed by that many ResGamePloy records, each
    /// packed by the element's own pack method.
    /// </summary>
    public class ResGamePloyTab : tsf4g_csharp_interface
    {
        public ResGamePloyTab()
        {
            // Every slot is filled before use because pack, unpack and load call methods on
            // astGamePloy[i] directly and would throw NullReferenceException on a null slot; only
            // visualize skips nulls.
            this.astGamePloy = new ResGamePloy[10000];
            for(int i=0;i<10000;++i)
            {
                this.astGamePloy[i] = new ResGamePloy();
            }
        }
        /// <summary>
        /// Count of leading slots that pack, unpack and visualize process; those methods accept 0
        /// through 10000 and return an error code for anything else.
        /// </summary>
        public int iTotal;
        /// <summary>
        /// Capacity is fixed at 10000; each method bounds its loop by iTotal or by the literal
        /// 10000, never by the array's Length.
        /// </summary>
        public ResGamePloy[] astGamePloy;
        /// <summary>
        /// BASEVERSION is the lowest cut version accepted after clamping and CURRVERSION the value
        /// unset or too-high versions are clamped to.
        /// </summary>
        static public readonly uint BASEVERSION = 1;
        static public readonly uint CURRVERSION = 1;
        /// <summary>
        /// Only reports success; fields keep the values set by the constructor and by C# default
        /// initialization.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet =  tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty buf, or an iBuff larger than the array, then packs through a
        /// TdrWriteBuf limited to iBuff bytes. buf and piUsed are updated only when packing
        /// succeeds, so after an error piUsed still holds the caller's value.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buf, int iBuff, ref int piUsed, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf hsb = new tsf4g_tdr_csharp.TdrWriteBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hsb, iCutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buf takes the write buffer's begin array and piUsed its used size; together they
                // describe the packed bytes.
                buf = hsb.getBeginPtr();
                piUsed = hsb.getUsedSize();
            }

            return iRet;
        }
        /// <summary>
        /// Writes the count, checks it, then packs elements 0 through iTotal-1 in index order,
        /// returning the first error. Example: iTotal 2 writes the count, then astGamePloy[0] and
        /// astGamePloy[1]; slots 2 and above are not written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0, or one above the client version, is clamped to
            // CURRVERSION. With both constants at 1, every input becomes 1, so the
            // too-small check below only fires if the constants diverge.
            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before the range checks, so when iTotal is -1 or 10001 the
            // value is already in destBuf when the error code returns.
            iRet = destBuf.writeInt32(this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10000 < this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Each element gets the clamped iCutVer rather than the caller's value, so nested
            // records see the same version as the table.
            for(int i=0; i<(int)this.iTotal; ++i)
            {
                iRet = this.astGamePloy[i].pack(ref destBuf, iCutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// used is assigned even when unpacking fails, giving the bytes consumed up to the point
        /// reading stopped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buf, int iBuff, ref int used, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf hsb = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hsb, iCutVer);
            used = hsb.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads the count, checks it lies in 0..10000, then unpacks into the existing objects in
        /// slots 0..iTotal-1 in order. Slots at iTotal and above are left untouched.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // As in pack; a caller passing 3, or 0, reads with version 1.
            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iTotal is overwritten before validation, so after a range error the object holds the
            // out-of-range count that was read.
            iRet = srcBuf.readInt32(ref this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10000 < this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for(int i=0; i<(int)this.iTotal; ++i)
            {
                // Each element reads from the same srcBuf position the previous one stopped at, so
                // elements must appear back to back with no count or separator between them.
                iRet = this.astGamePloy[i].unpack(ref srcBuf, iCutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// Same parameter checks as the unpack wrapper; iUsed reports consumed bytes even when
        /// loading fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buf, int iBuff, ref int iUsed, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf hsb = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref hsb, iCutVer);
            iUsed = hsb.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads iTotal with no range check and then loads every one of the 10000 slots, so the
        /// input must contain all slots whatever the count says.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Called before the first read, so the count and every element read through this
            // buffer use the setting disableEndian applies; unpack never makes this call.
            srcBuf.disableEndian();

            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Bounded by the fixed 10000, not iTotal; if the buffer runs out, the failing
            // element's error is returned and slots before it stay filled.
            for(int i=0; i<(int)10000; ++i)
            {
                iRet = this.astGamePloy[i].load(ref srcBuf, iCutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// Renders into a new TdrVisualBuf and returns its text through pszBuff, which is assigned
        /// even when rendering stopped on an error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string pszBuff, int iIndent, char cSeperator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, iIndent, cSeperator);
            pszBuff = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints iTotal, then for each of the first iTotal non-null slots an indexed [astGamePloy]
        /// header followed by that element's own output. The count is printed before it is
        /// validated, so an invalid count still appears in the text before the error returns.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int iIndent, char cSeperator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[iTotal]", "{0:d}", this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10000 < this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for (int i = 0; i < (int)this.iTotal; ++i)
            {
                if (null == astGamePloy[i])
                    continue;
                iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[astGamePloy]", i, true);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;

                // A negative indent is passed to elements unchanged, while a non-negative one
                // grows by one per level; for example, indent 2 renders each element at 3.
                if (0 > iIndent)
                {
                    iRet = this.astGamePloy[i].visualize(ref destBuf, iIndent, cSeperator);
                }
                else
                {
                    iRet = this.astGamePloy[i].visualize(ref destBuf, iIndent + 1, cSeperator);
                }
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// Wraps the bytes in a TdrReadBuf and delegates; the result comes entirely from the
        /// overload below.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buf, int iBuff, ref uint iSizeInfo)
        {
            if ((0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref iSizeInfo);
            return iRet;
        }
        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes pcSizeInfo, so the
        /// caller's value is left unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint pcSizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
    /// <summary>
    /// Flat record with no nested types: an id, a group tag, two five-entry arrays and one byte,
    /// written and read field by field in a fixed order with no length prefix.
    /// </summary>
    public class ResBlockPloy : tsf4g_csharp_interface
    {
        public ResBlockPloy()
        {
            // Both arrays are built at length 5 because every read, write and print loop indexes
            // 0..4 directly; an array shorter than 5 would make those loops throw
            // IndexOutOfRangeException.
            this.BlockList = new uint[5];
            this.BlockRateList = new short[5];
        }
        public uint dwID;
        public short nBlockGroupTag;
        /// <summary>
        /// All five entries are always written, read and printed, including zeros.
        /// </summary>
        public uint[] BlockList;
        public short[] BlockRateList;
        /// <summary>
        /// Last field on the wire, written and read as an unsigned byte.
        /// </summary>
        public byte bBossAppear;
        static public readonly uint BASEVERSION = 1;
        static public readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet =  tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Wraps buf in a TdrWriteBuf capped at iBuff bytes; buf and piUsed change only if every
        /// field was written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buf, int iBuff, ref int piUsed, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf hsb = new tsf4g_tdr_csharp.TdrWriteBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hsb, iCutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buf = hsb.getBeginPtr();
                piUsed = hsb.getUsedSize();
            }

            return iRet;
        }
        /// <summary>
        /// Writes dwID, nBlockGroupTag, five BlockList values, five BlockRateList values, then
        /// bBossAppear. If each write takes its type's width, a record is 4 + 2 + 5*4 + 5*2 + 1 =
        /// 37 bytes with no padding.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0, or one above the client version, is clamped to
            // CURRVERSION. With both constants at 1, every input ends as 1.
            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt32(this.dwID);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeInt16(this.nBlockGroupTag);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Runs over a fixed 5 rather than BlockList.Length, so the record's wire size does not
            // depend on the array object.
            for(int i=0; i<5; ++i)
            {
                iRet = destBuf.writeUInt32(this.BlockList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            // All of BlockList goes out before any BlockRateList entry; the two arrays are not
            // interleaved.
            for(int i=0; i<5; ++i)
            {
                iRet = destBuf.writeInt16(this.BlockRateList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            iRet = destBuf.writeUInt8(this.bBossAppear);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            return iRet;
        }
        /// <summary>
        /// used is set whether or not reading succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buf, int iBuff, ref int used, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf hsb = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hsb, iCutVer);
            used = hsb.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads fields in exactly the order pack writes them; changing one order without the other
        /// shifts every later field. A read error leaves earlier fields updated and later ones
        /// unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt32(ref this.dwID);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref this.nBlockGroupTag);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            for(int i=0; i<5; ++i)
            {
                // Each entry is read in place through a ref to the array element, so the existing
                // BlockList array is filled rather than replaced.
                iRet = srcBuf.readUInt32(ref this.BlockList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            for(int i=0; i<5; ++i)
            {
                iRet = srcBuf.readInt16(ref this.BlockRateList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            iRet = srcBuf.readUInt8(ref this.bBossAppear);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            return iRet;
        }
        /// <summary>
        /// Same checks as the unpack wrapper; iUsed is assigned even on failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buf, int iBuff, ref int iUsed, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf hsb = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref hsb, iCutVer);
            iUsed = hsb.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Same field order as unpack; the only difference is the disableEndian call on srcBuf
        /// before reading.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // ResBlockPloyTab.load has already made this call on the same buffer, so repeating it
            // here gives a standalone record load the same setting as one loaded through the
            // table.
            srcBuf.disableEndian();

            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt32(ref this.dwID);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = srcBuf.readInt16(ref this.nBlockGroupTag);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            for(int i=0; i<5; ++i)
            {
                iRet = srcBuf.readUInt32(ref this.BlockList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            for(int i=0; i<5; ++i)
            {
                iRet = srcBuf.readInt16(ref this.BlockRateList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            iRet = srcBuf.readUInt8(ref this.bBossAppear);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            return iRet;
        }
        /// <summary>
        /// Renders into a new TdrVisualBuf and returns its text through pszBuff even when an error
        /// stopped rendering.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string pszBuff, int iIndent, char cSeperator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, iIndent, cSeperator);
            pszBuff = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints scalars through printVariable and each array as a printArray header followed by
        /// its five values, each formatted with {0:d} plus a trailing space. Example: a BlockList
        /// of all zeros produces the header, then "0 0 0 0 0 ", then cSeperator.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int iIndent, char cSeperator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[dwID]", "{0:d}", this.dwID);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[nBlockGroupTag]", "{0:d}", this.nBlockGroupTag);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, iIndent, cSeperator, "[BlockList]", 5L);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            for (int i = 0; i < 5; i++)
            {
                iRet = destBuf.sprintf("{0:d} ", this.BlockList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            // The value loop writes no separator of its own; this call ends the array's entry
            // before the next field.
            iRet = destBuf.sprintf("{0}", cSeperator);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, iIndent, cSeperator, "[BlockRateList]", 5L);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            for (int i = 0; i < 5; i++)
            {
                iRet = destBuf.sprintf("{0:d} ", this.BlockRateList[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            // Ends the BlockRateList entry the same way, so bBossAppear starts a new entry.
            iRet = destBuf.sprintf("{0}", cSeperator);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[bBossAppear]", "{0:d}", this.bBossAppear);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            return iRet;
        }
        /// <summary>
        /// Wraps the bytes in a TdrReadBuf and delegates; the result comes entirely from the
        /// overload below.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buf, int iBuff, ref uint iSizeInfo)
        {
            if ((0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref iSizeInfo);
            return iRet;
        }
        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves pcSizeInfo unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint pcSizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
    /// <summary>
    /// Same count-plus-array layout as ResGamePloyTab but holding ResBlockPloy records; with the
    /// 37-byte record above, pack writes 4 + iTotal*37 bytes, for example 115 for iTotal 3.
    /// </summary>
    public class ResBlockPloyTab : tsf4g_csharp_interface
    {
        public ResBlockPloyTab()
        {
            // Building the table creates 10000 ResBlockPloy objects, each with its own two
            // five-entry arrays, before any data is read.
            this.astBlockPloy = new ResBlockPloy[10000];
            for(int i=0;i<10000;++i)
            {
                this.astBlockPloy[i] = new ResBlockPloy();
            }
        }
        /// <summary>
        /// Pack, unpack and visualize accept 0 through 10000; load reads it without a range check.
        /// </summary>
        public int iTotal;
        public ResBlockPloy[] astBlockPloy;
        static public readonly uint BASEVERSION = 1;
        static public readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet =  tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty buf, or iBuff beyond the array's length; buf and piUsed are
        /// updated only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buf, int iBuff, ref int piUsed, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf hsb = new tsf4g_tdr_csharp.TdrWriteBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hsb, iCutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buf = hsb.getBeginPtr();
                piUsed = hsb.getUsedSize();
            }

            return iRet;
        }
        /// <summary>
        /// Writes the count, checks it, then packs astBlockPloy[0] through astBlockPloy[iTotal-1]
        /// back to back, returning the first error from any record.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0, or one above the client version, is clamped to
            // CURRVERSION. With both constants at 1, every input ends as 1.
            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is already in destBuf when a negative or over-10000 count makes the checks
            // below return an error.
            iRet = destBuf.writeInt32(this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10000 < this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for(int i=0; i<(int)this.iTotal; ++i)
            {
                // Each record is packed with the clamped iCutVer, so records and table agree on
                // version.
                iRet = this.astBlockPloy[i].pack(ref destBuf, iCutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// used reports the bytes consumed whether or not unpacking succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buf, int iBuff, ref int used, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf hsb = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hsb, iCutVer);
            used = hsb.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads the count, checks it, then unpacks iTotal records into the existing objects;
        /// records at iTotal and above keep their prior contents.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iTotal is replaced before it is checked, so a rejected count stays in the field
            // after the error returns.
            iRet = srcBuf.readInt32(ref this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10000 < this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for(int i=0; i<(int)this.iTotal; ++i)
            {
                iRet = this.astBlockPloy[i].unpack(ref srcBuf, iCutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// Same parameter checks as the other wrappers; iUsed is assigned even when loading fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buf, int iBuff, ref int iUsed, uint iCutVer)
        {
            if ((null == buf) || (0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf hsb = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref hsb, iCutVer);
            iUsed = hsb.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads iTotal unchecked, then all 10000 records; at 37 bytes a record, a complete load
        /// consumes 4 + 370000 = 370004 bytes however small iTotal is.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint iCutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Made before the count is read, and each ResBlockPloy.load repeats it on the same
            // buffer.
            srcBuf.disableEndian();

            if ((0 == iCutVer) || (CURRVERSION < iCutVer))
            {
                iCutVer = CURRVERSION;
            }

            if (BASEVERSION > iCutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // A buffer shorter than the full 10000 records makes the first record that cannot be
            // read return its error, with earlier records already filled.
            for(int i=0; i<(int)10000; ++i)
            {
                iRet = this.astBlockPloy[i].load(ref srcBuf, iCutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// Returns the rendered text through pszBuff even when rendering stopped on an error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string pszBuff, int iIndent, char cSeperator)
        {
            tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, iIndent, cSeperator);
            pszBuff = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints iTotal, checks it, then for each of the first iTotal non-null records prints an
        /// indexed [astBlockPloy] header and the record's fields; an invalid count is printed
        /// before the error returns.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int iIndent, char cSeperator)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[iTotal]", "{0:d}", this.iTotal);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (0 > this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10000 < this.iTotal)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for (int i = 0; i < (int)this.iTotal; ++i)
            {
                if (null == astBlockPloy[i])
                    continue;
                iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, iIndent, cSeperator, "[astBlockPloy]", i, true);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;

                // Negative indents pass through unchanged; otherwise each nested record is printed
                // one level deeper than the table.
                if (0 > iIndent)
                {
                    iRet = this.astBlockPloy[i].visualize(ref destBuf, iIndent, cSeperator);
                }
                else
                {
                    iRet = this.astBlockPloy[i].visualize(ref destBuf, iIndent + 1, cSeperator);
                }
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }

            return iRet;
        }
        /// <summary>
        /// Wraps the bytes in a TdrReadBuf and delegates; the outcome is decided entirely by the
        /// overload below.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buf, int iBuff, ref uint iSizeInfo)
        {
            if ((0 == buf.GetLength(0)) || (iBuff > buf.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buf, iBuff);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref iSizeInfo);
            return iRet;
        }
        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without writing pcSizeInfo, so this type
        /// reports no size prefix.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint pcSizeInfo)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
