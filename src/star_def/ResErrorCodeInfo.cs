/*
 * Serializes one error-code record: a 32-bit code and a null-terminated byte string held in a
 * fixed 256-byte field. Callers run construct to reset the defaults. pack and unpack then use a
 * compact form in which the string is preceded by a 4-byte byte count. load uses a fixed form in
 * which the string always takes 256 bytes. The byte-array overloads check the array, wrap it in a
 * TDR buffer and delegate to the buffer overloads, and every method returns the first
 * TdrError.ErrorType that is not TDR_NO_ERROR.
 */
using System;
using System.Text;

using tsf4g_tdr_csharp;

namespace star_def
{        
    public class ResErrorCodeInfo:tsf4g_csharp_interface 
    {
        public UInt32 m_dwErrorCode;
        /// <summary>
        /// Always 256 bytes, allocated in the constructor; the text ends at the first zero byte, so
        /// at most 255 characters plus the terminator fit.
        /// </summary>
        public byte[] m_szErrorString ;

        /// <summary>
        /// Both versions are 1, so pack, unpack and load treat a cutVer of 0 or anything above 1 as
        /// version 1.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public ResErrorCodeInfo ()
        {
        m_szErrorString = new byte[256];
        }

        public TdrError.ErrorType construct()
        {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        m_dwErrorCode = 0;

        // The default string is "0": one byte plus the terminator written below, so the length
        // check that follows passes.
        byte[] szErrorString = Encoding.ASCII.GetBytes("0");
        if( szErrorString.GetLength(0) > (m_szErrorString.GetLength(0)-1) )
        {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
        }

        for( int i = 0; i < szErrorString.GetLength(0); i++) 
        {
        m_szErrorString[i] = szErrorString[i];
        }
        // The terminator goes right after the copied bytes; bytes beyond it keep whatever they
        // held before.
        m_szErrorString[szErrorString.GetLength(0)] = 0;

        return iRet;
        }

