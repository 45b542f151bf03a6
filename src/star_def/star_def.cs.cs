/*
 * Binary, load and readable encodings for a client message and a server message, built on the
 * tsf4g TDR library. CSMsgC and CSMsgS first handle a fixed Int16 header, then pass nCmd to their
 * nested union object as its selector. The body's layout therefore depends on the command value
 * read or written just before it. Each byte-array or string overload wraps its data in a
 * TdrWriteBuf, TdrReadBuf or TdrVisualBuf and delegates to the overload on that buffer object. The
 * pack, unpack and load buffer overloads normalise the version, and every overload stops at the
 * first TdrError code other than TDR_NO_ERROR.
 */
using System;
using tsf4g_tdr_csharp;
namespace star_def{
  /// <summary>
  /// Union for server message bodies, where the selector passed to each method picks the case. Only
  /// selector 21 (GS2C_SVR_TIME) has a field, iSvrTime, stored as a 32-bit integer. With any other
  /// selector, once the buffer checks pass, nothing is written, read or printed and TDR_NO_ERROR is
  /// returned.
  /// </summary>
  public class CSDataS
  {
    //构造函数
    public CSDataS ()
    {
      iSvrTime = 0;
    }

    //成员变量
    
    public int iSvrTime;
    //元信息
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// BASEVERSION and CURRVERSION are both 1, so the version normalisation below maps every
    /// iVersion to 1. While the two stay equal, TDR_ERR_CUTVER_TOO_SMALL cannot be returned.
    /// </summary>
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Resets the selected case's field. For selectors other than 21 nothing changes, and
    /// TDR_NO_ERROR is returned.
    /// </summary>
    public TdrError.ErrorType construct(long iCutVer)     
    {
      TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      switch(iCutVer)
      {
        
        case 21://GS2C_SVR_TIME
          iSvrTime = 0;
          break;
            
      }
      return ret;
    }



    
    /*内存打包为紧凑二进制*/
    public TdrError.ErrorType pack(long iCutVer, ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      // Rejects a zero-length array and an iBuff larger than the array. iBuff is the byte limit
      // handed to the writer, so it may be smaller than the array.
      if((pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf hso = new TdrWriteBuf(ref pszBuff,iBuff);
      TdrError.ErrorType iRet = pack(iCutVer, ref hso, iVersion);
      if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
      {
        // pszBuff and puiUsed are updated only on success, so after a failed pack the caller's
        // used count keeps its old value. A successful pack with selector 21 sets puiUsed to 4,
        // the size of one Int32.
        pszBuff = hso.getBeginPtr();
        puiUsed = hso.getUsedSize();
      }
      return iRet;
    }
    
    
    /// <summary>
    /// Version normalisation example: iVersion 0 or 7 becomes CURRVERSION 1, and 1 stays 1.
    /// </summary>
    public TdrError.ErrorType pack(long iCutVer, ref TdrWriteBuf hsoBuff, uint iVersion)     
    {
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      // An unmatched selector falls through the switch, writes zero bytes and returns
      // TDR_NO_ERROR.
      switch(iCutVer)
      {
        
        case 21://GS2C_SVR_TIME
          // iSvrTime goes out as 4 bytes; a failed write returns its error code at once.
          iRet = hsoBuff.writeInt32(iSvrTime);
          
          if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
          {
              return iRet;
          }
          break;
            
      }
      return iRet;
    }
    
    /*紧凑二进制还原为内存对象*/
    public TdrError.ErrorType unpack(long iCutVer, ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = unpack(iCutVer, ref ihs, iVersion);
      // puiUsed is set even when unpack fails, reporting the reader's used size at the point it
      // stopped.
      puiUsed = ihs.getUsedSize();
      return iRet;
    }
    
    /// <summary>
    /// Reads the same layout that pack writes. For a selector other than 21 nothing is consumed,
    /// and iSvrTime keeps its previous value.
    /// </summary>
    public TdrError.ErrorType unpack(long iCutVer, ref TdrReadBuf ihsBuff, uint iVersion)     
    {
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      switch(iCutVer)
      {
        
        case 21://GS2C_SVR_TIME
          // readInt32 fills iSvrTime through ref; if the read fails, that error code is returned.
          iRet = ihsBuff.readInt32(ref iSvrTime);
          
          if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
          {
              return iRet;
          }
          break;
            
      }
      return iRet;
    }
    /*从字符串加载*/
    public TdrError.ErrorType load(long iCutVer, ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      // Same checks and flow as unpack; the only difference lies in the buffer-level load below.
      TdrError.ErrorType iRet = load(iCutVer, ref ihs, iVersion);
      puiUsed = ihs.getUsedSize();
      return iRet;
    }
    
    /// <summary>
    /// Byte-order handling is switched off on the reader before the version check. The reader stays
    /// in that mode even if an error follows, and for any later reads through it.
    /// </summary>
    public TdrError.ErrorType load(long iCutVer, ref TdrReadBuf ihsBuff, uint iVersion)     
    {
      //关闭字符串的网络字节序操作
      ihsBuff.disableEndian();
      
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      switch(iCutVer)
      {
        
        case 21://GS2C_SVR_TIME
          iRet = ihsBuff.readInt32(ref iSvrTime);
          
          if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
          {
              return iRet;
          }
          break;
            
      }
      return iRet;
    }
    
    /*制作ASCII version的报文*/
    private TdrError.ErrorType visualize(long iCutVer, ref string pszBuff, int iIndent, char chSeparator)     
    {
      // Builds a fresh TdrVisualBuf and copies its text into pszBuff even when visualize returned
      // an error, so partial output is kept.
      TdrVisualBuf vvs = new TdrVisualBuf();
      TdrError.ErrorType iRet = visualize(iCutVer,ref vvs,iIndent,chSeparator);
      pszBuff = vvs.getVisualBuf();
      return iRet;
    }
    /// <summary>
    /// Unlike pack and unpack, this makes no version check. iLayout and chSeparator go straight to
    /// TdrBufUtil.printVariable, which labels the value [iSvrTime] and formats it with {0:d}.
    /// </summary>
    public TdrError.ErrorType visualize(long iCutVer, ref TdrVisualBuf vvsBuff, int iLayout, char chSeparator)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      
      switch(iCutVer)
      {
      
        case 21://GS2C_SVR_TIME
          iRet =  TdrBufUtil.printVariable(ref vvsBuff,  iLayout, chSeparator,
              "[iSvrTime]", "{0:d}",iSvrTime);
          
          if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
          {
              return iRet;
          }
          break;
            
      }
      return iRet;
    }
    
    
    
  }
  /// <summary>
  /// Client message: an Int16 nCmd followed by stCData, whose case is chosen by nCmd.
  /// </summary>
  public class CSMsgC : tsf4g_csharp_interface
  {
    //构造函数
    public CSMsgC ()
    {
      // Creating stCData here lets pack, unpack, load and visualize call into it without a null
      // check.
      stCData = new CSDataC();
    }

