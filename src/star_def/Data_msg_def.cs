/*
 * Encodes, decodes and prints two fixed-capacity record tables and a selector-keyed message body,
 * and reports each outcome as a TdrError code instead of throwing. Each operation has two forms:
 * one takes a byte array and one takes a buffer object. The byte-array form checks its arguments,
 * wraps the array in a TdrWriteBuf or TdrReadBuf and delegates, so nested records share one reader
 * or writer and advance it in turn. Each table writes or reads a 32-bit iTotal first and then that
 * many entries from preallocated arrays of 1000 or 100 slots, while load walks every slot. CSDataC
 * stores no case tag; callers pass the selector on every call, and only selector 21 moves any
 * data.
 */
using System;

using tsf4g_tdr_csharp;

namespace star_def
{
// Define class
public class ResGameQteFunctionTab : tsf4g_csharp_interface
{
    /// <summary>
    /// Fills all 1000 slots with fresh ResGameQteFunction objects up front, so pack, unpack and
    /// load can index any slot below the capacity without creating it first; iTotal starts at the
    /// default 0.
    /// </summary>
    public ResGameQteFunctionTab()
    {
       	// The capacity of 1000 must match the bound that pack, unpack and visualize check against
       	// iTotal and the slot count that load reads, so changing one means changing all of them.
       	astGameQteFunction = new ResGameQteFunction[1000];
      	 	for ( int i = 0; i < 1000; i++ )
       	{
       	 	astGameQteFunction[i] = new ResGameQteFunction();
       	}
    }
    // constants
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Both version bounds are 1, so the clamp in every pack, unpack and load turns any accepted
    /// cut version into 1.
    /// </summary>
    public static readonly uint CURRVERSION = 1;

    // members
    public int iTotal; 
    /// <summary>
    /// Only slots 0 to iTotal-1 take part in pack, unpack and visualize; slots past iTotal keep
    /// whatever they last held.
    /// </summary>
    public ResGameQteFunction[] astGameQteFunction;

