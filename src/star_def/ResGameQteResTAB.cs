/*
 * Holds a fixed pool of 1000 ResGameQteRes records with a count, iTotal, and moves them between
 * objects and TDR buffers. The byte-array overloads of pack, unpack and load check the array, wrap
 * it in a read or write buffer, and hand off to the buffer overloads. Those overloads normalize
 * the version, then handle iTotal followed by the records. pack and unpack cover only the first
 * iTotal records and reject counts below 0 or above 1000, while load reads all 1000 records after
 * calling disableEndian. visualize prints the same count-bounded records as indented text.
 */
using tsf4g_tdr_csharp;

namespace star_def
{
	public class ResGameQteResTab : tsf4g_csharp_interface
	{
		public ResGameQteResTab()
		{
 			// Every slot is allocated and constructed up front, so unpack and load fill existing
 			// elements in place instead of creating them.
 			astGameQteRes = new ResGameQteRes[ 1000];
			for( int i=0; i < 1000; ++i)
			{
				astGameQteRes[i] = new ResGameQteRes();
			}
		}
 
 		/// <summary>
 		/// Number of leading valid entries in astGameQteRes; pack, unpack and visualize accept only
 		/// 0 through 1000.
 		/// </summary>
 		public int     iTotal;
 		public ResGameQteRes[] astGameQteRes;

		public static readonly uint CURRVERSION = 0x00000001;
		public static readonly uint BASEVERSION = 0x00000001;

		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// Resets the count, then reconstructs each element in order, stopping at the first
			// element that fails and leaving the later ones as they were.
			iTotal = 0;
			for( int i=0; i < 1000; ++i)
			{
				iRet = astGameQteRes [i].construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					return iRet;
			}
 
			return iRet;
		}

		public TdrError.ErrorType pack( ref byte[] buf, int iBuff, ref int iUsed, uint iVersion)
		{
			// Rejects a null or empty array, or an iBuff larger than the array, before any writing
			// starts.
			if( buf == null || buf.GetLength(0) == 0 || iBuff > buf.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf hWb = new TdrWriteBuf(ref buf,iBuff);

			TdrError.ErrorType iRet = pack( ref hWb, iVersion);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// buf and iUsed are updated only on success; on failure they keep the caller's
				// values.
				buf = hWb.getBeginPtr();
				iUsed = hWb.getUsedSize();
			}
			
			return iRet;
		}

		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint iVersion )
		{		
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A version of 0, or one newer than this table knows, is treated as the latest; after
			// that the only possible failure is a version older than BASEVERSION.
			if (iVersion == (uint)0 || CURRVERSION < iVersion)
			{
				iVersion = CURRVERSION;
			}

			if (BASEVERSION > iVersion)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iTotal
			iRet = destBuf.writeInt32( iTotal );
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// The count is range-checked only after it has been written, so an out-of-range iTotal
			// returns an error with its 4 bytes already in destBuf.
			if (0 > iTotal)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (1000 < iTotal)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// astGameQteRes
			for( int i = 0; i<iTotal; ++i )
			{
				iRet = astGameQteRes[i].pack( ref destBuf, iVersion);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			return iRet;
		}

		public TdrError.ErrorType unpack( ref byte[] buf, int iBuff, ref int iUsed, uint iVersion)
		{
			if( buf == null || buf.GetLength(0) == 0 || iBuff > buf.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buf, iBuff);

			TdrError.ErrorType iRet = unpack( ref srcBuf, iVersion);

			// iUsed is set even when unpacking fails, so it reports how many bytes were consumed
			// before the error.
			iUsed = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint iVersion )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (iVersion == (uint)0 || CURRVERSION < iVersion)
			{
				iVersion = CURRVERSION;
			}

			if (BASEVERSION > iVersion)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iTotal
			iRet = srcBuf.readInt32(ref iTotal);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			if (iTotal < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (1000 < iTotal)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// astGameQteRes
			for (int i = 0; i<iTotal; ++i)
			{
				iRet = astGameQteRes[i].unpack( ref srcBuf, iVersion);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			return iRet;
		}


		public TdrError.ErrorType load( ref byte[] buf, int iBuff, ref int iUsed, uint iVersion)
		{
			if( buf == null || buf.GetLength(0) == 0 || iBuff > buf.GetLength(0) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buf, iBuff);

			TdrError.ErrorType iRet = load( ref srcBuf, iVersion);

			iUsed = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint iVersion )
		{
			//xmlload need reverse eccustomed byte order 
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (iVersion == (uint)0 || CURRVERSION < iVersion)
			{
				iVersion = CURRVERSION;
			}

			if (BASEVERSION > iVersion)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iTotal
			iRet = srcBuf.readInt32(ref iTotal);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			// astGameQteRes
			for (int i = 0; i< 1000; ++i)
			{
				iRet = astGameQteRes[i].load( ref srcBuf, iVersion);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{	return iRet;}
			}

			return iRet;
		}

		public TdrError.ErrorType visualize( ref string buf, int iIndent, char cSep)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf( );
			TdrError.ErrorType iRet = visualize( ref destBuf, iIndent, cSep );
			buf = destBuf.getVisualBuf();
			return iRet;
		}

		public TdrError.ErrorType visualize( ref TdrVisualBuf destBuf, int iIndent, char cSep )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// iTotal
			iRet = TdrBufUtil.printVariable(ref destBuf, iIndent, cSep,"[iTotal]","{0:d}",this.iTotal);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			if (iTotal < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (1000 < iTotal)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// astGameQteRes
			for (int i = 0; i<iTotal; ++i)
			{
				if (null != astGameQteRes[i])
				{
					iRet = TdrBufUtil.printVariable(ref destBuf, iIndent, cSep,"[astGameQteRes]", i, true);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
						return iRet;

					// A negative indent is passed down unchanged, while otherwise each record is
					// nested one level deeper; for example, an indent of 2 prints the records at
					// 3.
					if (0 > iIndent)
					{
						iRet = astGameQteRes[i].visualize( ref destBuf, iIndent, cSep );
					}
					else 
					{
						iRet = astGameQteRes[i].visualize( ref destBuf, iIndent+1, cSep );
					}

					if (iRet != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return iRet;
					}
				}
			}

			return iRet;
		}


		public TdrError.ErrorType getSizeInfo( byte[] buf, int iBuff, ref uint sizeInfo)
		{
			if( buf.GetLength(0) == 0 || iBuff > buf.GetLength(0 ))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buf,iBuff);			

			TdrError.ErrorType iRet = getSizeInfo( srcBuf,ref sizeInfo);

			return iRet;	
		}

		public TdrError.ErrorType getSizeInfo( TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			// Always returns this error and never sets sizeInfo, so the byte-array overload can
			// only return this result or the buffer-parameter error.
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}	};
}
