using System;

namespace tsf4g_tdr_csharp
{
    /// <summary>
    /// A date held in 32 bits: the year in the low 16, then the month, then the day in the top
    /// byte.
    /// </summary>
    public class TdrDate
    {
        public short nYear;
        public byte bMon;
        public byte bDay;

        public TdrDate()
        {
        }

        public TdrDate(UInt32 date)
        {
            parse(date);
        }

        public TdrError.ErrorType parse(UInt32 date)
        {
            nYear = (short)(date & 0xFFFF);
            bMon = (byte)((date >> 16) & 0xFF);
            bDay = (byte)((date >> 24) & 0xFF);
            return isValid() ? TdrError.ErrorType.TDR_NO_ERROR : TdrError.ErrorType.TDR_ERR_INVALID_TDRDATE_VALUE;
        }

        public void toDate(out UInt32 date)
        {
            date = (UInt32)(ushort)nYear | ((UInt32)bMon << 16) | ((UInt32)bDay << 24);
        }

        public bool isValid()
        {
            return nYear >= 1 && nYear <= 9999 && bMon >= 1 && bMon <= 12
                && bDay >= 1 && bDay <= DateTime.DaysInMonth(nYear, bMon);
        }
    }
}
