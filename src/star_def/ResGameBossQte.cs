/*
 * Holds one boss QTE configuration record and converts it between this object and TDR byte
 * buffers. construct resets the fields to defaults. pack writes the fields in declaration order,
 * sending each of the three 256-byte name buffers as a 4-byte length followed by its
 * zero-terminated bytes, and unpack reads that same layout back while checking every length. load
 * reads a different layout in which each name is a fixed 256-byte block and the buffer's endian
 * handling is switched off. visualize renders every field as labelled text, and getSizeInfo
 * reports that no size information is set. Every method returns a TdrError code and stops at the
 * first failing step.
 */
using System;
using tsf4g_tdr_csharp;
namespace star_def
{
    public class ResGameBossQte:tsf4g_csharp_interface
    {
public   UInt32 dwQteTeamID; /* 副本组队ID */
public   Int16 nQteSectionType; /* QTE类型 */
/// <summary>
/// Fixed at five entries. pack, unpack, load and visualize all loop over the literal 5, so this
/// length and those loops must change together or the wire layout and indexing break.
/// </summary>
public   UInt32[]  ListQteRes = new UInt32[((int)5)];
public   UInt32 dwFireSuccTeamID;
public   UInt32 dwCoolSuccTeamID;
public   UInt32 dwSafeSuccTeamID;
public   UInt32 dwFireSuccAttackAddition; /*击杀BOSS前释放QTE空闲技能，攻击力上升百分比 */
public   UInt32 dwCoolSuccAttackAddition; /*击杀BOSS前释放QTE空闲技能，攻击力上升百分比 */
public   UInt32 dwSafeSuccAttackAddition; /*击杀BOSS前释放QTE空闲技能，攻击力上升百分比 */
public   UInt32 dwFireSuccScore;
public   UInt32 dwCoolSuccScore;
public   UInt32 dwSafeSuccScore;
public   byte bHurtBossIfSucc; /* 打飞BOSS是否掉血 1打飞 0不打飞 */
public   UInt32 dwCheckinBossHP; /* 击杀BOSS时，检查的剩余血量：float比例； */
public   UInt32 dwCheckinBossHPTeamID; /* 血量检查队伍（哪个队检查boss剩余血量） */
/// <summary>
/// Holds a zero-terminated ASCII name. The 256-byte capacity is repeated as a literal in pack's
/// length check and in load's block size, so all three must change together.
/// </summary>
public   byte[]  szKillBossAnimName = new byte[((int)256)]; /* K.O.BOSS被击杀动作 */
/// <summary>
/// Same 256-byte, zero-terminated layout and literals as szKillBossAnimName.
/// </summary>
public   byte[]  szBossEscapeAnimName = new byte[((int)256)]; /* boss逃脱动作 */
public   byte bIsHurtKO;
public   byte bHeroHurtIfFail;
public   UInt32 dwFailureTeamID; /* 失败队伍ID */
/// <summary>
/// Same 256-byte, zero-terminated layout and literals as szKillBossAnimName.
/// </summary>
public   byte[]  szDeadAnimName = new byte[((int)256)]; /*  英雄濒死动作名 */
/// <summary>
/// Both version bounds are 1, so the clamp in pack, unpack and load turns any cutVer into 1. For
/// example, cutVer 0 or 7 both become 1 and then pass the BASEVERSION check.
/// </summary>
public static readonly UInt32 BASEVERSION = 1;
public static readonly UInt32 CURRVERSION = 1;

