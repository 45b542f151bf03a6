using System;

namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// A time of day held in 32 bits: the hour in the low 16, then the minute, then the second
    /// in the top byte.
    /// </summary>
    public class TdrTime
    {
        public short nHour;
        public byte bMin;
        public byte bSec;

        public TdrTime()
        {
        }

        public TdrTime(UInt32 time)
        {
            parse(time);
        }

        public TdrError.ErrorType parse(UInt32 time)
        {
            nHour = (short)(time & 0xFFFF);
            bMin = (byte)((time >> 16) & 0xFF);
            bSec = (byte)((time >> 24) & 0xFF);
            return isValid() ? TdrError.ErrorType.TDR_NO_ERROR : TdrError.ErrorType.TDR_ERR_INVALID_TDRTIME_VALUE;
        }

        public void toTime(out UInt32 time)
        {
            time = (UInt32)(ushort)nHour | ((UInt32)bMin << 16) | ((UInt32)bSec << 24);
        }

        public bool isValid()
        {
            return nHour >= 0 && nHour <= 23 && bMin <= 59 && bSec <= 59;
        }
    }
}
