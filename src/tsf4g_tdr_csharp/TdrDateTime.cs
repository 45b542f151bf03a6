/*
 * Holds a date and a time packed into one 64-bit value, with the date in the low 32 bits and the
 * time in the high 32 bits. parse and toDateTime convert between that value and the two parts.
 */
using System;

namespace tsf4g_tdr_csharp
{
    public class TdrDateTime
    {
        public TdrDate m_date;
        
        public TdrTime m_time;

        public TdrDateTime()
        {
            m_date = new TdrDate();
            m_time = new TdrTime();
        }

        public TdrDateTime(UInt64 dateTime)
        {
            m_date = new TdrDate((UInt32)(dateTime & 0xFFFFFFFF));
            m_time = new TdrTime((UInt32)((dateTime >> 32) & 0xFFFFFFFF));
        }

        public TdrError.ErrorType parse(UInt64 dateTime)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            UInt32 udate = (UInt32)(dateTime & 0xFFFFFFFF);
            UInt32 utime = (UInt32)((dateTime >> 32) & 0xFFFFFFFF);

            ret = m_date.parse(udate);
            // The time is parsed only after the date succeeds; after a date error m_time is left
            // as it was.
            if (ret == TdrError.ErrorType.TDR_NO_ERROR) { 
                ret = m_time.parse(utime);
            }
            return ret;
        }

        public void toDateTime(out UInt64 dateTime)
        {
            UInt32 udate = 0;
            UInt32 utime = 0;
            m_date.toDate(out udate);
            m_time.toTime(out utime);
            // Reverses parse: udate fills the low half, and utime is shifted into the high half.
            dateTime = udate | ((UInt64)utime << 32);
        }

        public bool isValid(){
            return (m_date.isValid() && m_time.isValid());
        }


    }

}
