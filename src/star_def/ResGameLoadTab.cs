/*
 * Holds a table of up to 1000 ResGameLoad records and moves it through the tsf4g TDR runtime as a
 * 32-bit count, iTotal, followed by the records. The byte-array overloads of pack, unpack and load
 * wrap the caller's array in a TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads.
 * Those overloads settle the cut version, handle the count, then call the same method on each
 * element in order. pack and unpack bound iTotal to 0..1000 and touch only the first iTotal slots,
 * while load reads the count and then loads all 1000 slots. visualize prints the count and each
 * record into a TdrVisualBuf.
 */
namespace star_def
{
	public class ResGameLoadTab : tsf4g_tdr_csharp.tsf4g_csharp_interface
	{
		/// <summary>
		/// Cut versions from BASEVERSION to CURRVERSION are accepted; both are 1, so every call
		/// ends up using version 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public ResGameLoadTab()
		{
			// Every slot is filled up front so the serialization loops can call methods on any
			// index up to 999 without a null check.
			astGameLoad = new ResGameLoad[1000];
			for (int i = 0; i < 1000; i++)
			{
				astGameLoad[i] = new ResGameLoad();
			}
		}

		/*construct*/
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			// Does no work and always reports success.
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/*pack*/
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] cutBuf, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, or a size larger than the array, before any
			// TdrWriteBuf is built.
			if (null == cutBuf || cutBuf.GetLength(0) == 0 || size > cutBuf.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref cutBuf, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// cutBuf and usedSize are updated only on success; on any error the caller's
				// values stay as they were.
				cutBuf = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cut version of 0, or one newer than this class knows, is treated as the current
			// version; only versions below BASEVERSION are refused.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			// With both versions at 1, a cutVer of 0 has already become 1 here, so this check
			// cannot fail with the current values.
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			/*pack iTotal*/
			iRet = destBuf.writeInt32(iTotal);
			// The count is written before its range is checked, so with iTotal = 1001 four bytes
			// are already in destBuf when TDR_ERR_REFER_SURPASS_COUNT is returned.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			/*check whether iTotal(>= 0) is less than it's max size*/
			if (0 > iTotal)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			else if (1000 < iTotal)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			/*pack astGameLoad*/
			for (int i = 0; i < iTotal; i++)
			{
				// Each record writes itself with the same cutVer, and the first failing record
				// ends the pack.
				iRet = astGameLoad[i].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}

		/*unpack*/
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] cutBuf, int bufSize, ref int usedSize, uint cutVer)
		{
			if (null == cutBuf || cutBuf.GetLength(0) == 0 || bufSize > cutBuf.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref cutBuf, bufSize);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcReadBuf, cutVer);
			// usedSize is set even when unpack fails, so it shows how far reading got.
			usedSize = srcReadBuf.getUsedSize();
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			/*unpack iTotal*/
			iRet = srcBuf.readInt32(ref iTotal);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				// The count read from the buffer is range-checked before any slot is indexed; a
				// count of 1000 reads slots 0 through 999.
				return iRet;
			}

			/*check whether iTotal(>= 0) is less than it's max size*/
			if (0 > iTotal)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			else if (1000 < iTotal)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			/*unpack astGameLoad*/
			for (int i = 0; i < iTotal; i++)
			{
				// Records are unpacked into the existing objects, and slots at or past iTotal keep
				// whatever they held before.
				iRet = astGameLoad[i].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}


		/*load*/
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] cutBuf, int bufSize, ref int usedSize, uint cutVer)
		{
			if (null == cutBuf || cutBuf.GetLength(0) == 0 || bufSize > cutBuf.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref cutBuf, bufSize);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcReadBuf, cutVer);
			usedSize = srcReadBuf.getUsedSize();
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			// Endian handling is switched off on srcBuf before the count or any record is read.
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			/*unpack iTotal*/
			iRet = srcBuf.readInt32(ref iTotal);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			/*unpack astGameLoad*/
			for (int i = 0; i < 1000; i++)
			{
				// Unlike unpack, this loop ignores iTotal and applies no range check, so the input
				// must hold all 1000 records or the first short read returns an error.
				iRet = astGameLoad[i].load(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}


		/*visualize*/
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string outStr, int indentNum, char arg)
		{
			tsf4g_tdr_csharp.TdrVisualBuf hostVisualBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref hostVisualBuf, indentNum, arg);
			outStr = hostVisualBuf.getVisualBuf();
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indentNum, char arg)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*visualize iTotal*/
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indentNum, arg, "[iTotal]", "{0:d}", iTotal);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			/*check whether iTotal(>= 0) is less than it's max size*/
			if (0 > iTotal)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			else if (1000 < iTotal)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			/*visualize astGameLoad*/
			for (int i = 0; i < iTotal; i++)
			{
				// The array is public, so a slot may have been set to null; such slots are skipped
				// without printing.
				if (null != astGameLoad[i])
				{
					// An indexed header line is printed for each record before its fields.
					iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indentNum, arg, "[astGameLoad]", i, true);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
					// A negative indentNum is passed down unchanged, and any other value nests the
					// record one level deeper.
					if (0 > indentNum)
					{
						iRet = astGameLoad[i].visualize(ref destBuf, indentNum, arg);
					}
					else
					{
						iRet = astGameLoad[i].visualize(ref destBuf, indentNum + 1, arg);
					}
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			return iRet;
		}

		/*get size info*/
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] cutBuf, int size, ref uint cutVer)
		{
			if (cutBuf.GetLength(0) == 0 || size > cutBuf.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref cutBuf, size);
			tsf4g_tdr_csharp.TdrError.ErrorType result = getSizeInfo(srcReadBuf, ref cutVer);
			return result;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint cutVer)
		{
			// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves cutVer unchanged; the
			// byte-array overload only checks the size and wraps the array.
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}


		/// <summary>
		/// Number of leading entries in astGameLoad that pack, unpack and visualize use; outside
		/// 0..1000 those methods return an error.
		/// </summary>
		public int iTotal;
		public ResGameLoad[] astGameLoad; /* tagResGameLoad astGameLoad[1000] */
	}
}