        /// <summary>
        /// Leaves scalars at the runtime defaults and the arrays freshly allocated and zero-filled.
        /// Call construct to get the schema defaults, which put "0" into the name buffers.
        /// </summary>
        public ResGameBossQte()
        {

        }
		
/// <summary>
/// Sets scalar fields to zero and writes the one-character ASCII string "0" plus a terminating zero
/// into each of the three name buffers. ListQteRes entries are not assigned here and keep their
/// current values.
/// </summary>
public TdrError.ErrorType construct()
{
    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    dwQteTeamID = 0;
    nQteSectionType = 0;
    dwFireSuccTeamID = 0;
    dwCoolSuccTeamID = 0;
    dwSafeSuccTeamID = 0;
    dwFireSuccAttackAddition = 0;
    dwCoolSuccAttackAddition = 0;
    dwSafeSuccAttackAddition = 0;
    dwFireSuccScore = 0;
    dwCoolSuccScore = 0;
    dwSafeSuccScore = 0;
    bHurtBossIfSucc = (byte)0;
    dwCheckinBossHP = 0;
    dwCheckinBossHPTeamID = 0;
{
    string temp_0013 = "0";
    byte[] temp_0014 = System.Text.Encoding.ASCII.GetBytes(temp_0013);
    // The string needs one spare byte for the terminator. "0" encodes to 1 byte, 1 is not greater
    // than 255, so the copy proceeds.
    if (temp_0014.GetLength(0) > szKillBossAnimName.GetLength(0)-1)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    for (int temp_0015 = 0; temp_0015 < temp_0014.GetLength(0); ++temp_0015)
    {
        szKillBossAnimName[temp_0015] = temp_0014[temp_0015];
    }
    // Writes the terminator right after the copied bytes, at index 1 for "0". Bytes beyond it in
    // the buffer keep whatever they held.
    szKillBossAnimName[temp_0014.GetLength(0)] = 0;
}
{
    string temp_0016 = "0";
    byte[] temp_0017 = System.Text.Encoding.ASCII.GetBytes(temp_0016);
    if (temp_0017.GetLength(0) > szBossEscapeAnimName.GetLength(0)-1)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    for (int temp_0018 = 0; temp_0018 < temp_0017.GetLength(0); ++temp_0018)
    {
        szBossEscapeAnimName[temp_0018] = temp_0017[temp_0018];
    }
    szBossEscapeAnimName[temp_0017.GetLength(0)] = 0;
}
    bIsHurtKO = (byte)0;
    bHeroHurtIfFail = (byte)0;
    dwFailureTeamID = 0;
{
    string temp_0019 = "0";
    byte[] temp_0020 = System.Text.Encoding.ASCII.GetBytes(temp_0019);
    if (temp_0020.GetLength(0) > szDeadAnimName.GetLength(0)-1)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    for (int temp_0021 = 0; temp_0021 < temp_0020.GetLength(0); ++temp_0021)
    {
        szDeadAnimName[temp_0021] = temp_0020[temp_0021];
    }
    szDeadAnimName[temp_0020.GetLength(0)] = 0;
}


    return iRet;
}

/// <summary>
/// Packs into a caller byte array starting at iBegin. It rejects a null or empty array or an iBegin
/// past its end. On success, input is replaced by the write buffer's begin array and iUsed receives
/// the buffer's used size. On failure, both are left unchanged.
/// </summary>
public TdrError.ErrorType pack(ref byte[] input, int iBegin, ref int iUsed, UInt32 cutVer)
{
    if (input == null || input.GetLength(0) == 0 || iBegin > input.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrWriteBuf destBuf = new TdrWriteBuf(ref input, iBegin);

    TdrError.ErrorType ret = pack(ref destBuf, cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR == ret)
    {
        input = destBuf.getBeginPtr();
        iUsed = destBuf.getUsedSize();
    }

    return ret;
}

/// <summary>
/// Serialises every field in declaration order: scalars with fixed-width writers, the five
/// ListQteRes values in index order, and each name as a length-prefixed C string. unpack reads
/// exactly this sequence, so any reordering or added field must be mirrored there.
/// </summary>
public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
{
    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    // A cutVer of 0, or one above CURRVERSION, is treated as the current version.
    if ((0 == cutVer) || (CURRVERSION < cutVer))
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    iRet = destBuf.writeUInt32(dwQteTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeInt16(nQteSectionType);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	for( int i = 0; i < ((int)5);i++)
    {
    iRet = destBuf.writeUInt32(ListQteRes[i]);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

    }

    iRet = destBuf.writeUInt32(dwFireSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwCoolSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwSafeSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwFireSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwCoolSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwSafeSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwFireSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwCoolSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwSafeSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    // Written as a single byte, unlike the 4-byte fields around it; unpack and load read it back
    // with readUInt8 to match.
    iRet = destBuf.writeUInt8(bHurtBossIfSucc);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwCheckinBossHP);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwCheckinBossHPTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

    // Remembers where the 4-byte length goes, reserves those bytes, then records where the string
    // data starts. The length is only known after the string is written, so it is patched in
    // afterwards.
    int iCutOffSizePos_0001 = destBuf.getUsedSize();
    iRet = destBuf.reserve(sizeof(System.UInt32));
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
    int iCutOffSize_0001 = destBuf.getUsedSize();

        // cstrlen counts the bytes before the first zero. A length of 256 or more would leave no
        // room for a terminator in a 256-byte field, so it is rejected before anything is written.
        int strLen_0001 = TdrTypeUtil.cstrlen(szKillBossAnimName);
        if (strLen_0001 >= 256) 
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString(szKillBossAnimName, strLen_0001);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // Writes the terminator explicitly, because only strLen bytes were copied from the buffer.
        iRet = destBuf.writeUInt8((byte)0);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

    // The length counts the string bytes plus the terminator. For the default "0" the data is
    // '0',0, so the value 2 is written back into the reserved slot at iCutOffSizePos_0001.
    int cutOffSize_0001 = destBuf.getUsedSize() - iCutOffSize_0001;
    iRet = destBuf.writeUInt32((UInt32)(cutOffSize_0001), iCutOffSizePos_0001);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }
    

    // Same reserve, write and patch sequence for szBossEscapeAnimName.
    int iCutOffSizePos_0002 = destBuf.getUsedSize();
    iRet = destBuf.reserve(sizeof(System.UInt32));
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
    int iCutOffSize_0002 = destBuf.getUsedSize();

        int strLen_0002 = TdrTypeUtil.cstrlen(szBossEscapeAnimName);
        if (strLen_0002 >= 256) 
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString(szBossEscapeAnimName, strLen_0002);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeUInt8((byte)0);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

    int cutOffSize_0002 = destBuf.getUsedSize() - iCutOffSize_0002;
    iRet = destBuf.writeUInt32((UInt32)(cutOffSize_0002), iCutOffSizePos_0002);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }
    

    iRet = destBuf.writeUInt8(bIsHurtKO);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt8(bHeroHurtIfFail);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


    iRet = destBuf.writeUInt32(dwFailureTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

    // Same reserve, write and patch sequence for szDeadAnimName, the last item in the layout.
    int iCutOffSizePos_0003 = destBuf.getUsedSize();
    iRet = destBuf.reserve(sizeof(System.UInt32));
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
    int iCutOffSize_0003 = destBuf.getUsedSize();

        int strLen_0003 = TdrTypeUtil.cstrlen(szDeadAnimName);
        if (strLen_0003 >= 256) 
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString(szDeadAnimName, strLen_0003);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeUInt8((byte)0);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

    int cutOffSize_0003 = destBuf.getUsedSize() - iCutOffSize_0003;
    iRet = destBuf.writeUInt32((UInt32)(cutOffSize_0003), iCutOffSizePos_0003);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }
    




    return iRet;
}

/// <summary>
/// Reads from a caller byte array starting at ibegin, after the same null, empty and range checks
/// as the pack wrapper. iused is set from the read buffer's used size whether or not unpack
/// succeeded.
/// </summary>
public TdrError.ErrorType unpack(ref byte[] cut, int ibegin, ref int iused, UInt32 cutVer)
{
    if (cut == null || cut.GetLength(0) == 0 || ibegin > cut.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrReadBuf srcBuf = new TdrReadBuf(ref cut, ibegin);

    TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    iused = srcBuf.getUsedSize();

    return ret;
}

/// <summary>
/// Mirror of pack: reads the same fields in the same order with the same version clamp. Fields are
/// overwritten as they are read, so an error part way through leaves earlier fields updated and
/// later ones untouched.
/// </summary>
public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    if ((0 == cutVer) || (CURRVERSION < cutVer))
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    ret = srcBuf.readUInt32(ref dwQteTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readInt16(ref nQteSectionType);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

		// Reads the five values in index order, matching pack's loop.
		for (int i = 0; i < ((int)5); ++i)
	{
    ret = srcBuf.readUInt32(ref ListQteRes[i]);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

	}

    ret = srcBuf.readUInt32(ref dwFireSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwCoolSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwSafeSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwFireSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwCoolSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwSafeSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwFireSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwCoolSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwSafeSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt8(ref bHurtBossIfSucc);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwCheckinBossHP);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwCheckinBossHPTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

    // Reads the 4-byte length that pack patched in, which includes the terminator.
    UInt32 strLen_0009 = 0;
    ret = srcBuf.readUInt32(ref strLen_0009 );
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

    // The checks run in order. The length must fit in the unread bytes, must not exceed the
    // 256-byte field, and must be at least 1 so the terminator index below is valid.
    if(strLen_0009>srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    if(strLen_0009>szKillBossAnimName.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    if((((UInt32)1)>strLen_0009))
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    
    ret = srcBuf.readCString(ref szKillBossAnimName, (int)strLen_0009 );
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }
    // The last byte read, at strLen-1, must be the terminator pack wrote.
    if (szKillBossAnimName[(int)strLen_0009 - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    // Rejects embedded zeros. For prefix 3 with bytes 'a',0,0, cstrlen gives 1, so 2 is compared
    // with 3 and TDR_ERR_STR_LEN_CONFLICT is returned. For 'a','b',0, cstrlen gives 2, plus 1 is
    // 3, and the check passes.
    int realStrLen_0009 = TdrTypeUtil.cstrlen(szKillBossAnimName) + 1;
    if ((UInt64)strLen_0009 != (UInt64)realStrLen_0009)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    
    // Same length-prefixed validation for szBossEscapeAnimName.
    UInt32 strLen_0010 = 0;
    ret = srcBuf.readUInt32(ref strLen_0010 );
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

    if(strLen_0010>srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    if(strLen_0010>szBossEscapeAnimName.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    if((((UInt32)1)>strLen_0010))
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    
    ret = srcBuf.readCString(ref szBossEscapeAnimName, (int)strLen_0010 );
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }
    if (szBossEscapeAnimName[(int)strLen_0010 - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    int realStrLen_0010 = TdrTypeUtil.cstrlen(szBossEscapeAnimName) + 1;
    if ((UInt64)strLen_0010 != (UInt64)realStrLen_0010)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    
    ret = srcBuf.readUInt8(ref bIsHurtKO);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt8(ref bHeroHurtIfFail);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }


    ret = srcBuf.readUInt32(ref dwFailureTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

    // Same length-prefixed validation for szDeadAnimName.
    UInt32 strLen_0011 = 0;
    ret = srcBuf.readUInt32(ref strLen_0011 );
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }

    if(strLen_0011>srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    if(strLen_0011>szDeadAnimName.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    if((((UInt32)1)>strLen_0011))
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    
    ret = srcBuf.readCString(ref szDeadAnimName, (int)strLen_0011 );
    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
    {
        return ret;
    }
    if (szDeadAnimName[(int)strLen_0011 - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    int realStrLen_0011 = TdrTypeUtil.cstrlen(szDeadAnimName) + 1;
    if ((UInt64)strLen_0011 != (UInt64)realStrLen_0011)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    



    return ret;
}

/// <summary>
/// Wrapper for load with the same parameter checks as the unpack wrapper. iUsed is likewise set
/// from the read buffer whether or not load succeeded.
/// </summary>
public TdrError.ErrorType load(ref byte[] input, int iBegin, ref int iUsed, UInt32 cutVer)
{
    if (input == null || input.GetLength(0) == 0 || iBegin > input.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrReadBuf srcBuf = new TdrReadBuf(ref input, iBegin);
    TdrError.ErrorType ret = load(ref srcBuf, cutVer);
    iUsed = srcBuf.getUsedSize();

    return ret;
}

/// <summary>
/// Reads the fixed-width form of the record. Scalars and ListQteRes come in the same order as
/// unpack, but each name is read as a 256-byte block with no length prefix and without unpack's
/// terminator and length checks.
/// </summary>
public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
{
// Turns off the read buffer's endian handling before the first read, so every field below is read
// with that setting. Nothing here turns it back on, so a caller that reuses srcBuf keeps the
// setting.
srcBuf.disableEndian();
    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    if ((0 == cutVer) || (CURRVERSION < cutVer))
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    iRet = srcBuf.readUInt32(ref dwQteTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readInt16(ref nQteSectionType);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }

		for (int i = 0; i < ((int)5); ++i)
	{
    iRet = srcBuf.readUInt32(ref ListQteRes[i]);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }

	}

    iRet = srcBuf.readUInt32(ref dwFireSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwCoolSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwSafeSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwFireSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwCoolSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwSafeSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwFireSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwCoolSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwSafeSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt8(ref bHurtBossIfSucc);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwCheckinBossHP);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwCheckinBossHPTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }

    // The block size matches the 256-byte field capacity. Bytes produced by pack are not in this
    // layout, because pack writes a length prefix and only the used bytes of each name.
    int hostStrLen_0001 = 256;
    iRet = srcBuf.readCString(ref szKillBossAnimName , hostStrLen_0001);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }

    int hostStrLen_0002 = 256;
    iRet = srcBuf.readCString(ref szBossEscapeAnimName , hostStrLen_0002);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt8(ref bIsHurtKO);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt8(ref bHeroHurtIfFail);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = srcBuf.readUInt32(ref dwFailureTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }

    int hostStrLen_0003 = 256;
    iRet = srcBuf.readCString(ref szDeadAnimName , hostStrLen_0003);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }




    return iRet;
}
/// <summary>
/// Renders the record as text through a fresh TdrVisualBuf. outbuf receives whatever text was
/// produced, even when an error code is returned.
/// </summary>
public TdrError.ErrorType visualize(ref string outbuf, int indent, char splitchar)
{
    TdrVisualBuf strBuf = new TdrVisualBuf();
    TdrError.ErrorType iRet = visualize(ref strBuf, indent, splitchar);
    outbuf = strBuf.getVisualBuf();

    return iRet;
}

/// <summary>
/// Prints each field with its bracketed name through TdrBufUtil and stops at the first failure.
/// indent and splitchar are passed through unchanged to every call.
/// </summary>
public TdrError.ErrorType visualize(ref TdrVisualBuf fp, int indent, char splitchar)
{
    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwQteTeamID]", "{0:d}", dwQteTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[nQteSectionType]", "{0:d}", nQteSectionType);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    // The array prints as a header from printArray, then each value followed by a space, then one
    // splitchar. For example, five zeros give "0 0 0 0 0 " followed by the separator.
    iRet = TdrBufUtil.printArray(ref fp, indent, splitchar, "[ListQteRes]", 5);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }
        
    for (int i = 0; i < ((int)5); ++i)
    {
    iRet = fp.sprintf("{0:d} ",ListQteRes[i]);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }
    }
        
    iRet = fp.sprintf("{0}", splitchar);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwFireSuccTeamID]", "{0:d}", dwFireSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwCoolSuccTeamID]", "{0:d}", dwCoolSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwSafeSuccTeamID]", "{0:d}", dwSafeSuccTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwFireSuccAttackAddition]", "{0:d}", dwFireSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwCoolSuccAttackAddition]", "{0:d}", dwCoolSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwSafeSuccAttackAddition]", "{0:d}", dwSafeSuccAttackAddition);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwFireSuccScore]", "{0:d}", dwFireSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwCoolSuccScore]", "{0:d}", dwCoolSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwSafeSuccScore]", "{0:d}", dwSafeSuccScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[bHurtBossIfSucc]", "{0:d}", bHurtBossIfSucc);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwCheckinBossHP]", "{0:d}", dwCheckinBossHP);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwCheckinBossHPTeamID]", "{0:d}", dwCheckinBossHPTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    // Name buffers go to printString as raw bytes; the numeric fields go to printVariable with
    // decimal format.
    iRet = TdrBufUtil.printString(ref fp, indent, splitchar, "[szKillBossAnimName]", szKillBossAnimName);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printString(ref fp, indent, splitchar, "[szBossEscapeAnimName]", szBossEscapeAnimName);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[bIsHurtKO]", "{0:d}", bIsHurtKO);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[bHeroHurtIfFail]", "{0:d}", bHeroHurtIfFail);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printVariable(ref fp, indent, splitchar, "[dwFailureTeamID]", "{0:d}", dwFailureTeamID);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }


    iRet = TdrBufUtil.printString(ref fp, indent, splitchar, "[szDeadAnimName]", szDeadAnimName);
    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
    {
        return iRet;
    }
    


    return iRet;
}
/// <summary>
/// Checks the byte array and iBegin, wraps them in a read buffer and defers to the overload below.
/// puByteSize is never written by either overload.
/// </summary>
public TdrError.ErrorType getSizeInfo(Byte[] paSizeInfoBegin, int iBegin, ref UInt32 puByteSize)
{
    if (paSizeInfoBegin.GetLength(0) == 0 || iBegin > paSizeInfoBegin.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }
    TdrReadBuf sizeBuf = new TdrReadBuf(ref paSizeInfoBegin, iBegin);
    
    TdrError.ErrorType iRet = getSizeInfo(sizeBuf, ref puByteSize);
    
    return iRet;
}

/// <summary>
/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf, so no record size can be obtained
/// through this type.
/// </summary>
public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 iByteSize)
{
    return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;

}
    }
}
