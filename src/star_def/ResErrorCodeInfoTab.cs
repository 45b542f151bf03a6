/*
 * Holds a table of up to 200 error-code records, plus a count, m_iTotal, of how many are in use.
 * The constructor allocates all 200 records, and construct resets the count to 0 and each record
 * to its defaults. pack and unpack write or read the count as a 32-bit integer, followed by only
 * the first m_iTotal records in their length-prefixed form. load reads the count and then all 200
 * records in their fixed 260-byte form. visualize prints the count and then each used record one
 * level deeper.
 */
using System;

using tsf4g_tdr_csharp;

namespace star_def
{
    public class ResErrorCodeInfoTab:tsf4g_csharp_interface
    {
        /// <summary>
        /// Number of leading entries that pack, unpack and visualize treat as used; those methods
        /// reject values below 0 or above 200.
        /// </summary>
        public int m_iTotal;
        /// <summary>
        /// Fixed capacity of 200, matching the bounds checks; the constructor fills every slot with
        /// a fresh record.
        /// </summary>
        public ResErrorCodeInfo[] m_astErrorCodeInfo;


        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;


        public ResErrorCodeInfoTab()
        {
            m_astErrorCodeInfo = new ResErrorCodeInfo[200];
            for(int i = 0;i < 200;i++)
            {
                m_astErrorCodeInfo[i] = new ResErrorCodeInfo();
            }
        }

        public TdrError.ErrorType construct()
        {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        m_iTotal = 0;

        // Stops at the first entry that fails, which leaves the later entries unreset.
        for( int i = 0; i < 200; i++) 
        {
        iRet = m_astErrorCodeInfo[i].construct();
        if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        }

        return iRet;
        }

        /// <summary>
        /// As with a single record, pszBuff and iUsed are updated only when packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] pszBuff,int iBuff, ref int iUsed,UInt32 cutVer)
        {
        if( pszBuff == null  || pszBuff.GetLength(0) == 0 ||  iBuff > pszBuff.GetLength(0))
        {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf writeBuf =  new TdrWriteBuf(ref pszBuff,iBuff);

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

        //pack referenced item iTotal
        iRet = destBuf.writeInt32(m_iTotal);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }

        // The range check comes after the count is written, so on these errors destBuf already
        // holds the 4-byte count.
        if(0 > m_iTotal){return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;}
        if(200 < m_iTotal){return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;}
        // Only used entries are packed: with m_iTotal 2 and strings "a" and "bc", the output is 4
        // + (4+4+2) + (4+4+3) = 21 bytes.
        for( int i = 0; i < m_iTotal; i++) 
        {
        iRet = m_astErrorCodeInfo[i].pack(ref destBuf,cutVer);
        if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        }

        return iRet;
        } //end of pack function

        /// <summary>
        /// iUsed reflects the bytes consumed even when unpacking fails.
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

        //read referenced item m_iTotal
        iRet = srcBuf.readInt32(ref m_iTotal);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }

        // The count is checked before any entry is read, so a bad count leaves every entry as it
        // was, although m_iTotal itself has already been overwritten.
        if(0 > m_iTotal){return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;}
        if(200 < m_iTotal){return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;}

        // Entries from index m_iTotal up to 199 keep whatever they held before this call.
        for( int i = 0; i < m_iTotal; i++) 
        {
        iRet = m_astErrorCodeInfo[i].unpack(ref srcBuf, cutVer);
        if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        }

        return iRet;
        }//end of unpack function

        public TdrError.ErrorType load( ref byte[] pszBuff, Int32 iBuff, ref int iUsed, UInt32 cutVer)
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
        // disableEndian is applied here before the count is read; each record's load calls it
        // again on the same buffer.
        srcBuf.disableEndian();
        if( cutVer == 0 || cutVer > CURRVERSION )
        {
        cutVer = CURRVERSION;
        }

        if( BASEVERSION > cutVer )
        {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        }

        //read referenced item m_iTotal
        iRet = srcBuf.readInt32(ref m_iTotal);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
        return iRet;
        }


        // Reads all 200 records regardless of m_iTotal, which load does not range-check, so the
        // input must hold 4 + 200 × 260 = 52004 bytes.
        for( int i = 0; i < 200; i++) 
        {
        iRet = m_astErrorCodeInfo[i].load(ref srcBuf, cutVer);
        if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        }

        return iRet;
        }//end of load function

        public TdrError.ErrorType visualize(ref string szBuff, Int32 iIndent, Char chSeperator)
        {
        TdrVisualBuf visualBuf = new TdrVisualBuf();
        TdrError.ErrorType iRet = visualize(ref visualBuf, iIndent, chSeperator);
        szBuff = visualBuf.getVisualBuf();
        return iRet;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf visualBuf, Int32 iLayout, Char chSeperator) 
        {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        //visualize item: m_iTotal
        iRet = TdrBufUtil.printVariable(ref visualBuf, iLayout, chSeperator, "[iTotal]", "{0:d}", m_iTotal);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
        // The count is checked only after it is printed, so an out-of-range count still appears in
        // the output before the error is returned.
        if(0 > m_iTotal){return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;}
        if(200 < m_iTotal){return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;}
        for (int i = 0; i < m_iTotal; i++) 
        {
        // A null entry is skipped without a header line.
        if (m_astErrorCodeInfo [i] == null) { 
        continue;
        } 
        // Header line for entry i, printed before its fields.
        iRet = TdrBufUtil.printVariable(ref visualBuf, iLayout, chSeperator, "[astErrorCodeInfo]",i,true);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }

        // A negative layout is passed through unchanged; otherwise child records are printed one
        // level deeper.
        if(0 > iLayout)
        {
        iRet = m_astErrorCodeInfo[i].visualize(ref visualBuf, iLayout, chSeperator);
        }
        else
        {
        iRet = m_astErrorCodeInfo[i].visualize(ref visualBuf, (iLayout+1), chSeperator);
        }

        if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
        return iRet;
        }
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

        /// <summary>
        /// Returns the not-set error whatever the input, since no size information is defined for
        /// this table.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 iNeedBytes)
        {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

    }//end of class ResErrorCodeInfoTab
}
