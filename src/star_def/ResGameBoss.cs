/*
 * Holds one boss record: four unsigned integers and a zero-terminated name of up to 255 bytes. It
 * converts that record to and from byte buffers in two layouts. pack and unpack write and check a
 * length prefix for the name, while load reads the name as a fixed 256-byte block after calling
 * disableEndian on the read buffer. Each byte[] overload checks its arguments, wraps the array in
 * a write or read buffer and calls the buffer overload, which clamps cutVer and then handles the
 * fields in the one order that pack, unpack and load share. visualize prints the same fields as
 * text, and construct resets them to defaults.
 */
namespace star_def
{
    //The structure's description.
    public class ResGameBoss : tsf4g_tdr_csharp.tsf4g_csharp_interface
    {
        //constructor
        public ResGameBoss()
        {
            // Allocates the 256-byte name buffer filled with zeros, which reads as an empty
            // string. The numeric fields stay at zero until construct or a read sets them. Every
            // length limit in pack, unpack and load is measured against this size.
            szBossPrefab = new byte[256] ;
        }

        //The definition of macros
        public static readonly uint BASEVERSION = (uint)(1);
        public static readonly uint CURRVERSION = (uint)(1);


        //construct a message
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            // Sets the name to the one-character text "0" and every number to 0. ret stays
            // TDR_NO_ERROR unless the text cannot fit with its terminator.
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            dwBossID = 0;
            string b1 = "0";
            byte[] b1bs = System.Text.Encoding.ASCII.GetBytes(b1);
            // The text fits only if its byte count is at most 255, leaving one byte for the
            // terminator; "0" needs 1 byte.
            if( b1bs.GetLength(0) > szBossPrefab.GetLength(0)-1 )
            {
                	//warn buff too small
                	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // Copies into the start of the existing buffer rather than allocating a new one.
            for(int i = 0; i < b1bs.GetLength(0); i++)
	        {
                szBossPrefab[i] = b1bs[i];
	        };
            // The terminator ends the default text, whatever a longer earlier name left behind.
            szBossPrefab[b1bs.GetLength(0)] = 0;
            dwBeginQteTeamID = 0;
            dwBossHealth = 0;
            dwBossAttack = 0;
            dwBossDefense = 0;

            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array, or a buffSize larger than the array, before anything is
        /// written. Only on success are dstBuff replaced by the write buffer's array and usedSize
        /// set to the bytes written; on any error both keep the caller's values.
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

            // Because 0 is mapped to the current version, callers can pass 0 to get the newest
            // layout.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            // Both versions are 1 here, so after clamping any cutVer passes; the check only
            // matters once a newer version raises BASEVERSION.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fields go out in the same order unpack and load read them. Reordering any one here
            // without changing those two shifts every later field on the reading side.
            iRet = destBuf.writeUInt32(dwBossID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

	        //!< pack szBossPrefab
	        int iBeginLenUsedSize = destBuf.getUsedSize();
	        // Reserves four bytes for the name's length before that length is known.
	        // iBeginLenUsedSize keeps their position so the real value can be written there
	        // afterwards.
	        iRet = destBuf.reserve((int)0x4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

	        int iBeginUsedSize = destBuf.getUsedSize();
            // cstrlen counts bytes up to the first zero in szBossPrefab. A count of 256 or more
            // leaves no terminator inside the buffer and is refused, so 255 is the longest name
            // that packs.
            int strvalue_szBossPrefab = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBossPrefab);
            if( strvalue_szBossPrefab >= 256 )
            {
	            //warn string too long
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szBossPrefab, strvalue_szBossPrefab);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The name goes out without its terminator, so one zero byte is appended here. The
            // length prefix includes that byte.
            iRet = destBuf.writeUInt8(0);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

	        // The length covers the name plus its terminator. For the default "0" it is 1 + 1 = 2;
	        // for a 255-byte name it is 256, the most unpack accepts.
	        int nLenUsed = destBuf.getUsedSize() - iBeginUsedSize;
            // Writes the length into the four reserved bytes at their saved position, not at the
            // end of the data.
            iRet = destBuf.writeUInt32((uint)nLenUsed, iBeginLenUsedSize);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
	        //!< pack szBossPrefab END

            iRet = destBuf.writeUInt32(dwBeginQteTeamID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwBossHealth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwBossAttack);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwBossDefense);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Unlike the pack wrapper, this sets usedSize even when unpacking fails, to the bytes
        /// consumed up to the failure. Fields read before the error keep their new values.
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

            iRet = srcBuf.readUInt32(ref dwBossID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            //read szBossPrefab
	        uint nLenUsed = 0;
            // Reads the length prefix that pack wrote back after the name. It counts the name
            // bytes including the terminator.
            iRet = srcBuf.readUInt32(ref nLenUsed);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The prefix must not exceed the bytes left to read, must fit the 256-byte buffer, and
            // must be at least 1 so a terminator can be present. Each rule has its own error code.
            if (nLenUsed > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if (nLenUsed > szBossPrefab.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if ((1) > nLenUsed)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szBossPrefab, (int)nLenUsed);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR !=  iRet)
            {
                return iRet;
            }
            // The last byte read must be the terminator.
            if (szBossPrefab[(int)(nLenUsed - 1)] != 0)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // cstrlen stops at the first zero, so adding 1 must give back the prefix; this rejects
            // a zero inside the name. Example: bytes '0',0 with prefix 2 give 1 + 1 = 2 and pass,
            // while bytes 0,0 with prefix 2 give 0 + 1 = 1 and return TDR_ERR_STR_LEN_CONFLICT.
            int iRealStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBossPrefab) + 1;
            if (nLenUsed != iRealStrLen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            //read szBossPrefab END

            iRet = srcBuf.readUInt32(ref dwBeginQteTeamID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossHealth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossAttack);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossDefense);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }


