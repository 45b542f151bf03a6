/*
 * Holds one game block record and converts it to and from byte buffers through the tdr buffer
 * classes. The record is an id, a 256-byte zero-terminated prefab name, a length value and three
 * fixed-size number lists. Each byte-array entry point checks the buffer, wraps it in a
 * TdrWriteBuf or TdrReadBuf and hands off to the overload of the same name. That overload walks
 * the fields in one fixed order: id, name, BossList, dwLength, DiffList, RateList. pack and unpack
 * give the name a 4-byte length prefix, while load reads it as a flat 256-byte field with no
 * prefix. Every step returns the first error code at once, leaving earlier fields already written
 * or read.
 */
namespace star_def
{

using tsf4g_tdr_csharp;

using System;

/// <summary>
/// Results are reported as TdrError.ErrorType codes, with TDR_NO_ERROR meaning success. The array
/// sizes set in the constructor are the same counts that every serialising loop below uses as
/// constants.
/// </summary>
public class ResGameBlock : tsf4g_csharp_interface
{
    public ResGameBlock ()
    {
        // 256 is the name's capacity including its zero terminator. pack refuses names of 256 or
        // more characters, and unpack refuses length prefixes above this array's length.
        szBlockPrefab = new byte[256];
        // pack, unpack, load and visualize index 5 BossList, 10 DiffList and 10 RateList entries
        // by constant. Assigning a shorter array to these public fields makes those loops throw
        // IndexOutOfRangeException.
        BossList = new uint[5];
        DiffList = new uint[10];
        RateList = new short[10];
    }

    public UInt32 dwBlockID;	/* id */
    /// <summary>
    /// With both constants at 1, the clamp at the top of each serialiser turns any requested
    /// version into 1.
    /// </summary>
    public static readonly UInt32 BASEVERSION = 1;	/* 标签字段 */
    public static readonly UInt32 CURRVERSION = 1;	/* 标签字段 */