        /// <summary>
        /// pszBuff and iUsed are updated only on success; on failure iUsed keeps the value the
        /// caller passed in.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] pszBuff,int iBuff, ref int iUsed,UInt32 cutVer)
        {
        if( pszBuff == null  || pszBuff.GetLength(0) == 0 ||  iBuff > pszBuff.GetLength(0))
        {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf writeBuf = new TdrWriteBuf(ref pszBuff,iBuff);

        TdrError.ErrorType iRet = pack( ref writeBuf, cutVer);
        if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
        {
        pszBuff = writeBuf.getBeginPtr();
        iUsed = writeBuf.getUsedSize();
        }
        
        return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
        {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if( cutVer == 0 || cutVer > CURRVERSION )
        {
        cutVer = CURRVERSION;
        }

        if( BASEVERSION > cutVer )
        {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        }

        iRet = destBuf.writeUInt32(m_dwErrorCode);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }

        //backup szErrorString indicator

        int iTmpBufBackSzErrorStringIndicator = destBuf.getUsedSize();
        // The 4-byte length is not known until the string is written, so its position is saved and
        // the space is reserved now, then filled in at the end.
        iRet = destBuf.reserve(4);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }
        int iOldUsedSzErrorString = destBuf.getUsedSize();
        // A length of 256 leaves no room for the terminator in the 256-byte field that unpack
        // accepts, so it is rejected here.
        int iStrLenSzErrorString = TdrTypeUtil.cstrlen(m_szErrorString);
        if( iStrLenSzErrorString >= 256 )
        {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        
        iRet = destBuf.writeCString(m_szErrorString, iStrLenSzErrorString);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }
        // The terminator is written separately, because writeCString gets only the characters
        // counted by cstrlen.
        iRet = destBuf.writeUInt8(0);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }
        // The count covers the string plus its terminator: for "abc" it is 4, so the record packs
        // to 4 (code) + 4 (length) + 4 = 12 bytes.
        int iTmpBufUsedSzErrorStringIndicator = destBuf.getUsedSize() - iOldUsedSzErrorString;
        //pack szErrorString indicator
        iRet = destBuf.writeUInt32((UInt32)iTmpBufUsedSzErrorStringIndicator, iTmpBufBackSzErrorStringIndicator);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }
        return iRet;
        } //end of pack function

        /// <summary>
        /// Unlike pack, iUsed is set even when unpacking fails, showing how far reading got.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] pszBuff,int iBuff, ref int iUsed, UInt32 cutVer)
        {
        if( pszBuff == null  || pszBuff.GetLength(0) == 0 ||  iBuff > pszBuff.GetLength(0))
        {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff,iBuff);

        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
       
        iUsed = srcBuf.getUsedSize();

        return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        { 
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if( cutVer == 0 || cutVer > CURRVERSION )
        {
        cutVer = CURRVERSION;
        }

        if( BASEVERSION > cutVer )
        {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        }

        // Fields are overwritten as they are read, so a failure later in this method leaves the
        // record partly updated.
        iRet = srcBuf.readUInt32(ref m_dwErrorCode);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }

        System.UInt32 ustrSizeIndicatorOfSzErrorString = 0;
        iRet = srcBuf.readUInt32(ref ustrSizeIndicatorOfSzErrorString);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        // The prefix is bounded three ways before any string bytes are read: it must fit in the
        // remaining input, fit the 256-byte field, and be at least 1 for the terminator.
        if (ustrSizeIndicatorOfSzErrorString > srcBuf.getLeftSize())
        {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        if (ustrSizeIndicatorOfSzErrorString > m_szErrorString.GetLength(0))
        {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        if (1 > ustrSizeIndicatorOfSzErrorString)
        {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }

        //read m_szErrorString
        iRet = srcBuf.readCString(ref m_szErrorString, (Int32)ustrSizeIndicatorOfSzErrorString);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }

        // The last byte covered by the prefix must be the terminator.
        if (m_szErrorString[ustrSizeIndicatorOfSzErrorString -1] != 0)
        {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        // This rejects embedded zeros: a prefix of 4 with bytes "ab\0\0" gives cstrlen 2, and 2 +
        // 1 = 3 differs from 4, so the record is a conflict.
        Int32 iStrLenOfSzErrorString = TdrTypeUtil.cstrlen(m_szErrorString) + 1;
        if(ustrSizeIndicatorOfSzErrorString != iStrLenOfSzErrorString){return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;}

        return iRet;
        }//end of unpack function

        public TdrError.ErrorType load( ref byte[] pszBuff, Int32 iBuff, ref Int32 iUsed, UInt32 cutVer)
        {
        if( pszBuff == null  || pszBuff.GetLength(0) == 0 ||  iBuff > pszBuff.GetLength(0))
        {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff,iBuff);
        TdrError.ErrorType iRet = load( ref srcBuf, cutVer);
        iUsed = srcBuf.getUsedSize();
        return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // The fixed-layout read calls disableEndian on the buffer first, which unpack does not do.
        srcBuf.disableEndian();
        if( cutVer == 0 || cutVer > CURRVERSION )
        {
        cutVer = CURRVERSION;
        }

        if( BASEVERSION > cutVer )
        {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        }

        iRet = srcBuf.readUInt32(ref m_dwErrorCode);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }

        // This form has no length prefix: the string always takes the full 256 bytes, so each
        // record is 4 + 256 = 260 bytes.
        int written_info_using_string_szErrorString = 256;
        iRet = srcBuf.readCString(ref m_szErrorString, written_info_using_string_szErrorString);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }

        return iRet;
        }//end of load function

        /// <summary>
        /// szBuff receives the text produced so far even when visualizing fails.
        /// </summary>
        public TdrError.ErrorType visualize(ref string szBuff, Int32 iIndent, Char chSeperator)
        {
        TdrVisualBuf visualBuf = new TdrVisualBuf();
        TdrError.ErrorType iRet = visualize(ref visualBuf, iIndent, chSeperator);
        szBuff = visualBuf.getVisualBuf();
        return iRet;
        }

        /// <summary>
        /// Prints the code in decimal, then the string, and stops at the first print error.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf visualBuf, Int32 iLayout, Char chSeperator) 
        {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        //visualize item: m_dwErrorCode
        iRet = TdrBufUtil.printVariable(ref visualBuf, iLayout, chSeperator, "[dwErrorCode]", "{0:d}", m_dwErrorCode);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        //visualize item: m_szErrorString
        iRet = TdrBufUtil.printString(ref visualBuf, iLayout, chSeperator, "[szErrorString]", m_szErrorString);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }

        return iRet;
        }

        public  TdrError.ErrorType getSizeInfo(Byte[] pszBuff, Int32 iBuff, ref UInt32 iNeedBytes)
        {
        if( pszBuff.GetLength(0) == 0 ||  iBuff > pszBuff.GetLength(0))
        {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf;
        srcBuf = new TdrReadBuf(ref pszBuff, iBuff);  
        TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref iNeedBytes);
        return iRet;
        }

        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 iNeedBytes)
        {
        // No size information is defined for this type, so this returns the not-set error whatever
        // the input.
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

    }//end of class ResErrorCodeInfo
}
