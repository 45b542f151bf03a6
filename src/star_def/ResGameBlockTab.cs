/*
 * Holds a table of up to 1000 game block records plus a count, iTotal, of how many are in use. It
 * serialises the table by writing or reading the count and then passing each record to
 * ResGameBlock with the same buffer. pack, unpack and visualize check that the count lies in 0 to
 * 1000 and then handle only the first iTotal entries. load reads the count and then all 1000
 * entries regardless of it. Entries past the count are never cleared, so they keep whatever
 * earlier calls left there.
 */
namespace star_def
{

using tsf4g_tdr_csharp;

using System;

public class ResGameBlockTab : tsf4g_csharp_interface
{
    public ResGameBlockTab ()
    {
        // All 1000 records are allocated up front, so every slot is non-null and the serialisers
        // index them without creating objects. 1000 is also the bound the count checks use.
        GameBlockList = new ResGameBlock[1000];
        for(int i=0;i<1000;++i)
        {
            GameBlockList[i] = new ResGameBlock();
        }
    }

    /// <summary>
    /// The number of leading GameBlockList entries that pack, unpack and visualize act on; valid
    /// values are 0 to 1000.
    /// </summary>
    public Int32 iTotal;	/* 总数 */
    public static readonly UInt32 BASEVERSION = 1;	/* 标签字段 */
    public static readonly UInt32 CURRVERSION = 1;	/* 标签字段 */

    public ResGameBlock[] GameBlockList;	/* 数据数组 */
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        iTotal = 0;	/* 总数 */
        // construct resets all 1000 records, not only the first iTotal, and stops at the first
        // record that returns an error.
        for (int i = 0; i < 1000; ++i)
        {
            terr = GameBlockList[i].construct();
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* 数据数组 */
        return terr;
    }
    public TdrError.ErrorType pack(ref byte[] pszBuff, int iBuff, ref int iUsed, uint pack_version)
    {
        if( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref pszBuff, iBuff);
        TdrError.ErrorType terr = pack(ref destBuf,pack_version);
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
        terr = destBuf.writeInt32(iTotal);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 总数 */
        if(0 > iTotal)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(1000 < iTotal)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        ///2
        for (int i = 0; i < iTotal; i++)
        {
            terr = GameBlockList[i].pack(ref destBuf,pack_version);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* 数据数组 */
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
        terr = srcBuf.readInt32(ref iTotal);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 总数 */
        if(0 > iTotal)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(1000 < iTotal)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        ///2
        for (int i = 0; i < iTotal; i++)
        {
            terr = GameBlockList[i].unpack(ref srcBuf,pack_version);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* 数据数组 */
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
        terr = srcBuf.readInt32(ref iTotal);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 总数 */
        ///2
        for (int i = 0; i < 1000; i++)
        {
            terr = GameBlockList[i].load(ref srcBuf,pack_version);
            if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
        }	/* 数据数组 */
        return terr;
    }
    public TdrError.ErrorType visualize(ref string szBuff, int iIndent, char displayer)
    {
       TdrVisualBuf visualBuf = new TdrVisualBuf();
        TdrError.ErrorType terr =visualize(ref visualBuf, iIndent, displayer);
        // The text is copied out even when the inner call fails, so szBuff may hold partial
        // output.
        szBuff = visualBuf.getVisualBuf();
        return terr;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int iIndent, char displayer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        terr = TdrBufUtil.printVariable(ref destBuf, iIndent, displayer, "[iTotal]","{0:d}", iTotal);
        if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }	/* 总数 */
        {
            // The count is validated before any record is printed. A bad count ends the output
            // after the iTotal line.
            if(0 > iTotal)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(1000 < iTotal)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for(int i=0;i<iTotal;++i)
            {
                // Slots are filled by the constructor, but the array is public, so a null entry is
                // skipped and prints no header.
                if(GameBlockList[i]==null)
                {
                    continue;
                }
                else
                {
                    // Each record gets a header line labelled with its index before its fields are
                    // printed.
                    terr = TdrBufUtil.printVariable(ref destBuf, iIndent, displayer, "[astGameBlock]", i, true);
                    if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return terr;
                    }
                    // Nested records are indented one level deeper. A negative iIndent is passed
                    // on unchanged, so -1 stays -1 rather than becoming 0.
                    if(0>iIndent)
                    {
                        terr = GameBlockList[i].visualize(ref destBuf, iIndent,displayer);
                    }
                    else
                    {
                        terr = GameBlockList[i].visualize(ref destBuf, iIndent+1,displayer);
                    }
                    if(terr!=TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return terr;
                    }
                }
            }
        }	/* 数据数组 */
        return terr;
    }
    public TdrError.ErrorType getSizeInfo(byte[] srcBuf, int srcBufLen, ref uint pPkgLen)
    {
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
        // As in ResGameBlock, no size information is defined, so this always returns
        // TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves pPkgLen unchanged.
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}
}
