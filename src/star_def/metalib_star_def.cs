/*
 * Defines three serializable records: a single id/value pair, a fixed table of up to 200 such
 * pairs, and a record holding an id, a tag and two five-element Int16 arrays. Each offers
 * byte-array entry points for pack, unpack and load that validate the array, wrap it in a
 * TdrWriteBuf or TdrReadBuf, and delegate to a buffer-level overload that handles fields in
 * declaration order. Readers consume fields in the same sequence the writer produced them, so the
 * order in pack, unpack and load must stay identical. The table passes one shared buffer to each
 * nested entry, so entry data follows its count. visualize renders fields as text through a
 * TdrVisualBuf, and the buffer-level getSizeInfo returns TDR_ERR_HAVE_NOT_SET_SIZEINFO
 * unconditionally.
 */
using System;

using tsf4g_tdr_csharp;

namespace star_def
{
/// <summary>
/// One id/value pair, handled as nId then iValue in every pack, unpack and load path, and used as
/// the element type of ResGlobalInfoTab.
/// </summary>
public class ResGlobalInfo : tsf4g_csharp_interface
{
	public Int16 nId;
	public Int32 iValue;

	/// <summary>
	/// Both bounds are 1, so the clamp in the methods below turns every version argument into 1;
	/// for example, 0 becomes 1 and 7 becomes 1.
	/// </summary>
	public static readonly uint CURRVERSION = 1;
	public static readonly uint BASEVERSION = 1;

	/// <summary>
	/// Performs no initialization and returns TDR_NO_ERROR; the fields keep their C# defaults of
	/// zero.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty array, or an iBuff larger than the array, before anything is
	/// written. On success the ref array is replaced by the write buffer's begin pointer and
	/// pIOffset receives its used size; on failure both ref arguments are left unchanged.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref pszBuff, iBuff);

		TdrError.ErrorType ret = pack(ref destBuf, iVersion);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			pszBuff = destBuf.getBeginPtr();
			pIOffset = destBuf.getUsedSize();
		}

		return ret;
	}

	/// <summary>
	/// ResGlobalInfoTab calls this repeatedly with one shared destBuf for its entries. The first
	/// non-success write code is returned at once, and any fields written before it remain in the
	/// buffer.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint iVersion )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// Version 0 or any version above CURRVERSION is treated as the current one; below
		// BASEVERSION is rejected.
		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		// nId goes first and iValue second; unpack and load read in this same order, so reordering
		// only here would misalign every later read.
		iRet = destBuf.writeInt16(nId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = destBuf.writeInt32(iValue);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		return iRet;
	}

	/// <summary>
	/// Unlike pack, this sets pIOffset from the read buffer's used size even when the inner unpack
	/// fails, so on failure it holds the used size at that point.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);
		iRet = unpack(ref srcBuf, iVersion);

		pIOffset = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// Reads directly into the fields. If a read fails, fields read before it already hold their
	/// new values and later fields keep their old ones.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint iVersion )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readInt16(ref nId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = srcBuf.readInt32(ref iValue);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		return iRet;
	}

	/// <summary>
	/// Same validation and offset reporting as unpack; the only difference lies in the buffer-level
	/// load it calls.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);

		TdrError.ErrorType iRet = load(ref srcBuf, iVersion);

		pIOffset = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// Differs from unpack only in calling disableEndian on srcBuf first; the version clamp and
	/// field order are the same. Each nested load in ResGlobalInfoTab calls it again on the same
	/// buffer.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint iVersion)
	{
		srcBuf.disableEndian();

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readInt16(ref nId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = srcBuf.readInt32(ref iValue);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		return iRet;
	}

	/// <summary>
	/// Renders into a fresh TdrVisualBuf and copies its text to buffer even when rendering fails,
	/// so whatever was produced before a failure is still returned.
	/// </summary>
	public TdrError.ErrorType visualize(ref string buffer, int indent, char split)
	{
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref visualBuf, indent, split);
		buffer = visualBuf.getVisualBuf();
		return iRet;
	}

	/// <summary>
	/// nId is printed under the label [nID] and iValue under [iValue]; both use the same indent and
	/// split.
	/// </summary>
	public TdrError.ErrorType visualize(ref TdrVisualBuf visualBuf, int indent, char split)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = TdrBufUtil.printVariable(ref visualBuf, indent, split, "[nID]", "{0:d}", nId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = TdrBufUtil.printVariable(ref visualBuf, indent, split, "[iValue]", "{0:d}", iValue);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		return iRet;
	}

	/// <summary>
	/// Checks that the array is non-empty and covers iBuff, then returns the result of the overload
	/// below unchanged.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(byte[] pszBuff, int iBuff, ref uint sizeInfo)
	{
		if (pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);

		TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);

		return iRet;

	}

	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or setting sizeInfo.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}
}

