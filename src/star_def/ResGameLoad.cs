/*
 * Holds one record of five fields, three unsigned bytes and two signed 32-bit integers, and
 * converts it to and from byte buffers. pack and unpack use one fixed order: bThemeID, bType,
 * iActorID, bPreCreateNum, iLiveTime. Neither adds length prefixes or checks the values. load
 * reads the same order after calling disableEndian on the buffer. The byte[] overloads wrap the
 * array in a read or write buffer and call the buffer overloads, and visualize prints each field,
 * bytes in hex and integers in decimal.
 */
namespace star_def
{
    //The structure's description.
    public class ResGameLoad : tsf4g_tdr_csharp.tsf4g_csharp_interface
    {
        //constructor
        public ResGameLoad()
        {
        }

        //The definition of macros
        public static readonly uint BASEVERSION = (uint)(1);
        public static readonly uint CURRVERSION = (uint)(1);


        //construct a message
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            // Changes no field: values stay as they are, which is zero only on a new object. The
            // result is always TDR_NO_ERROR.
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array or a buffSize beyond its length. dstBuff and usedSize
        /// change only when pack succeeds.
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

            // After the version check, cutVer is not used again, since no field here depends on
            // the version.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // If each write takes its value's own width, the packed record is 1 + 1 + 4 + 1 + 4 =
            // 11 bytes, with no padding added by this code.
            iRet = destBuf.writeUInt8(bThemeID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iActorID is signed, so negative values are written as they are; nothing here limits
            // its range.
            iRet = destBuf.writeInt32(iActorID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Being a byte, bPreCreateNum holds 0 to 255 and is written as a single byte.
            iRet = destBuf.writeUInt8(bPreCreateNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iLiveTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Sets usedSize to the bytes consumed even when unpack stops early. Fields read before the
        /// failure keep their new values.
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

            // Reads the fields in exactly pack's order and widths. Moving one field in either
            // method shifts every later field.
            iRet = srcBuf.readUInt8(ref bThemeID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iActorID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bPreCreateNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iLiveTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }


        /// <summary>
        /// Performs the same argument checks and usedSize handling as the unpack wrapper.
        /// </summary>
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
            // Unlike unpack, load calls disableEndian on the buffer first, and nothing here
            // switches it back. Later reads from the same buffer run with that setting.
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

            // From here the fields are read in the same order and widths as in unpack.
            iRet = srcBuf.readUInt8(ref bThemeID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iActorID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bPreCreateNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iLiveTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string visualBuff, int indent, char sep)
        {
            // The text reaches visualBuff even when printing fails partway, so it may hold only
            // the fields before the failing one.
            tsf4g_tdr_csharp.TdrVisualBuf visBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref visBuf, indent, sep);
            visualBuff = visBuf.getVisualBuf();
            return iRet;
        }
        //pack message to visualized format  visualBuf indent(reserve a place for last '\0')
        public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf visualBuf, int indent, char sep)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
    
            // Byte fields use the format 0x{0:x2}: a bThemeID of 3 prints as 0x03 and 255 as 0xff.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bThemeID]", "0x{0:x2}", bThemeID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bType]", "0x{0:x2}", bType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Integer fields print in decimal through {0:d}, so an iLiveTime of -1 shows as -1.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[iActorID]", "{0:d}", iActorID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bPreCreateNum]", "0x{0:x2}", bPreCreateNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[iLiveTime]", "{0:d}", iLiveTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }
        //get data information
        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] srcBuf, int bufSize, ref uint nDataSize)
        {
            // Refuses an empty array or a bufSize beyond its length, then forwards to the buffer
            // overload.
            if ( 0 == srcBuf.GetLength(0) || bufSize > srcBuf.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref srcBuf, bufSize);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = getSizeInfo(srcReadBuf, ref nDataSize);

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcReadBuf, ref uint nDataSize)
        {
            // Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO in every case, with srcReadBuf unread and
            // nDataSize left as passed.
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        //The definition of variables;
        public byte bThemeID;//主题--1：主题一；2：主题二；3：主题三
        public byte bType;//载入类型 0:玩家，1npc,2特效，3 脚本表现效果 4 摄像机控制,5 boss预创建
        public int iActorID;//加载对象,如果更换成功，返回消耗ID。如果是路点换内容，则为下一路点的ID
        public byte bPreCreateNum;//预创建的个数，1到255
        public int iLiveTime;//单位:秒
    }

}