    //成员变量
    
    public Int16 nCmd;
    public CSDataC stCData;
    //元信息
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Leaves nCmd and stCData unchanged and always returns TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType construct()     
    {
      TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      
      
      return ret;
    }



    
    /*内存打包为紧凑二进制*/
    public TdrError.ErrorType pack(ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      // This overload also rejects a null array before reading its length.
      if((pszBuff == null) || (pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf hso = new TdrWriteBuf(ref pszBuff,iBuff);
      TdrError.ErrorType iRet = pack(ref hso, iVersion);
      if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
      {
        pszBuff = hso.getBeginPtr();
        puiUsed = hso.getUsedSize();
      }
      return iRet;
    }
    
    
    public TdrError.ErrorType pack(ref TdrWriteBuf hsoBuff, uint iVersion)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      
      // Wire order is nCmd as 2 bytes, then the union body. unpack and load read in the same
      // order, so both sides must change together.
      iRet = hsoBuff.writeInt16((Int16)nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerCData;
      // nCmd is widened to long to serve as the union selector. It must be set before pack is
      // called, because the body written depends on it.
      iCutVerCData = nCmd;
      iRet = stCData.pack(iCutVerCData, ref hsoBuff, iVersion);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    
    /*紧凑二进制还原为内存对象*/
    public TdrError.ErrorType unpack(ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff == null) || (pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = unpack(ref ihs, iVersion);
      puiUsed = ihs.getUsedSize();
      return iRet;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf ihsBuff, uint iVersion)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      
      // nCmd is read from the bytes first, so the received command, not the value held before the
      // call, decides how stCData is decoded.
      iRet = ihsBuff.readInt16(ref nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerCData;
      iCutVerCData = nCmd;
      iRet = stCData.unpack(iCutVerCData, ref ihsBuff, iVersion);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    /*从字符串加载*/
    public TdrError.ErrorType load(ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff == null) || (pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = load(ref ihs, iVersion);
      puiUsed = ihs.getUsedSize();
      return iRet;
    }
    
    /// <summary>
    /// Same layout as unpack, except that the reader's byte-order handling is turned off first,
    /// before the version check.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf ihsBuff, uint iVersion)     
    {
      //关闭字符串的网络字节序操作
      ihsBuff.disableEndian();
      
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      
      iRet = ihsBuff.readInt16(ref nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerCData;
      iCutVerCData = nCmd;
      iRet = stCData.load(iCutVerCData, ref ihsBuff, iVersion);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    
    /*制作ASCII version的报文*/
    public TdrError.ErrorType visualize(ref string pszBuff, int iIndent, char chSeparator)     
    {
      TdrVisualBuf vvs = new TdrVisualBuf();
      TdrError.ErrorType iRet = visualize(ref vvs,iIndent,chSeparator);
      pszBuff = vvs.getVisualBuf();
      return iRet;
    }
    /// <summary>
    /// Prints nCmd, then a line labelled [stCData], then the union's fields chosen by nCmd. An
    /// error from any step stops the rest.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf vvsBuff, int iLayout, char chSeparator)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      iRet =  TdrBufUtil.printVariable(ref vvsBuff,  iLayout, chSeparator,
        "[nCmd]", "{0:d}",nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      iRet =  TdrBufUtil.printVariable(ref vvsBuff,  iLayout, chSeparator,
        "[stCData]", true);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerCData;
      iCutVerCData = nCmd;
      // A negative iLayout is passed on unchanged, so the nested fields print at the same level.
      // Otherwise they go one level deeper; for example, iLayout 0 prints stCData's fields at 1.
      if (iLayout < 0)
      {
        /*这个地方作了去层化的处理*/
        iRet = stCData.visualize(iCutVerCData, ref vvsBuff, iLayout, chSeparator);
      }
      else
      {
        iRet = stCData.visualize(iCutVerCData, ref vvsBuff, iLayout+1, chSeparator);
      }
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    /// <summary>
    /// Checks the buffer, then delegates. With a valid buffer the result is always
    /// TDR_ERR_HAVE_NOT_SET_SIZEINFO, and iSizeInfoNums is left untouched.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] pszBuff, int iBuff, ref uint iSizeInfoNums)
    {
      if((pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = getSizeInfo(ihs, ref iSizeInfoNums);
     
      return iRet;
    }
    
    /// <summary>
    /// ihsbuff is never read here; the method returns the same error for any input.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf ihsbuff, ref uint iSizeInfoNums)
    {
      return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
    
    
    
  }
  /// <summary>
  /// Server message: Int16 nEno, then Int16 nCmd, then stSData selected by nCmd. With nCmd 21 the
  /// packed message is 8 bytes (2 + 2 + 4 for iSvrTime). With any other nCmd it is 4 bytes and
  /// carries no body.
  /// </summary>
  public class CSMsgS : tsf4g_csharp_interface
  {
    //构造函数
    public CSMsgS ()
    {
      stSData = new CSDataS();
    }

    //成员变量
    
    public Int16 nEno;
    public Int16 nCmd;
    public CSDataS stSData;
    //元信息
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public TdrError.ErrorType construct()     
    {
      TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      
      
      return ret;
    }



    
    /*内存打包为紧凑二进制*/
    public TdrError.ErrorType pack(ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff == null) || (pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf hso = new TdrWriteBuf(ref pszBuff,iBuff);
      TdrError.ErrorType iRet = pack(ref hso, iVersion);
      if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
      {
        pszBuff = hso.getBeginPtr();
        puiUsed = hso.getUsedSize();
      }
      return iRet;
    }
    
    
    public TdrError.ErrorType pack(ref TdrWriteBuf hsoBuff, uint iVersion)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      
      // nEno is written before nCmd, and unpack and load read them in this order. Swapping the
      // order on one side alone would misread both fields.
      iRet = hsoBuff.writeInt16(nEno);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      iRet = hsoBuff.writeInt16(nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerSData;
      iCutVerSData = nCmd;
      // stSData receives nCmd as its selector, and only 21 writes a body.
      iRet = stSData.pack(iCutVerSData, ref hsoBuff, iVersion);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    
    /*紧凑二进制还原为内存对象*/
    public TdrError.ErrorType unpack(ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff == null) || (pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = unpack(ref ihs, iVersion);
      puiUsed = ihs.getUsedSize();
      return iRet;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf ihsBuff, uint iVersion)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      
      iRet = ihsBuff.readInt16(ref nEno);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      iRet = ihsBuff.readInt16(ref nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerSData;
      iCutVerSData = nCmd;
      // If nCmd decodes to anything other than 21, stSData reads nothing and the message ends
      // after the 4 header bytes. stSData.iSvrTime then keeps whatever value it held before.
      iRet = stSData.unpack(iCutVerSData, ref ihsBuff, iVersion);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    /*从字符串加载*/
    public TdrError.ErrorType load(ref byte[] pszBuff, int iBuff, ref int puiUsed, uint iVersion)     
    {
      if((pszBuff == null) || (pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = load(ref ihs, iVersion);
      puiUsed = ihs.getUsedSize();
      return iRet;
    }
    
    /// <summary>
    /// Same as unpack, except that the reader's byte-order handling is turned off first.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf ihsBuff, uint iVersion)     
    {
      //关闭字符串的网络字节序操作
      ihsBuff.disableEndian();
      
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      //判断版本情况
      if (0 == iVersion || CURRVERSION < iVersion)
      {
        iVersion = CURRVERSION;
      }
      if(BASEVERSION > iVersion)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      
      iRet = ihsBuff.readInt16(ref nEno);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      iRet = ihsBuff.readInt16(ref nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerSData;
      iCutVerSData = nCmd;
      iRet = stSData.load(iCutVerSData, ref ihsBuff, iVersion);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    
    /*制作ASCII version的报文*/
    public TdrError.ErrorType visualize(ref string pszBuff, int iIndent, char chSeparator)     
    {
      TdrVisualBuf vvs = new TdrVisualBuf();
      TdrError.ErrorType iRet = visualize(ref vvs,iIndent,chSeparator);
      pszBuff = vvs.getVisualBuf();
      return iRet;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf vvsBuff, int iLayout, char chSeparator)     
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      // Fields are printed in wire order: nEno, nCmd, then a [stSData] label. The union's fields
      // follow at the next layout level, or at the same level when iLayout is negative.
      iRet =  TdrBufUtil.printVariable(ref vvsBuff,  iLayout, chSeparator,
        "[nEno]", "{0:d}",nEno);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      iRet =  TdrBufUtil.printVariable(ref vvsBuff,  iLayout, chSeparator,
        "[nCmd]", "{0:d}",nCmd);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      iRet =  TdrBufUtil.printVariable(ref vvsBuff,  iLayout, chSeparator,
        "[stSData]", true);
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      /*获取联合体切换标识成员*/
      long iCutVerSData;
      iCutVerSData = nCmd;
      if (iLayout < 0)
      {
        /*这个地方作了去层化的处理*/
        iRet = stSData.visualize(iCutVerSData, ref vvsBuff, iLayout, chSeparator);
      }
      else
      {
        iRet = stSData.visualize(iCutVerSData, ref vvsBuff, iLayout+1, chSeparator);
      }
      
      if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
          return iRet;
      }
      return iRet;
    }
    /// <summary>
    /// As with CSMsgC.getSizeInfo, a valid buffer always yields TDR_ERR_HAVE_NOT_SET_SIZEINFO.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] pszBuff, int iBuff, ref uint iSizeInfoNums)
    {
      if((pszBuff.GetLength(0) == 0) || (iBuff > pszBuff.GetLength(0)))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf ihs = new TdrReadBuf(ref pszBuff, iBuff);
      TdrError.ErrorType iRet = getSizeInfo(ihs, ref iSizeInfoNums);
     
      return iRet;
    }
    
    public TdrError.ErrorType getSizeInfo(TdrReadBuf ihsbuff, ref uint iSizeInfoNums)
    {
      return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
    
    
    
  }
  /*常量宏定义*/
  public class star_defMacros
  {
    /// <summary>
    /// GS2C_SVR_TIME must stay equal to the case label 21 in CSDataS, which writes the value as a
    /// literal rather than using this constant.
    /// </summary>
    public const int GS2C_SVR_TIME = 21;
    public const int C2GS_ASK_HERO_INFO = 1;
    public const int TICK_DELAY_DEF = 200;
    public const int TICK_DELAY_FAST = 10000;
    public const int ANGLE_ACCURACY = 5;
    public const int BUFF_COUNT = 10;
    public const int ITEM_BASE_VALUE = 5;
    public const int ITEM_BUF_MASK = 6;
    public const int RUN_STOP = 0;
    public const int RUN_START = 1;
    public const int RUN_RESET = 2;
    public const int SWITCH_OFF = 0;
    public const int SWITCH_ON = 1;
    public const int ANGLE_DOWN = 1;
    public const int ANGLE_MAX = 2;
    public const int ANGLE_TMP_MAX = 3;
    public const int ANGLE_COOLING = 4;
    public const int ANGLE_NEXT_X = 5;
    public const int ANGLE_END = 6;
    public const int BUFF_TYPE_FLAG = 1;
    public const int BUFF_TIMEOUT_FLAG = 2;
    public const int BUFF_COOLING_FLAG = 3;
    public const int BUFF_COOLTIME_FLAG = 4;
    public const int BUFF_AD_FLAG = 5;
    public const int BUFF_BUY_FLAG = 6;
    public const int BUFF_SCALE_FLAG = 7;
    public const int BUFF_USETIME_FLAG = 8;
    public const int CHARACTER_1 = 1;
    public const int CHARACTER_2 = 2;
    public const int CHARACTER_3 = 3;
    public const int CHARACTER_4 = 4;
    public const int CHARACTER_5 = 5;
  }
  /*库函数接口声明*/
  public class MetaLib
  {
    /// <summary>
    /// These methods return fixed metadata. getVersion's 1 matches the CURRVERSION of the message
    /// classes, and getMd5Sum returns a constant hex string.
    /// </summary>
    public static int getVersion()
    {
      return 1;
    }
    public static string getName()
    {
      return "star_def";
    }
    public static string getMd5Sum()
    {
      return "ff4960cc0a56b752e533409a76a7df6a";
    }
    public static string getTdrVersion()
    {
      return "2.5.5, build at 20120723";
    }
  }

}