namespace star_def
{
/// <summary>
/// A counted table: iTotal says how many leading slots of the fixed 200-slot astGlobalInfo array
/// pack, unpack and visualize use.
/// </summary>
public class ResGlobalInfoTab : tsf4g_csharp_interface
{
	public Int32 iTotal;
	/// <summary>
	/// The limit 200 appears as a literal in the constructor and in each method, so changing the
	/// capacity means changing every occurrence.
	/// </summary>
	public ResGlobalInfo[] astGlobalInfo;

	public static readonly uint CURRVERSION = 1;
	public static readonly uint BASEVERSION = 1;

	/// <summary>
	/// Creates all 200 entries in advance so that unpack and load can read into astGlobalInfo[i]
	/// without allocating.
	/// </summary>
	public ResGlobalInfoTab()
	{
		astGlobalInfo = new ResGlobalInfo[200];

		for (int i = 0; i < 200; i++)
		{
		    astGlobalInfo[i] = new ResGlobalInfo();
		}
	}

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref pszBuff, iBuff);

		TdrError.ErrorType ret = pack(ref destBuf, iVersion);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			pszBuff = destBuf.getBeginPtr();
			pIOffset = destBuf.getUsedSize();
		}

		return ret;
	}

	/// <summary>
	/// Writes iTotal before checking its range, so a rejected count is already in destBuf when the
	/// error returns. With iTotal = 3 it writes the count and then entries 0, 1 and 2; slots 3 to
	/// 199 are not written.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint iVersion )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = destBuf.writeInt32(iTotal);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

        // A negative count yields TDR_ERR_MINUS_REFER_VALUE and one above 200 yields
        // TDR_ERR_REFER_SURPASS_COUNT. Both 0 and 200 are accepted, and 0 writes only the count.
        if (0 > iTotal)
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

		if (200 < iTotal)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		for(int i = 0 ; i < iTotal ; i++)
		{
			// Each entry receives the clamped iVersion and the same destBuf; the first failing
			// entry ends the loop and its code is returned.
			iRet = astGlobalInfo[i].pack(ref destBuf, iVersion);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);
		iRet = unpack(ref srcBuf, iVersion);

		pIOffset = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// Stores iTotal in the field before range-checking it, so after a rejected count iTotal holds
	/// that value while the entries stay unchanged. Only entries 0 to iTotal-1 are overwritten;
	/// later slots keep their earlier contents.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint iVersion )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readInt32(ref iTotal);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

        if (0 > iTotal)
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

		if (200 < iTotal)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		for(int i = 0 ; i < iTotal ; i++)
		{
			iRet = astGlobalInfo[i].unpack(ref srcBuf, iVersion);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);

		TdrError.ErrorType iRet = load(ref srcBuf, iVersion);

		pIOffset = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// Unlike unpack, this reads iTotal without range checks and then loads all 200 entries
	/// whatever its value, so the input must hold a count followed by 200 entries. For example, if
	/// the data has iTotal = 3, entries 3 to 199 are still read from the buffer.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint iVersion)
	{
		srcBuf.disableEndian();

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readInt32(ref iTotal);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		for (int i = 0; i < 200; i++)
		{
		    // Each nested load calls disableEndian on the same srcBuf again before its own reads.
		    iRet = astGlobalInfo[i].load(ref srcBuf, iVersion);
		    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    return iRet;
		}


		return iRet;
	}

	public TdrError.ErrorType visualize(ref string buffer, int indent, char split)
	{
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref visualBuf, indent, split);
		buffer = visualBuf.getVisualBuf();
		return iRet;
	}

	/// <summary>
	/// Prints iTotal first and then applies the same range checks as pack, so a count that fails
	/// them still appears in the output before the error returns.
	/// </summary>
	public TdrError.ErrorType visualize(ref TdrVisualBuf visualBuf, int indent, char split)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = TdrBufUtil.printVariable(ref visualBuf, indent, split, "[iTotal]", "{0:d}", iTotal);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

        if (0 > iTotal)
		    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

		if (200 < iTotal)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		for (int i = 0; i < iTotal; i++)
		{
		    // The constructor fills every slot, so this check matters only if astGlobalInfo or its
		    // elements are replaced from outside, since both are public.
		    if (astGlobalInfo[i] != null)
		    {
			    // Emits a header for slot i under the [astGlobalInfo] label before that entry's
			    // own fields.
			    iRet = TdrBufUtil.printVariable(ref visualBuf, indent, split, "[astGlobalInfo]", i , true);
			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				    return iRet;

			    // A negative indent passes unchanged to the entries, while a non-negative one
			    // grows by one; for example, indent 2 makes each entry print its fields with
			    // indent 3.
			    if (0 > indent)
			    	iRet = astGlobalInfo[i].visualize(ref visualBuf, indent, split);
			    else
				    iRet = astGlobalInfo[i].visualize(ref visualBuf , indent + 1, split);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				    return iRet;
            }
		}

		return iRet;
	}

	public TdrError.ErrorType getSizeInfo(byte[] pszBuff, int iBuff, ref uint sizeInfo)
	{
		if (pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);

		TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);

		return iRet;

	}

	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}
}

