/*
 * Holds a table of up to 1000 boss records, with iTotal saying how many of the fixed array's
 * entries are in use. Each entry is a ResGameBoss that packs and reads itself. pack, unpack and
 * visualize first check that iTotal lies between 0 and 1000. They then pass the same buffer and
 * clamped cutVer to each of the first iTotal entries in turn, so the entries' bytes follow the
 * count directly. load instead reads the count and then all 1000 entries, whatever the count says.
 * The constructor creates the array and its 1000 objects, and later calls reuse them.
 */
namespace star_def
{
    //The structure's description.
    public class ResGameBossTab : tsf4g_tdr_csharp.tsf4g_csharp_interface
    {
        //constructor
        public ResGameBossTab()
        {
            // Fills every slot up front so any index up to 999 refers to a real object. Each
            // ResGameBoss allocates its own 256-byte name buffer.
            astGameBoss = new ResGameBoss[1000];
            for(int i1=0; i1<1000; i1++)
            {
                astGameBoss[i1] = new ResGameBoss();
            }
        }

        //The definition of macros
        public static readonly uint BASEVERSION = (uint)(1);
        public static readonly uint CURRVERSION = (uint)(1);


        //construct a message
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Sets the count to 0 and resets all 1000 entries, not only those in use. The first
            // entry whose construct fails stops the loop, and its error is returned with later
            // entries left as they were.
            iTotal = 0;
            for(int i = 0; i < 1000; i++)
            {
                ret = astGameBoss[i].construct();
                if( ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// dstBuff and usedSize change only on success, where usedSize covers the count plus every
        /// packed entry.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] dstBuff, int buffSize, ref int usedSize, uint cutVer)
        {
            if((null == dstBuff) ||(0==dstBuff.GetLength(0))||(buffSize>dstBuff.GetLength(0)) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf stWBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref dstBuff, buffSize);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref stWBuf, cutVer);
            if(iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                dstBuff = stWBuf.getBeginPtr();
                usedSize = stWBuf.getUsedSize();
            }
            return iRet;
        }

        //pack a message to network stream
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count comes first so a reader knows how many entries follow. It is written
            // before the range checks below run.
            iRet = destBuf.writeInt32(iTotal);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
	        // iTotal must lie in 0..1000; a negative count and one above the array length each get
	        // their own error code.
	        if( 0 > iTotal)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	        if( 1000 < iTotal)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	        // Only the first iTotal entries are packed, in index order, and slots from iTotal up
	        // are not written. With iTotal = 3 the output is the count followed by entries 0, 1
	        // and 2.
	        for(int i1=0; i1<iTotal; ++i1)
	        {
	            // Each entry receives the already clamped cutVer, so the table and its entries
	            // agree on the version.
	            iRet = astGameBoss[i1].pack (ref destBuf, cutVer);
	            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	            {
	                return iRet;
	            }
	        }


            return iRet;
        }

        /// <summary>
        /// Sets usedSize even on failure; the count and any entries read before the error keep
        /// their new values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] srcBuf, int bufSize, ref int usedSize, uint cutVer)
        {
            if((null == srcBuf) ||(0==srcBuf.GetLength(0))||(bufSize>srcBuf.GetLength(0)) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf stRBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref srcBuf, bufSize);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref stRBuf, cutVer);
            usedSize = stRBuf.getUsedSize();
            return iRet;
        }
        //unpack a message from network stream.
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count read here replaces iTotal before the range checks, so a rejected count
            // remains in iTotal after the error is returned.
            iRet = srcBuf.readInt32(ref iTotal);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
	        if (0 > iTotal)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	        if (1000 < iTotal)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	        // Reads into the existing entry objects. Slots from index iTotal up keep whatever they
	        // held before, so a table that shrinks still carries old data there.
	        for (int i1=0; i1<iTotal; ++i1)
	        {
	            iRet = astGameBoss[i1].unpack (ref srcBuf, cutVer);
	            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	            {
	                return iRet;
	            }
	        }

            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] srcBuf, int bufSize, ref int usedSize, uint cutVer)
        {
            if((null == srcBuf) ||(0==srcBuf.GetLength(0))||(bufSize>srcBuf.GetLength(0)) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf stRBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref srcBuf, bufSize);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref stRBuf, cutVer);
            usedSize = stRBuf.getUsedSize();
            return iRet;
        }
        //load message(struct error is packed as passbin using dr_pack()) from readbuf and convert them to host-order.
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // disableEndian is set here and again by each entry's load on the same buffer.
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Unlike in unpack, the count read here is not range-checked and does not bound the
            // loop below.
            iRet = srcBuf.readInt32(ref iTotal);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
	        // Reads all 1000 entries in order, each in its fixed-width layout. The input must
	        // therefore hold every slot even when iTotal is small.
	        for (int i1 = 0; i1<1000; ++i1)
	        {
	            iRet = astGameBoss[i1].load (ref srcBuf, cutVer );
	            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR !=  iRet)
	            {
	                return iRet;
	            }
	        }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string visualBuff, int indent, char sep)
        {
            tsf4g_tdr_csharp.TdrVisualBuf visBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref visBuf, indent, sep);
            visualBuff = visBuf.getVisualBuf();
            return iRet;
        }
        //pack message to visualized format  visualBuf indent(reserve a place for last '\0')
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf visualBuf, int indent, char sep)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
    
            // The count prints first, in decimal, before its range is checked.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[iTotal]", "{0:d}", iTotal);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
	        if (0 > iTotal)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	        if (1000 < iTotal)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	        for (int i1=0; i1< iTotal; ++i1)
	        {
                // The constructor fills every slot, but the array is public. An entry set to null
                // from outside is skipped without any output.
                if(astGameBoss[i1]==null)
                {
                    continue;
                }
	            // Prints a header naming astGameBoss with the index i1 before that entry's own
	            // fields.
	            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[astGameBoss]", i1, true);
	            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR !=  iRet)
	            {
	                return iRet;
	            }
	            // A negative indent is passed through unchanged; otherwise each nested entry
	            // gets one more than this table's value.
	            if(0 > indent)
	            {
	                iRet = astGameBoss[i1].visualize (ref visualBuf, indent, sep);
	            }
	            else
	            {
	                iRet = astGameBoss[i1].visualize (ref visualBuf, indent + 1, sep);
	            }
	            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR !=  iRet)
	            {
	                return iRet;
	            }
	        }
            return iRet;
        }
        //get data information
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] srcBuf, int bufSize, ref uint nDataSize)
        {
            if ( 0 == srcBuf.GetLength(0) || bufSize > srcBuf.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref srcBuf, bufSize);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcReadBuf, ref nDataSize);

            return iRet;
        }

        /// <summary>
        /// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO every time; srcReadBuf is not read and nDataSize
        /// is unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcReadBuf, ref uint nDataSize)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        //The definition of variables;
        public int iTotal;//Boss客户端数量从0开始
        /// <summary>
        /// Fixed 1000-slot array. pack, unpack and visualize use only indexes below iTotal, while
        /// load fills every slot.
        /// </summary>
        public ResGameBoss[] astGameBoss;//客户端NPC信息
    }

}
