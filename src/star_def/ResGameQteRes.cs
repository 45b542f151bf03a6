/*
 * Defines one QTE resource record and converts it to and from TDR binary buffers and a text dump.
 * The record holds an ID, two zero-terminated ASCII animation names, a fail-count byte, four
 * six-entry unsigned lists and three signed scores. pack and unpack share a layout in which each
 * name carries a 32-bit length prefix covering its bytes plus terminator, and unpack checks that
 * prefix closely. load instead reads each name with a fixed 256-byte count and no prefix. All
 * three binary paths handle the fields in declaration order and stop at the first error code.
 */
using System;
using System.Text;
using tsf4g_tdr_csharp;


namespace star_def
{
	public class ResGameQteRes : tsf4g_csharp_interface
	{
		/// <summary>
		/// The 256-byte name buffers cap a name at 255 characters plus its terminator. Each list
		/// holds exactly 6 values and is always serialized in full, with no count.
		/// </summary>
		public ResGameQteRes()
		{
			szPreAnimName = new byte[256];
			szQteAnimName = new byte[256];
			ListQteID = new uint[6];
			ListCoolScore = new uint[6];
			ListFireScore = new uint[6];
			ListSafeScore = new uint[6];
		}

		public uint dwQteResID;
		/// <summary>
		/// Zero-terminated ASCII bytes. pack sends only the part before the first 0, plus one
		/// terminator.
		/// </summary>
		public byte[] szPreAnimName;
		public byte[] szQteAnimName;
		/// <summary>
		/// One unsigned byte. visualize prints it as two hex digits, for example 3 as 0x03.
		/// </summary>
		public byte bAllowFailNum;
		public uint[] ListQteID ;
		public uint[] ListCoolScore ;
		public uint[] ListFireScore ;
		public uint[] ListSafeScore ;
		/// <summary>
		/// The three scalar scores are signed 32-bit values, unlike the unsigned list entries.
		/// </summary>
		public int iSafeScore;
		public int iFireScore;
		public int iCoolScore;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Sets both names to the one-character ASCII string "0" and its terminator.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			dwQteResID = 0;
			String hostStr = "0";
			byte[] hostByteArray = System.Text.Encoding.ASCII.GetBytes(hostStr);
			// Room is compared against the buffer length minus one, so the terminator written
			// after the copy always fits. A 1-byte value leaves index 1 free for the 0.
			if (hostByteArray.GetLength(0)  > szPreAnimName.GetLength(0) - 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			for (int i=0; i<hostByteArray.GetLength(0); i++)
			{
				szPreAnimName[i] = hostByteArray[i];
			}
			szPreAnimName[hostByteArray.GetLength(0)] = 0;
			String hostStr1 = "0";
			byte[] hostByteArray1 = System.Text.Encoding.ASCII.GetBytes(hostStr1);
			if (hostByteArray1.GetLength(0)  > szQteAnimName.GetLength(0) - 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			for (int i=0; i<hostByteArray1.GetLength(0); i++)
			{
				szQteAnimName[i] = hostByteArray1[i];
			}
			szQteAnimName[hostByteArray1.GetLength(0)] = 0;
			// The four lists are not reset here and keep their current values, which are zeros for
			// a newly built object.
			bAllowFailNum = 0;
			iSafeScore = 0;
			iFireScore = 0;
			iCoolScore = 0;
			return ret;
		}

		/// <summary>
		/// As in the other wrappers, outBuf and usedSize change only on success; the buffer
		/// overload does the writing.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] outBuf, int bufSize,ref int usedSize, uint cutVer)
		{
			if ((outBuf==null) ||(outBuf.GetLength(0) == 0) || (bufSize > outBuf.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf hostwrite=new TdrWriteBuf(ref outBuf, bufSize);
			TdrError.ErrorType iRet = pack(ref hostwrite, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				outBuf=hostwrite.getBeginPtr();
				usedSize=hostwrite.getUsedSize();
			}
			return iRet;
		}


		/// <summary>
		/// For a default-constructed record the packed size is 125 bytes. That is 4 for the ID, 6
		/// for each name (4-byte prefix, '0', terminator), 1 for the fail byte, 96 for the four
		/// lists and 12 for the three scores.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutver)
		{
			TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
			if ((cutver==0) || (cutver > CURRVERSION))
			{
				cutver = CURRVERSION;
			}
			if (cutver < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeUInt32(dwQteResID);
			if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			{
				// Reserves a 4-byte slot, writes the name bytes and a terminator, measures what
				// was written, then patches that count back into the slot. For the name "0" the
				// slot receives 2.
				int nMaxCountOffset = destBuf.getUsedSize();
				ret = destBuf.reserve(4);
					if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
						return ret;
				}
				int nStartUsedSize = destBuf.getUsedSize();
				int hostStrLength = TdrTypeUtil.cstrlen(szPreAnimName);
				// A length of 256 or more would give a prefix above 256 once the terminator is
				// added, which unpack refuses with TDR_ERR_STR_LEN_TOO_BIG. Such names are
				// therefore stopped before anything is written.
				if (hostStrLength >= 256)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				ret = destBuf.writeCString(szPreAnimName, hostStrLength);
				if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
					// The terminator is written separately because writeCString is given only the
					// measured length without it, and the prefix must count it.
					ret = destBuf.writeUInt8(0);
					if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				int nCountLength = destBuf.getUsedSize() - nStartUsedSize;
				ret = destBuf.writeUInt32((uint)nCountLength, nMaxCountOffset);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			{
				// Second name, written with the same reserve, write and back-patch steps as the
				// first.
				int nMaxCountOffset = destBuf.getUsedSize();
				ret = destBuf.reserve(4);
					if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
						return ret;
				}
				int nStartUsedSize = destBuf.getUsedSize();
				int hostStrLength = TdrTypeUtil.cstrlen(szQteAnimName);
				if (hostStrLength >= 256)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				ret = destBuf.writeCString(szQteAnimName, hostStrLength);
				if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
					ret = destBuf.writeUInt8(0);
					if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				int nCountLength = destBuf.getUsedSize() - nStartUsedSize;
				ret = destBuf.writeUInt32((uint)nCountLength, nMaxCountOffset);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.writeUInt8(bAllowFailNum);
			if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Each list goes out as six 32-bit values in index order. The lists follow the order
			// QteID, Cool, Fire, Safe, and unpack and load read them in that same order.
			for (int i=0; i<6; i++)
			{
				ret = destBuf.writeUInt32(ListQteID[i]);
				if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.writeUInt32(ListCoolScore[i]);
				if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.writeUInt32(ListFireScore[i]);
				if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.writeUInt32(ListSafeScore[i]);
				if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// The scalar scores go out as Safe, Fire, Cool, the reverse of the list order. Both
			// readers expect this same sequence.
			ret = destBuf.writeInt32(iSafeScore);
			if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iFireScore);
			if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iCoolScore);
			if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] srcBuf, int bufSize, ref int usedSize, uint srcVersion)
		{
			if ((srcBuf==null) ||(srcBuf.GetLength(0) == 0) || (bufSize > srcBuf.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf hostRead=new TdrReadBuf(ref srcBuf,bufSize);
			TdrError.ErrorType iRet = unpack(ref hostRead, srcVersion);
			// usedSize is set even on failure, reporting how far reading got.
			usedSize=hostRead.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint srcVersion)
		{
			TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
			// Version handling matches pack: 0 or any value above CURRVERSION becomes CURRVERSION.
			if ((srcVersion==0) || (srcVersion>CURRVERSION))
			{
				srcVersion = CURRVERSION;
			}
			if (srcVersion < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readUInt32(ref dwQteResID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			{	//For CString start
				uint curStringSize = 0;
				ret = srcBuf.readUInt32(ref curStringSize);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				// The prefix must fit the bytes left in the reader, must not exceed the 256-byte
				// buffer, and must be at least 1 to cover the terminator. All three checks run
				// before any bytes are copied.
				if (curStringSize > srcBuf.getLeftSize())
				{
					return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}

				if (curStringSize > szPreAnimName.GetLength(0))
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				if (1 > curStringSize)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
				}

				ret = srcBuf.readCString(ref szPreAnimName, (int)curStringSize);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// The declared length must end on a terminator and contain no earlier 0. A prefix
				// of 2 over '0',0 passes because the string length 1 plus 1 equals 2. A prefix of
				// 3 over 'a',0,0 fails, since 1 plus 1 is 2, not 3.
				if (szPreAnimName[curStringSize-1] != 0)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
				else
				{
					int iStrRealSize = TdrTypeUtil.cstrlen(szPreAnimName) + 1;
					if (curStringSize != iStrRealSize)
					{
						return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
					}
				}
			}	//For CString end
			{	//For CString start
				// Second name, read and validated by the same rules as the first.
				uint curStringSize = 0;
				ret = srcBuf.readUInt32(ref curStringSize);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				if (curStringSize > srcBuf.getLeftSize())
				{
					return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}

				if (curStringSize > szQteAnimName.GetLength(0))
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				if (1 > curStringSize)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
				}

				ret = srcBuf.readCString(ref szQteAnimName, (int)curStringSize);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (szQteAnimName[curStringSize-1] != 0)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
				else
				{
					int iStrRealSize = TdrTypeUtil.cstrlen(szQteAnimName) + 1;
					if (curStringSize != iStrRealSize)
					{
						return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
					}
				}
			}	//For CString end

			ret = srcBuf.readUInt8(ref bAllowFailNum);

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Lists are read element by element into the existing arrays, so their six slots are
			// overwritten in place.
			for (int i=0; i<6; i++)
			{
				ret = srcBuf.readUInt32(ref ListQteID[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i=0; i<6; i++)
			{
				ret = srcBuf.readUInt32(ref ListCoolScore[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i=0; i<6; i++)
			{
				ret = srcBuf.readUInt32(ref ListFireScore[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i=0; i<6; i++)
			{
				ret = srcBuf.readUInt32(ref ListSafeScore[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Scores are read in the Safe, Fire, Cool order that pack writes.
			ret = srcBuf.readInt32(ref iSafeScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iFireScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iCoolScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			return ret;
		}

		public TdrError.ErrorType load(ref byte[] dataBuf, int bufLen, ref int usedLen, uint loadVersion)
		{
			if ((dataBuf==null) ||(dataBuf.GetLength(0) == 0) || (bufLen > dataBuf.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf hostread= new TdrReadBuf(ref dataBuf, bufLen);
			TdrError.ErrorType iRet = load(ref hostread, loadVersion);
			// usedLen is set whether or not loading succeeds.
			usedLen=hostread.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint loadVersion)
		{
			// disableEndian is called on the reader before any field is read.
			srcBuf.disableEndian();
			TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
			if ((loadVersion==0) || (loadVersion>CURRVERSION))
			{
				loadVersion = CURRVERSION;
			}
			if (loadVersion < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readUInt32(ref dwQteResID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			{
					// No length prefix is read here. Each name is read with a fixed count equal to
					// the full 256-byte buffer, so the load layout differs from what pack writes.
					int iCount =256;
					ret = srcBuf.readCString(ref szPreAnimName, iCount);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
			}
			{
					int iCount =256;
					ret = srcBuf.readCString(ref szQteAnimName, iCount);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
			}

			// Unlike unpack, the names get no terminator or length checks. The remaining fields
			// follow the same order and widths as unpack.
			ret = srcBuf.readUInt8(ref bAllowFailNum);

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		for (int i=0; i<6; i++)
		{
			ret = srcBuf.readUInt32(ref ListQteID[i]);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		for (int i=0; i<6; i++)
		{
			ret = srcBuf.readUInt32(ref ListCoolScore[i]);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		for (int i=0; i<6; i++)
		{
			ret = srcBuf.readUInt32(ref ListFireScore[i]);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		for (int i=0; i<6; i++)
		{
			ret = srcBuf.readUInt32(ref ListSafeScore[i]);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
			ret = srcBuf.readInt32(ref iSafeScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iFireScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iCoolScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			return ret;
		}

		public TdrError.ErrorType visualize(ref string dataBuf, int indent, char separator)
		{
			TdrVisualBuf hostvisual= new TdrVisualBuf();
			TdrError.ErrorType iRet = visualize(ref hostvisual, indent, separator);
			dataBuf=hostvisual.getVisualBuf();
			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

			// Each scalar goes through printVariable with its bracketed name and a format string;
			// the ID and scores print in decimal.
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwQteResID]", "{0:d}",  dwQteResID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// printString receives the whole 256-byte buffer; the terminator marks where the name
			// ends.
			ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szPreAnimName]", szPreAnimName);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printString(ref destBuf, indent, separator, "[szQteAnimName]", szQteAnimName);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bAllowFailNum]", "0x{0:x2}",  bAllowFailNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Each list prints as a printArray header and then six decimal values, each followed
			// by a space. An explicit separator ends the entry, because the raw sprintf calls add
			// none.
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[ListQteID]", 6);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.sprintf("{0:d} ", ListQteID[i]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[ListCoolScore]", 6);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.sprintf("{0:d} ", ListCoolScore[i]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[ListFireScore]", 6);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.sprintf("{0:d} ", ListFireScore[i]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[ListSafeScore]", 6);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<6; i++)
			{
				ret = destBuf.sprintf("{0:d} ", ListSafeScore[i]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSafeScore]", "{0:d}",  iSafeScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iFireScore]", "{0:d}",  iFireScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCoolScore]", "{0:d}",  iCoolScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			return ret;
		}

		/// <summary>
		/// Checks the buffer and delegates. The inner overload always returns
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfoLength unchanged.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] inBuf, int bufSize, ref uint sizeInfoLength)
		{
			if ((inBuf.GetLength(0) == 0) || (bufSize > inBuf.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf=new TdrReadBuf(ref inBuf, bufSize);
			TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfoLength);
			return ret;
		}

		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfoLength)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
