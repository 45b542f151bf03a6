/*
 * Holds a table of up to 1000 ResGameBossQte records plus a count of used entries, and converts it
 * to and from TDR binary buffers and a text dump. The byte-array overloads of pack, unpack, load
 * and getSizeInfo check the array, wrap it in a TdrWriteBuf or TdrReadBuf and call the buffer
 * overload. That overload handles iTotal itself and passes each record to ResGameBossQte. pack,
 * unpack and visualize cover only the first iTotal slots, while load reads all 1000. Every step
 * returns the first error code it gets.
 */
using tsf4g_tdr_csharp;


namespace star_def
{
	public class ResGameBossQteTab : tsf4g_csharp_interface
	{
		/// <summary>
		/// All 1000 slots are created up front, so unpack and load can fill records in place
		/// without allocating them.
		/// </summary>
		public ResGameBossQteTab()
		{
			astGameBossQte = new ResGameBossQte[1000];
			for (int i = 0; i < 1000; i++)
			{
				astGameBossQte[i] = new ResGameBossQte();
			}
		}

		/// <summary>
		/// Number of leading astGameBossQte slots in use. pack, unpack and visualize reject a value
		/// below 0 or above 1000 before using it as a loop bound.
		/// </summary>
		public int iTotal;
		public ResGameBossQte[] astGameBossQte;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Resets the count to zero, then calls construct on every slot in index order. It returns
		/// the first failing slot's error and leaves the later slots untouched.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			iTotal = 0;
			for (int i = 0; i < 1000; i++)
			{
				ret = astGameBossQte[i].construct();
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// outBuf and usedSize are updated only when packing succeeds. On error the caller keeps
		/// its own array and its previous usedSize.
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


		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutver)
		{
			TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
			// A version of 0, or one above CURRVERSION, is replaced by CURRVERSION. With both
			// constants at 1, an input of 0 or 7 becomes 1, so the BASEVERSION check passes.
			if ((cutver==0) || (cutver > CURRVERSION))
			{
				cutver = CURRVERSION;
			}
			if (cutver < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count is written first as a 32-bit value and is followed by exactly iTotal
			// packed records, so a reader must take the count before the records.
			ret = destBuf.writeInt32(iTotal);
			if(ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (iTotal < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (iTotal > 1000)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for (int i=0; i<iTotal; i++)
			{
				ret = astGameBossQte[i].pack(ref destBuf,cutver);
				if (ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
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
			// Unlike the pack wrapper, this sets usedSize even on failure, reporting how many
			// bytes were consumed before the error.
			usedSize=hostRead.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint srcVersion)
		{
			TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
			if ((srcVersion==0) || (srcVersion>CURRVERSION))
			{
				srcVersion = CURRVERSION;
			}
			if (srcVersion < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				{
					ret = srcBuf.readInt32(ref iTotal);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
			}

			// Checks the count read from the stream before it becomes the loop bound over the
			// 1000-slot array. A stream holding 1001 stops here rather than indexing past the last
			// slot.
			if (iTotal < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (iTotal > 1000)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for (int i=0; i<iTotal; i++)
			{
				ret = astGameBossQte[i].unpack(ref srcBuf, srcVersion);
				if (ret!=TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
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
			usedLen=hostread.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// Reads a fixed layout rather than a counted one. After the count, all 1000 slots are
		/// loaded through ResGameBossQte.load, whatever iTotal holds.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint loadVersion)
		{
			// disableEndian is called on the reader before any value of the table is read.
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

			{
				{
					ret = srcBuf.readInt32(ref iTotal);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
			}

		for (int i=0; i<1000; i++)
		{
			ret = astGameBossQte[i].load(ref srcBuf, loadVersion);
			if (ret!=TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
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

			{
				{
					ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTotal]", "{0:d}",  iTotal);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}

				if (iTotal < 0)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if (iTotal > 1000)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
			}

			for (int i=0; i<iTotal; i++)
			{
				// The constructor fills every slot, so this skip applies only if a caller has
				// replaced an entry with null.
				if (astGameBossQte[i] == null)
				{
					continue;
				}

				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astGameBossQte]", i, true);

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				// A negative indent is passed down unchanged; otherwise each nesting level adds
				// one, so the entries of astGameBossQte print one step deeper than iTotal.
				if (indent < 0)
				{
					ret = astGameBossQte[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astGameBossQte[i].visualize(ref destBuf, indent + 1, separator);
				}
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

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

		/// <summary>
		/// Always reports that no size-info field is defined for this type, and leaves
		/// sizeInfoLength as passed in.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfoLength)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