namespace star_def
{
/// <summary>
/// A record with dwID, nThemeTag and two fixed five-element Int16 arrays, handled in that order; no
/// count is written for the arrays.
/// </summary>
public class ResGamePloy : tsf4g_csharp_interface
{
	public uint dwID;
	public Int16 nThemeTag;
	public Int16[] BlockGroupList;

	public Int16[] BlockGroupRateList;

	public static readonly uint CURRVERSION = 1;
	public static readonly uint BASEVERSION = 1;

	/// <summary>
	/// Every loop below assumes both arrays have exactly five elements, so assigning a shorter
	/// array to either public field would make those loops index past its end.
	/// </summary>
	public ResGamePloy()
	{
		BlockGroupList = new Int16[5];

		BlockGroupRateList = new Int16[5];

	}

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref pszBuff, iBuff);

		TdrError.ErrorType ret = pack(ref destBuf, iVersion);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			pszBuff = destBuf.getBeginPtr();
			pIOffset = destBuf.getUsedSize();
		}

		return ret;
	}

	/// <summary>
	/// Writes dwID, nThemeTag, five BlockGroupList values and then five BlockGroupRateList values,
	/// twelve fields in all. The number never varies, so every packed ResGamePloy has the same
	/// field sequence.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint iVersion )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = destBuf.writeUInt32(dwID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = destBuf.writeInt16(nThemeTag);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		for(int i = 0 ; i < 5 ; i++)
		{
			iRet = destBuf.writeInt16(BlockGroupList[i]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
		}

		for(int i = 0 ; i < 5 ; i++)
		{
			iRet = destBuf.writeInt16(BlockGroupRateList[i]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
		}


		return iRet;
	}

	/// <summary>
	/// Same validation and offset reporting as ResGlobalInfo.unpack; pIOffset is set whatever the
	/// inner result.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);
		iRet = unpack(ref srcBuf, iVersion);

		pIOffset = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// Reads into the existing arrays element by element through ref, so the array objects are
	/// reused. A failure partway through leaves earlier elements updated and later ones unchanged.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint iVersion )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readUInt32(ref dwID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = srcBuf.readInt16(ref nThemeTag);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		for(int i = 0 ; i < 5 ; i++)
		{
			iRet = srcBuf.readInt16(ref BlockGroupList[i]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
		}

		for(int i = 0 ; i < 5 ; i++)
		{
			iRet = srcBuf.readInt16(ref BlockGroupRateList[i]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
		}


		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] pszBuff , int iBuff , ref int pIOffset , uint iVersion )
	{
		if ( pszBuff == null || pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);

		TdrError.ErrorType iRet = load(ref srcBuf, iVersion);

		pIOffset = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// Performs the same reads in the same order as unpack, preceded by disableEndian on srcBuf.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint iVersion)
	{
		srcBuf.disableEndian();

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (iVersion == 0 || CURRVERSION < iVersion)
			iVersion = CURRVERSION;

		if (BASEVERSION > iVersion)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readUInt32(ref dwID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = srcBuf.readInt16(ref nThemeTag);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		for (int i = 0; i < 5; i++)
		{
		    iRet = srcBuf.readInt16(ref BlockGroupList[i]);
		    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    return iRet;
		}

		for (int i = 0; i < 5; i++)
		{
		    iRet = srcBuf.readInt16(ref BlockGroupRateList[i]);
		    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    return iRet;
		}


		return iRet;
	}

	public TdrError.ErrorType visualize(ref string buffer, int indent, char split)
	{
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref visualBuf, indent, split);
		buffer = visualBuf.getVisualBuf();
		return iRet;
	}

	/// <summary>
	/// Scalars go through printVariable; each array gets a printArray header with length 5,
	/// followed by its values written directly with sprintf.
	/// </summary>
	public TdrError.ErrorType visualize(ref TdrVisualBuf visualBuf, int indent, char split)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = TdrBufUtil.printVariable(ref visualBuf, indent, split, "[dwID]", "{0:d}", dwID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = TdrBufUtil.printVariable(ref visualBuf, indent, split, "[nThemeTag]", "{0:d}", nThemeTag);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = TdrBufUtil.printArray(ref visualBuf, indent, split, "[BlockGroupList]", 5);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		for(int i = 0 ; i < 5 ; i++)
		{
		    // Each value is followed by a space; the split character follows only after the fifth
		    // value.
		    iRet = visualBuf.sprintf("{0:d} ", BlockGroupList[i]);
		    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		    	return iRet;
		}

		// Ends the value run; for example, values 1 to 5 with split '\n' give "1 2 3 4 5 "
		// followed by the newline.
		iRet = visualBuf.sprintf("{0}", split);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		iRet = TdrBufUtil.printArray(ref visualBuf, indent, split, "[BlockGroupRateList]", 5);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;

		for(int i = 0 ; i < 5 ; i++)
		{
		    iRet = visualBuf.sprintf("{0:d} ", BlockGroupRateList[i]);
		    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		    	return iRet;
		}

		iRet = visualBuf.sprintf("{0}", split);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;


		return iRet;
	}

	/// <summary>
	/// As in ResGlobalInfo, the result is TDR_ERR_HAVE_NOT_SET_SIZEINFO unless the array checks
	/// fail first.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(byte[] pszBuff, int iBuff, ref uint sizeInfo)
	{
		if (pszBuff.GetLength(0)==0 || iBuff > pszBuff.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref pszBuff, iBuff);

		TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);

		return iRet;

	}

	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}
}
}