    public byte[] szBlockPrefab;	/* prefab name */
    public uint[] BossList;	/* new field */
    /// <summary>
    /// This value is written and read as its own field after BossList. The length prefix in front
    /// of the name is computed from the name bytes and neither uses nor changes this field.
    /// </summary>
    public UInt32 dwLength;	/* 长度 */
    public uint[] DiffList;	/* new field */
    public short[] RateList;	/* new field */
    /// <summary>
    /// Resets the id and length to zero and writes "0" and its terminator into the prefab buffer;
    /// the other bytes of the buffer and the three lists keep their current contents.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        dwBlockID = 0;	/* id */
        // ASCII "0" is one byte, so the size check below passes against the 255 usable bytes and
        // the terminator lands at index 1.
        String strtmp_szBlockPrefab = "0";
        byte[] btmp_szBlockPrefab = System.Text.Encoding.ASCII.GetBytes(strtmp_szBlockPrefab);
        if(btmp_szBlockPrefab.GetLength(0) > szBlockPrefab.GetLength(0)-1)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        for(int i=0; i<btmp_szBlockPrefab.GetLength(0); i++)
        {
            szBlockPrefab[i] = btmp_szBlockPrefab[i];
        }	/* prefab name */
        szBlockPrefab[btmp_szBlockPrefab.GetLength(0)] = 0;
        dwLength = 0;	/* 长度 */
        return terr;
    }
    public TdrError.ErrorType pack(ref byte[] pszBuff, int iBuff, ref int iUsed, uint pack_version)
    {
        // iBuff is how many bytes of pszBuff the packer may use and cannot exceed the array
        // length. A null or empty array is refused before any wrapping.
        if( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref pszBuff, iBuff);
        TdrError.ErrorType terr = pack(ref destBuf,pack_version);
        // pszBuff and iUsed are updated only on success. After a failure the caller's iUsed keeps
        // its old value, even though part of the record may already be in the buffer.
        if(terr==TdrError.ErrorType.TDR_NO_ERROR)
        {
            pszBuff = destBuf.getBeginPtr();
            iUsed = destBuf.getUsedSize();
        }
        return terr;
    }
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint pack_version)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        ///version equal 0 means using the latest version
        if(pack_version == 0 || CURRVERSION < pack_version)
        {
            pack_version = CURRVERSION;
        }
        ///ignore field can not set on level verion and cut version
        if(BASEVERSION > pack_version)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ///1
        terr = destBuf.writeUInt32(dwBlockID);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* id */
        ///2
        int iNetLen_dwLength = destBuf.getUsedSize();
        terr = destBuf.reserve(4);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        int istart_dwLength = destBuf.getUsedSize();
        int iStrLen_szBlockPrefab = TdrTypeUtil.cstrlen(szBlockPrefab);
        // cstrlen counts bytes up to the first zero. A result of 256 or more leaves no room for a
        // terminator in the 256-byte field, so the name is refused before any of it is written.
        if(iStrLen_szBlockPrefab >= 256)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        terr = destBuf.writeCString(szBlockPrefab, iStrLen_szBlockPrefab);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        // writeCString is given only the counted characters, so the terminator is written
        // separately here; unpack requires this trailing zero.
        terr = destBuf.writeUInt8(0);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* prefab name */
        // For the name "0" this is 1 character plus the terminator, so 2 is written at
        // iNetLen_dwLength, the offset saved before the reserve.
        int iPkgLen_dwLength = destBuf.getUsedSize() - istart_dwLength;
        terr = destBuf.writeUInt32((uint)iPkgLen_dwLength, iNetLen_dwLength);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 长度 */
        ///3
        for (int i = 0; i < 5; i++)
        {
            terr = destBuf.writeUInt32(this.BossList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        ///4
        terr = destBuf.writeUInt32(dwLength);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 长度 */
        ///5
        for (int i = 0; i < 10; i++)
        {
            terr = destBuf.writeUInt32(this.DiffList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        ///6
        for (int i = 0; i < 10; i++)
        {
            // RateList entries go out as signed 16-bit values, unlike the unsigned 32-bit entries
            // of the other two lists.
            terr = destBuf.writeInt16(this.RateList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        return terr;
    }
    public TdrError.ErrorType unpack(ref byte[] pszBuff, int iBuff, ref int iUsed, uint pack_version)
    {
        if( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);
        TdrError.ErrorType terr = unpack(ref srcBuf,pack_version);
        // iUsed is set even when unpacking fails, so it shows how far the read got before the
        // error.
        iUsed = srcBuf.getUsedSize();
        return terr;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint pack_version)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        ///version equal 0 means using the latest version
        if(pack_version == 0 || CURRVERSION < pack_version)
        {
            pack_version = CURRVERSION;
        }
        ///ignore field can not set on level verion and cut version
        if(BASEVERSION > pack_version)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
                
        ///1
        terr = srcBuf.readUInt32(ref dwBlockID);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* id */
        ///2
        UInt32 unStringLen_szBlockPrefab = 0;
        // This is the length prefix written by pack. It counts the name bytes including the
        // terminator.
        terr = srcBuf.readUInt32(ref unStringLen_szBlockPrefab);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }

        // The prefix is checked before any name bytes are copied. It must fit in the unread part
        // of the buffer, fit in the 256-byte array, and be at least 1 so the terminator check
        // below has a byte to look at.
        if(unStringLen_szBlockPrefab > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        if(unStringLen_szBlockPrefab > szBlockPrefab.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        if(1> unStringLen_szBlockPrefab)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        terr = srcBuf.readCString(ref szBlockPrefab, (int)unStringLen_szBlockPrefab);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        // The prefix must end exactly at the first zero: the last copied byte must be zero, and
        // cstrlen plus one must equal the prefix. For example, a prefix of 2 over the bytes '0',0
        // passes, but 3 over 'a',0,0 fails because cstrlen gives 1 and 1+1 is not 3.
        if(szBlockPrefab[unStringLen_szBlockPrefab-1]!=(byte)'\0')
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        Int64 iRealStrLen_szBlockPrefab = TdrTypeUtil.cstrlen(szBlockPrefab)+1;
        if(unStringLen_szBlockPrefab != iRealStrLen_szBlockPrefab)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }	/* prefab name */
        ///3
        for (int i = 0; i < 5; i++)
        {
            // Fields are read straight into the record. A failure midway leaves earlier fields
            // updated and later ones with their old values.
            terr = srcBuf.readUInt32(ref BossList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        ///4
        terr = srcBuf.readUInt32(ref dwLength);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 长度 */
        ///5
        for (int i = 0; i < 10; i++)
        {
            terr = srcBuf.readUInt32(ref DiffList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        ///6
        for (int i = 0; i < 10; i++)
        {
            terr = srcBuf.readInt16(ref RateList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        return terr;
    }
    public TdrError.ErrorType load(ref byte[] pszBuff, int iBuff, ref int iUsed, uint pack_version)
    {
        if( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);
        TdrError.ErrorType terr = load(ref srcBuf,pack_version);
        iUsed = srcBuf.getUsedSize();
        return terr;
    }
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint pack_version)
    {
        // load switches the buffer's endian handling off and then reads a layout with no length
        // prefix. Bytes produced by pack therefore do not line up with what load expects.
        srcBuf.disableEndian();
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        ///version equal 0 means using the latest version
        if(pack_version == 0 || CURRVERSION < pack_version)
        {
            pack_version = CURRVERSION;
        }
        ///ignore field can not set on level verion and cut version
        if(BASEVERSION > pack_version)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
                
        ///1
        terr = srcBuf.readUInt32(ref dwBlockID);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* id */
        // The name is read as a flat field of the full 256-byte array length. Unlike unpack, there
        // is no length prefix and no check of the terminator or of length consistency.
        Int32 iCpLen_szBlockPrefab = 256;
        ///2
        terr = srcBuf.readCString(ref szBlockPrefab, iCpLen_szBlockPrefab);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* prefab name */
        ///3
        for (int i = 0; i < 5; i++)
        {
            terr = srcBuf.readUInt32(ref BossList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        ///4
        terr = srcBuf.readUInt32(ref dwLength);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 长度 */
        ///5
        for (int i = 0; i < 10; i++)
        {
            terr = srcBuf.readUInt32(ref DiffList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        ///6
        for (int i = 0; i < 10; i++)
        {
            terr = srcBuf.readInt16(ref RateList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* new field */
        return terr;
    }
    public TdrError.ErrorType visualize(ref string szBuff, int iIndent, char displayer)
    {
       // A new TdrVisualBuf is used for each call. Its text is copied into szBuff whether or not
       // the inner visualize succeeded, so after an error szBuff holds the partial text.
       TdrVisualBuf visualBuf = new TdrVisualBuf();
        TdrError.ErrorType terr =visualize(ref visualBuf, iIndent, displayer);
        szBuff = visualBuf.getVisualBuf();
        return terr;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int iIndent, char displayer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        terr = TdrBufUtil.printVariable(ref destBuf, iIndent, displayer, "[dwBlockID]","{0:d}", dwBlockID);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        terr = TdrBufUtil.printString(ref destBuf, iIndent, displayer, "[szBlockPrefab]", szBlockPrefab);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* prefab name */
        // Each list prints as a header carrying its element count, then every value followed by a
        // space, then the displayer character to close the row; for BossList that is 5 values.
        terr = TdrBufUtil.printArray(ref destBuf, iIndent, displayer, "[BossList]", 5);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* new field */
        for (int i = 0; i < 5; i++)
        {
            terr = destBuf.sprintf("{0:d} ", BossList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }
        terr = destBuf.sprintf("{0}",displayer);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        terr = TdrBufUtil.printVariable(ref destBuf, iIndent, displayer, "[dwLength]","{0:d}", dwLength);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 长度 */
        terr = TdrBufUtil.printArray(ref destBuf, iIndent, displayer, "[DiffList]", 10);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* new field */
        for (int i = 0; i < 10; i++)
        {
            terr = destBuf.sprintf("{0:d} ", DiffList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }
        terr = destBuf.sprintf("{0}",displayer);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        terr = TdrBufUtil.printArray(ref destBuf, iIndent, displayer, "[RateList]", 10);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* new field */
        for (int i = 0; i < 10; i++)
        {
            terr = destBuf.sprintf("{0:d} ", RateList[i]);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }
        terr = destBuf.sprintf("{0}",displayer);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        return terr;
    }
    public TdrError.ErrorType getSizeInfo(byte[] srcBuf, int srcBufLen, ref uint pPkgLen)
    {
        // The buffer parameters are checked as in the other wrappers. Whatever passes is handed to
        // the overload below, which has no size information to give.
        if(srcBuf.GetLength(0)==0 || srcBufLen > srcBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf readBuf = new TdrReadBuf(ref srcBuf, srcBufLen);
        TdrError.ErrorType terr = getSizeInfo(readBuf, ref pPkgLen);
        return terr;
    }
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint pPkgLen)
    {
        // No size field is defined for this record, so this always returns
        // TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves pPkgLen unchanged.
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}
}