    // methodsss
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
        // Resets the count, then calls each slot's own construct in index order and returns the
        // first failure; slots after a failing one are left as they were.
        iTotal = 0; 
        for ( int i = 0; i < 1000; i++ )
        {
            ret = astGameQteFunction[i].construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] outBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        // A bufSize larger than the array is rejected here, before the writer is built over the
        // array with that size.
        if (outBuf==null || outBuf.GetLength(0)==0 || bufSize>outBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf outWBuf=new TdrWriteBuf(ref outBuf, bufSize);
        TdrError.ErrorType ret=this.pack(ref outWBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // outBuf and usedSize are updated only on success. On failure the caller's reference and
        // usedSize stay as passed, though the writer may already have put bytes into the array.
        outBuf = outWBuf.getBeginPtr();
        usedSize = outWBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Writes iTotal as a signed 32-bit value, then entries 0 to iTotal-1 in order through the same
    /// writer with the clamped cut version, so each entry's bytes directly follow the previous
    /// one's.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf outWBuf, uint cutVer)
    {
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

        // A cut version of 0, or one newer than this class knows, falls back to CURRVERSION.
        // With both constants at 1, the too-small check below cannot trigger yet, but it must stay
        // after the clamp.
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //pack iTotal
        ret = outWBuf.writeInt32((int)iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // The range checks run after the count is written. For example, iTotal 1001 writes its 4
        // count bytes and then returns TDR_ERR_REFER_SURPASS_COUNT, and the byte-array wrapper
        // then leaves usedSize untouched.
        if (iTotal < 0)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (iTotal > 1000)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The loop stops at the first entry that fails, so the entries before it are already in
        // the writer when the error comes back.
        for ( int i = 0; i < iTotal; i++ )
        {
            ret = astGameQteFunction[i].pack(ref outWBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf == null || inBuf.GetLength(0)==0 || bufSize>inBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.unpack(ref inRBuf, cutVer);
        // usedSize is set even when unpack fails, so the caller learns how far the reader got
        // before the error.
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// Reads the count straight into iTotal before validating it. A failed range check therefore
    /// leaves iTotal holding the rejected value, for example -1 or 1500, while the entries stay as
    /// they were.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf inRBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //unpack iTotal
        ret = inRBuf.readInt32(ref iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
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
        // Only the first iTotal slots are overwritten. After reading a count of 3 into a table
        // that held 5 entries, slots 3 and 4 keep their old data but fall outside iTotal.
        for ( int i = 0; i < iTotal; i++ )
        {
            ret = astGameQteFunction[i].unpack(ref inRBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType load(ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf == null || 0 == inBuf.GetLength(0) || bufSize > inBuf.GetLength(0)) {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.load(ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// Unlike unpack, this calls disableEndian on the shared reader first and does not range-check
    /// iTotal. It then reads all 1000 slots whatever the count, so the input must hold a full
    /// table.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf inRBuf, uint cutVer) 
    {
        inRBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //load iTotal
        ret = inRBuf.readInt32(ref iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // The loop bound is the fixed capacity, not iTotal, so a count of 0 still consumes 1000
        // entries from the input.
        for ( int i = 0; i < 1000; i++ )
        {
            ret = astGameQteFunction[i].load(ref inRBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    /// <summary>
    /// Renders into a fresh TdrVisualBuf and hands back its text even when rendering stopped with
    /// an error, so sstrBuff may hold a partial dump.
    /// </summary>
    public TdrError.ErrorType visualize(ref string sstrBuff, int indentNum, char entryToken)
    {
        TdrVisualBuf sstrOut = new TdrVisualBuf();
        TdrError.ErrorType ret = this.visualize(ref sstrOut, indentNum, entryToken);

        sstrBuff = sstrOut.getVisualBuf();
        return ret;
    }

    /// <summary>
    /// Prints the count, then each entry under a header carrying its index. The same range checks
    /// as pack end the dump right after the count line when iTotal is negative or above 1000.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf sstrOut, int indentNum, char entryToken)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        //visualize iTotal
        ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[iTotal]",
                "{0:d}", iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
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
        for ( int i = 0; i < iTotal; i++ )
        {
            // A null slot is skipped without output. The constructor fills every slot, so this
            // only matters if a slot was set to null from outside.
            if (astGameQteFunction[i] == null)
            {
                continue;
            }
            ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[astGameQteFunction]", i, true);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // A negative indent is passed down unchanged; otherwise nested entries go one level
            // deeper. For example, indent 2 prints each entry's fields at indent 3.
            if (indentNum < 0)
            {
                ret = astGameQteFunction[i].visualize(ref sstrOut, indentNum, entryToken);
            }
            else
            {
                ret = astGameQteFunction[i].visualize(ref sstrOut, indentNum+1, entryToken);
            }
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }


        return ret;
    }

    /// <summary>
    /// Checks the length and size, then delegates. The delegated overload returns
    /// TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading anything, so sizeInfo is never written.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] inBuf, int bufSize, ref uint sizeInfo) 
    {
        if (inBuf.GetLength(0) == 0 || bufSize > inBuf.GetLength(0)) 
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.getSizeInfo(inRBuf, ref sizeInfo);
    
        return ret;
    }

    public TdrError.ErrorType getSizeInfo(TdrReadBuf inRBuf, ref uint sizeInfo) 
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}

public class ResHeroData : tsf4g_csharp_interface
{
    /// <summary>
    /// A flat record: an unsigned 32-bit dwID and three unsigned 16-bit stats, with no arrays or
    /// nested types. The empty constructor leaves all four fields at 0.
    /// </summary>
    public ResHeroData()
    {
    }
    // constants
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    // members
    public uint dwID; 
    public ushort wInitHealth; 
    public ushort wInitAttack; 
    public ushort wInitDefense; 

    // methodsss
    public TdrError.ErrorType construct()
    {
        // Changes no field and returns success, so calling construct does not reset a reused
        // record.
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] outBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (outBuf==null || outBuf.GetLength(0)==0 || bufSize>outBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf outWBuf=new TdrWriteBuf(ref outBuf, bufSize);
        TdrError.ErrorType ret=this.pack(ref outWBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        outBuf = outWBuf.getBeginPtr();
        usedSize = outWBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// Writes the fields in declaration order as 32, 16, 16 and 16 bits, which is ten bytes per
    /// record if the writer adds nothing. unpack and load read them back in the same order.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf outWBuf, uint cutVer)
    {
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //pack dwID
        ret = outWBuf.writeUInt32((uint)dwID);
        // A failed field write returns at once, so later fields are never written and earlier ones
        // stay in the writer.
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //pack wInitHealth
        ret = outWBuf.writeUInt16((ushort)wInitHealth);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //pack wInitAttack
        ret = outWBuf.writeUInt16((ushort)wInitAttack);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //pack wInitDefense
        ret = outWBuf.writeUInt16((ushort)wInitDefense);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf == null || inBuf.GetLength(0)==0 || bufSize>inBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.unpack(ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// Reads the fields in place. If a read fails part way, the earlier fields already hold new
    /// values and the later ones keep their old ones.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf inRBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //unpack dwID
        ret = inRBuf.readUInt32(ref dwID);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //unpack wInitHealth
        ret = inRBuf.readUInt16(ref wInitHealth);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //unpack wInitAttack
        ret = inRBuf.readUInt16(ref wInitAttack);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //unpack wInitDefense
        ret = inRBuf.readUInt16(ref wInitDefense);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        return ret;
    }

    public TdrError.ErrorType load(ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf == null || 0 == inBuf.GetLength(0) || bufSize > inBuf.GetLength(0)) {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.load(ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// Reads the same four fields in the same order as unpack after calling disableEndian. When
    /// ResHeroDataTab.load calls this, the call repeats on the shared reader once for each of its
    /// 100 records.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf inRBuf, uint cutVer) 
    {
        inRBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //load dwID
        ret = inRBuf.readUInt32(ref dwID);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //load wInitHealth
        ret = inRBuf.readUInt16(ref wInitHealth);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //load wInitAttack
        ret = inRBuf.readUInt16(ref wInitAttack);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //load wInitDefense
        ret = inRBuf.readUInt16(ref wInitDefense);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        return ret;
    }

    public TdrError.ErrorType visualize(ref string sstrBuff, int indentNum, char entryToken)
    {
        TdrVisualBuf sstrOut = new TdrVisualBuf();
        TdrError.ErrorType ret = this.visualize(ref sstrOut, indentNum, entryToken);

        sstrBuff = sstrOut.getVisualBuf();
        return ret;
    }

    /// <summary>
    /// Prints each field in decimal at the given indent and in declaration order, and stops at the
    /// first print error.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf sstrOut, int indentNum, char entryToken)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        //visualize dwID
        ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[dwID]",
                "{0:d}", dwID);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //visualize wInitHealth
        ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[wInitHealth]",
                "{0:d}", wInitHealth);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //visualize wInitAttack
        ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[wInitAttack]",
                "{0:d}", wInitAttack);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        //visualize wInitDefense
        ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[wInitDefense]",
                "{0:d}", wInitDefense);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        return ret;
    }

    /// <summary>
    /// As in the table type, the delegated overload never reads the buffer and always answers
    /// TDR_ERR_HAVE_NOT_SET_SIZEINFO, leaving sizeInfo as passed.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] inBuf, int bufSize, ref uint sizeInfo) 
    {
        if (inBuf.GetLength(0) == 0 || bufSize > inBuf.GetLength(0)) 
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.getSizeInfo(inRBuf, ref sizeInfo);
    
        return ret;
    }

    public TdrError.ErrorType getSizeInfo(TdrReadBuf inRBuf, ref uint sizeInfo) 
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}

public class ResHeroDataTab : tsf4g_csharp_interface
{
    /// <summary>
    /// Preallocates 100 ResHeroData slots to match the capacity checks in pack, unpack and
    /// visualize and the loop bound in load.
    /// </summary>
    public ResHeroDataTab()
    {
       	astHeroData = new ResHeroData[100];
      	 	for ( int i = 0; i < 100; i++ )
       	{
       	 	astHeroData[i] = new ResHeroData();
       	}
    }
    // constants
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    // members
    public int iTotal; 
    public ResHeroData[] astHeroData;

    // methodsss
    public TdrError.ErrorType construct()
    {
        // Unlike ResGameQteFunctionTab.construct, this touches neither iTotal nor the slots; it
        // only reports success.
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] outBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (outBuf==null || outBuf.GetLength(0)==0 || bufSize>outBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf outWBuf=new TdrWriteBuf(ref outBuf, bufSize);
        TdrError.ErrorType ret=this.pack(ref outWBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        outBuf = outWBuf.getBeginPtr();
        usedSize = outWBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// The layout is a 32-bit count followed by iTotal hero records. For example, iTotal 3 gives 4
    /// + 3 × 10 = 34 bytes with the ten-byte record layout of ResHeroData.pack.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf outWBuf, uint cutVer)
    {
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //pack iTotal
        ret = outWBuf.writeInt32((int)iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // As in the larger table, the count is already written when these checks fail. A count of
        // 101 puts 4 bytes in the writer and then returns TDR_ERR_REFER_SURPASS_COUNT.
        if (iTotal < 0)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (iTotal > 100)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        for ( int i = 0; i < iTotal; i++ )
        {
            ret = astHeroData[i].pack(ref outWBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf == null || inBuf.GetLength(0)==0 || bufSize>inBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.unpack(ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf inRBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //unpack iTotal
        ret = inRBuf.readInt32(ref iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // iTotal already holds the value just read, so a rejected count stays in the field after
        // the error return.
        if (iTotal < 0)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (iTotal > 100)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // Records beyond the new count keep their previous contents; only slots below iTotal are
        // decoded from the input.
        for ( int i = 0; i < iTotal; i++ )
        {
            ret = astHeroData[i].unpack(ref inRBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType load(ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf == null || inBuf.GetLength(0)==0 || bufSize>inBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.load(ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// Calls disableEndian and reads the count without checking its range, then loads all 100 slots
    /// whatever the count. A table with iTotal 2 still consumes 4 + 100 × 10 = 1004 bytes with the
    /// ten-byte record layout.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf inRBuf, uint cutVer) 
    {
        inRBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //load iTotal
        ret = inRBuf.readInt32(ref iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // Each ResHeroData.load call advances the same reader, so the records are taken back to
        // back from the input.
        for ( int i = 0; i < 100; i++ )
        {
            ret = astHeroData[i].load(ref inRBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType visualize(ref string sstrBuff, int indentNum, char entryToken)
    {
        TdrVisualBuf sstrOut = new TdrVisualBuf();
        TdrError.ErrorType ret = this.visualize(ref sstrOut, indentNum, entryToken);

        sstrBuff = sstrOut.getVisualBuf();
        return ret;
    }

    /// <summary>
    /// Prints the count and then each hero record under an indexed header. A count below 0 or above
    /// 100 stops the dump after the count line with the matching error.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf sstrOut, int indentNum, char entryToken)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        //visualize iTotal
        ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[iTotal]",
                "{0:d}", iTotal);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        if (iTotal < 0)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (iTotal > 100)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        for ( int i = 0; i < iTotal; i++ )
        {
            if (astHeroData[i] == null)
            {
                continue;
            }
            ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[astHeroData]", i, true);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // A negative indent is kept as is for the nested record; otherwise the record's fields
            // print one level deeper than the header.
            if (indentNum < 0)
            {
                ret = astHeroData[i].visualize(ref sstrOut, indentNum, entryToken);
            }
            else
            {
                ret = astHeroData[i].visualize(ref sstrOut, indentNum+1, entryToken);
            }
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }


        return ret;
    }

    /// <summary>
    /// Delegates to the overload that returns TDR_ERR_HAVE_NOT_SET_SIZEINFO unconditionally, so no
    /// size can be obtained from this type.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] inBuf, int bufSize, ref uint sizeInfo) 
    {
        if (inBuf.GetLength(0) == 0 || bufSize > inBuf.GetLength(0)) 
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.getSizeInfo(inRBuf, ref sizeInfo);
    
        return ret;
    }

    public TdrError.ErrorType getSizeInfo(TdrReadBuf inRBuf, ref uint sizeInfo) 
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}

/// <summary>
/// A message body whose content depends on a selector that the caller passes on every call rather
/// than one stored in the object. Only selector 21 maps to a field, the signed byte chHeartBeat.
/// </summary>
public class CSDataC
{
    // constants
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    // members
    public sbyte chHeartBeat; 

    public CSDataC()
    {
    }

    // methodsss
    public TdrError.ErrorType construct(Int64 selector)
    {
        // Zeroes chHeartBeat only for selector 21. Any other selector leaves it untouched and
        // still returns success.
        TdrError.ErrorType ret=TdrError.ErrorType.TDR_NO_ERROR;

        if (selector == 21)
        {
            chHeartBeat = 0;
        }

        return ret;

    }

    /// <summary>
    /// As in the table wrappers, outBuf and usedSize change only on success. For a selector other
    /// than 21 the call succeeds with nothing written.
    /// </summary>
    public TdrError.ErrorType pack(Int64 selector, ref byte[] outBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (outBuf.GetLength(0)==0 || bufSize>outBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf outWBuf=new TdrWriteBuf(ref outBuf, bufSize);
        TdrError.ErrorType ret=this.pack(selector, ref outWBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        outBuf = outWBuf.getBeginPtr();
        usedSize = outWBuf.getUsedSize();
        return ret;
    }

    /// <summary>
    /// The version clamp runs before the selector is examined, so an out-of-range cut version is
    /// normalised even when nothing is written.
    /// </summary>
    public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf outWBuf, uint cutVer)
    {
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret= TdrError.ErrorType.TDR_NO_ERROR;

        // Selector 21 writes chHeartBeat as one signed byte. Any other value falls to default and
        // returns success with nothing written, so the writer and the reader must be given the
        // same selector by their callers.
        switch(selector)
        {
        case 21:
            //pack chHeartBeat
            ret = outWBuf.writeInt8((sbyte)chHeartBeat);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            break;

        default:
            break;
        }

        return ret;
    }

    public TdrError.ErrorType unpack(Int64 selector, ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf.GetLength(0)==0 || bufSize>inBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.unpack(selector, ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// The selector is not read from the input. If the caller passes a selector other than the one
    /// used by pack, the heartbeat byte is left unread, or a byte is read that pack never wrote.
    /// </summary>
    public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf inRBuf, uint cutVer)
    {
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        switch(selector)
        {
        case 21:
            //unpack chHeartBeat
            ret = inRBuf.readInt8(ref chHeartBeat);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            break;

        default:
            break;
        }

        return ret;
    }

    public TdrError.ErrorType load(Int64 selector, ref byte[] inBuf, int bufSize, ref int usedSize, uint cutVer)
    {
        if (inBuf.GetLength(0)==0 || bufSize>inBuf.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf inRBuf = new TdrReadBuf(ref inBuf, bufSize);
        TdrError.ErrorType ret = this.load(selector, ref inRBuf, cutVer);
        usedSize = inRBuf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType load(Int64 selector, ref TdrReadBuf inRBuf, uint cutVer) 
    {
        // Calls disableEndian on the reader before the same clamp and selector switch as unpack.
        // For a one-byte field the two paths consume the same single byte.
        inRBuf.disableEndian();

        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        switch(selector)
        {
        case 21:
            //load chHeartBeat
            ret = inRBuf.readInt8(ref chHeartBeat);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            break;

        default:
            break;
        }

        return ret;
    }

    /// <summary>
    /// This string overload is private, so outside callers have to use the TdrVisualBuf overload
    /// and read the text from that buffer themselves.
    /// </summary>
    private TdrError.ErrorType visualize(Int64 selector, ref string sstrBuff, int indentNum, char entryToken)
    {
        TdrVisualBuf sstrOut = new TdrVisualBuf();
        TdrError.ErrorType ret = this.visualize(selector, ref sstrOut, indentNum, entryToken);

        sstrBuff = sstrOut.getVisualBuf();
        return ret;
    }

    /// <summary>
    /// Prints chHeartBeat as two hex digits with a 0x prefix. A negative value prints its
    /// two's-complement byte, so -1 shows as 0xff.
    /// </summary>
    public TdrError.ErrorType visualize(Int64 selector, ref TdrVisualBuf sstrOut, int indentNum, char entryToken )
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        switch(selector)
        {
        case 21:
            //visualize chHeartBeat
            ret = TdrBufUtil.printVariable(ref sstrOut, indentNum, entryToken, "[chHeartBeat]",
                    "0x{0:x2}", chHeartBeat);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            break;

        // Other selectors print nothing and succeed, so an empty dump does not by itself mean an
        // error.
        default:
            break;
        }

        return ret;
    }
}
}