        /// <summary>
        /// Performs the same argument checks and usedSize handling as the unpack wrapper, but reads
        /// through load's fixed-width layout.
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
            // Unlike unpack, this calls disableEndian on the caller's buffer before reading, and
            // nothing here switches it back.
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

            iRet = srcBuf.readUInt32(ref dwBossID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Reads the name as the full 256-byte block, with no length prefix and no terminator
            // checks. Every record's name therefore takes the same space whatever its text.
            int nLenUsed = 256;
            iRet = srcBuf.readCString(ref szBossPrefab, (int)nLenUsed);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR !=  iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBeginQteTeamID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossHealth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossAttack);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossDefense);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// The text reaches visualBuff even when printing stops on an error, so it may hold only
        /// the fields printed before the failure.
        /// </summary>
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
    
            // Numbers print in decimal through {0:d}. The name goes through printString, which
            // receives the whole 256-byte array.
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwBossID]", "{0:d}", dwBossID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printString(ref visualBuf, indent, sep, "[szBossPrefab]", szBossPrefab);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwBeginQteTeamID]", "{0:d}", dwBeginQteTeamID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwBossHealth]", "{0:d}", dwBossHealth);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwBossAttack]", "{0:d}", dwBossAttack);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwBossDefense]", "{0:d}", dwBossDefense);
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
            // Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO in every case, without reading srcReadBuf and
            // without touching nDataSize.
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        //The definition of variables;
        public uint dwBossID;//Boss发配的id
        /// <summary>
        /// Zero-terminated name in a fixed 256-byte array: at most 255 text bytes plus the
        /// terminator, matching pack's limit and load's block size.
        /// </summary>
        public byte[] szBossPrefab;
        public uint dwBeginQteTeamID;//目标队伍
        public uint dwBossHealth;//boss的生命值
        public uint dwBossAttack;//boss的攻击力
        public uint dwBossDefense;//boss的防御力
    }

}
