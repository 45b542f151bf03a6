/*
 * Moves one record of fixed fields between this object and byte buffers, in two wire layouts. pack
 * and unpack share one layout: every field is written at its own width in declaration order, and
 * each of the two 256-byte strings goes out as a 4-byte length prefix followed by its text and a
 * zero byte. load reads a second layout with no prefixes, where each string takes a full 256
 * bytes, and it first turns off the read buffer's endian handling. Each byte-array entry point
 * checks the array and size, wraps the array in a TdrReadBuf or TdrWriteBuf, and hands off to the
 * buffer-based overload that does the field-by-field work. Every step returns the first
 * non-success TdrError code it meets, so a failed read leaves earlier fields already overwritten.
 */
using System;
using tsf4g_tdr_csharp;

namespace star_def
{
    /// <summary>
    /// The fields are public and are read or written directly by pack, unpack, load and visualize.
    /// The two byte arrays are the only reference fields, and the constructor allocates both at 256
    /// bytes.
    /// </summary>
    public class ResGameQteFunction : tsf4g_csharp_interface
    {
		/// <summary>
		/// An unsigned 32-bit value, written first in both layouts and printed in decimal by
		/// visualize.
		/// </summary>
		public uint dwQteID; //[0][dwQteID] 
		/// <summary>
		/// A single byte holding 0 to 255; visualize prints it as two hex digits, so 10 shows as
		/// 0x0a.
		/// </summary>
		public byte bQteType; //[0][bQteType] 
		/// <summary>
		/// Zero-terminated text in a 256-byte array: at most 255 text bytes plus the terminator,
		/// because pack rejects a length of 256. pack sends only the bytes before the first zero,
		/// while load fills all 256 bytes from the data.
		/// </summary>
		public byte[] szUIPrefabName; //[0][szUIPrefabName] 
		public uint dwTotalTime; //[0][dwTotalTime] 
		/// <summary>
		/// Uses the same 256-byte zero-terminated form as szUIPrefabName and is packed the same
		/// way, right after dwTotalTime.
		/// </summary>
		public byte[] szTraceShapeName; //[0][szTraceShapeName] 
		/// <summary>
		/// Stored and sent as one unsigned byte; nothing in this type limits it to particular
		/// values.
		/// </summary>
		public byte bSlideDirection; //[0][bSlideDirection] 
		/// <summary>
		/// dwSlideCoolTime, dwSlideFireTime and dwSlideSafeTime are unsigned 32-bit values and
		/// always travel together in this order, right after bSlideDirection.
		/// </summary>
		public uint dwSlideCoolTime; //[0][dwSlideCoolTime] 
		public uint dwSlideFireTime; //[0][dwSlideFireTime] 
		public uint dwSlideSafeTime; //[0][dwSlideSafeTime] 
		/// <summary>
		/// bSlideNumPerSec through bClickPerfectNumPerSec are single unsigned bytes, 0 to 255,
		/// written back to back in this order.
		/// </summary>
		public byte bSlideNumPerSec; //[0][bSlideNumPerSec] 
		public byte bSlidePerfectNumPerSec; //[0][bSlidePerfectNumPerSec] 
		public byte bClickNumPerSec; //[0][bClickNumPerSec] 
		public byte bClickPerfectNumPerSec; //[0][bClickPerfectNumPerSec] 
		/// <summary>
		/// The eleven short fields from here to nSlowUpTime are signed 16-bit, so each holds -32768
		/// to 32767. All of them are written, read and printed in this same order at the end of
		/// each layout.
		/// </summary>
		public short nFastDownFailTime; //[0][nFastDownFailTime] 
		public short nFastDownTime; //[0][nFastDownTime] 
		public short nNormalDownTime; //[0][nNormalDownTime] 
		public short nPerfectDownTime; //[0][nPerfectDownTime] 
		public short nSlowDownTime; //[0][nSlowDownTime] 
		public short nPressTotalTime; //[0][nPressTotalTime] 
		public short nFastUpFailTime; //[0][nFastUpFailTime] 
		public short nFastUpTime; //[0][nFastUpTime] 
		public short nNormalUpTime; //[0][nNormalUpTime] 
		public short nPerfectUpTime; //[0][nPerfectUpTime] 
		public short nSlowUpTime; //[0][nSlowUpTime] 

        /// <summary>
        /// A new array is all zeros, so both strings start empty, and every numeric field starts at
        /// 0 by C# default. construct is not called here, so szUIPrefabName stays empty rather than
        /// holding its default text until construct runs.
        /// </summary>
        public ResGameQteFunction()
        {
            this.szUIPrefabName = new byte[256];
            this.szTraceShapeName = new byte[256];
        }

			/// <summary>
			/// Both versions are 1. pack, unpack and load each raise a cutVer of 0, or lower one
			/// above CURRVERSION, to CURRVERSION, so with these values every call ends up at cutVer
			/// 1 and the BASEVERSION test passes.
			/// </summary>
			public static readonly uint BASEVERSION = 1;
			public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Resets the fields to their defaults and returns TDR_NO_ERROR unless the default text for
        /// szUIPrefabName does not fit. Only szUIPrefabName gets text here; szTraceShapeName is not
        /// written, so it keeps whatever bytes it held.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			this.dwQteID = 0;

			this.bQteType = 0;

			// The default is the one ASCII character '0', not an empty string. It encodes to one
			// byte, and 1 > 255 is false, so the length test below passes.
			string szUIPrefabName_tmp="0";
			Byte[] szUIPrefabName_bytes=System.Text.Encoding.ASCII.GetBytes(szUIPrefabName_tmp);
			// Keeps one byte free for the terminator, which is written after the default text, so
			// a longer name stored before leaves no tail behind it.
			if (szUIPrefabName_bytes.GetLength(0) > this.szUIPrefabName.GetLength(0)-1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// Copies the text bytes to the front of the array. Bytes past the terminator keep
			// their earlier values, which pack does not send because it stops at the first zero.
			for (int i = 0; i < szUIPrefabName_bytes.GetLength (0); i++) 
			{
				this.szUIPrefabName [i] = szUIPrefabName_bytes [i];
			}
			// With '0' this sets index 0 to 0x30 and index 1 to 0, so cstrlen later reports 1 and
			// pack sends two bytes for this string.
			this.szUIPrefabName [szUIPrefabName_bytes.GetLength (0)] = 0;

			this.dwTotalTime = 0;

			this.bSlideDirection = 0;

			this.dwSlideCoolTime = 0;

			this.dwSlideFireTime = 0;

			this.dwSlideSafeTime = 0;

			this.bSlideNumPerSec = 0;

			this.bSlidePerfectNumPerSec = 0;

			this.bClickNumPerSec = 0;

			this.bClickPerfectNumPerSec = 0;

			this.nFastDownFailTime = 0;

			this.nFastDownTime = 0;

			this.nNormalDownTime = 0;

			this.nPerfectDownTime = 0;

			this.nSlowDownTime = 0;

			this.nPressTotalTime = 0;

			this.nFastUpFailTime = 0;

			this.nFastUpTime = 0;

			this.nNormalUpTime = 0;

			this.nPerfectUpTime = 0;

			this.nSlowUpTime = 0;

            return ret;
        }


        /// <summary>
        /// Packs into a caller array, of which only the first size bytes may be used. The array
        /// must be non-null, non-empty and at least size long, or TDR_ERR_INVALID_BUFFER_PARAMETER
        /// comes back before anything is written.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buf, int size, ref int usedSize, uint cutVer)
        {
            if (null == buf || 0==buf.GetLength(0) || size > buf.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf localHostBuf = new TdrWriteBuf(ref buf, size);
            TdrError.ErrorType ret = pack(ref localHostBuf, cutVer);
            // buf and usedSize are updated only on success, so a caller should check the return
            // code before trusting usedSize.
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buf = localHostBuf.getBeginPtr();
                usedSize = localHostBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Strings use a backfilled length: a 4-byte slot is reserved first, the text and a zero
        /// are written, and the slot is then filled with the byte count that followed it. After
        /// construct on a new object the output is 59 bytes: 56 for the fixed fields and the two
        /// prefixes, 2 for "0" plus its terminator, and 1 for the empty trace shape's terminator.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf ir_buf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means the current version, and any cutVer above CURRVERSION is also
            // lowered to it, so a caller asking for 5 gets version 1.
            if (0 == cutVer || ResGameQteFunction.CURRVERSION < cutVer)
            {
                cutVer = ResGameQteFunction.CURRVERSION;
            }
			
 			if (ResGameQteFunction.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// Each write returns at its first error, so a failed pack leaves a partial record in
			// ir_buf, and the byte-array overload then reports no used size.
			ret = ir_buf.writeUInt32(this.dwQteID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt8(this.bQteType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// mempos is where the 4-byte length will go. It is kept so the slot can be filled once
			// the string's real size is known.
			int szUIPrefabName_mempos = ir_buf.getUsedSize();

			// Reserving keeps the slot in the output before its value is known; any error from
			// reserve ends the pack here.
			ret = ir_buf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// here set the data buffer size
			int szUIPrefabName_buffpos = ir_buf.getUsedSize();
            int szUIPrefabName_len = TdrTypeUtil.cstrlen(this.szUIPrefabName);
			// cstrlen counts the bytes before the first zero, so 256 means the array holds no zero
			// at all and no room is left for the terminator.
			if (szUIPrefabName_len >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = ir_buf.writeCString(this.szUIPrefabName, szUIPrefabName_len);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The terminator is written separately because writeCString is given only len bytes,
			// so the count stored in the prefix is len + 1; for "0" that is 2.
			ret = ir_buf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// Measured from buffpos, the first byte after the slot, so the 4 prefix bytes are not
			// counted.
			int szUIPrefabName_sizeinfo = ir_buf.getUsedSize() - szUIPrefabName_buffpos;
			// unpack reads dwTotalTime right after the string bytes, so this write goes to mempos
			// only and the following fields are appended after the text.
			ret = ir_buf.writeUInt32((uint)szUIPrefabName_sizeinfo, szUIPrefabName_mempos);
			if(TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt32(this.dwTotalTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// Follows the same reserve, write and backfill steps as szUIPrefabName; an all-zero
			// array sends a prefix of 1 and one zero byte.
			int szTraceShapeName_mempos = ir_buf.getUsedSize();

			ret = ir_buf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// here set the data buffer size
			int szTraceShapeName_buffpos = ir_buf.getUsedSize();
            int szTraceShapeName_len = TdrTypeUtil.cstrlen(this.szTraceShapeName);
			if (szTraceShapeName_len >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = ir_buf.writeCString(this.szTraceShapeName, szTraceShapeName_len);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = ir_buf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			int szTraceShapeName_sizeinfo = ir_buf.getUsedSize() - szTraceShapeName_buffpos;
			ret = ir_buf.writeUInt32((uint)szTraceShapeName_sizeinfo, szTraceShapeName_mempos);
			if(TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// From here on every field has a fixed width: 1 byte, three 4-byte values, four 1-byte
			// values, then eleven 2-byte values, 39 bytes in total.
			ret = ir_buf.writeUInt8(this.bSlideDirection);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt32(this.dwSlideCoolTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt32(this.dwSlideFireTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt32(this.dwSlideSafeTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt8(this.bSlideNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt8(this.bSlidePerfectNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt8(this.bClickNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeUInt8(this.bClickPerfectNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nFastDownFailTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nFastDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nNormalDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nPerfectDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nSlowDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nPressTotalTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nFastUpFailTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nFastUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nNormalUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nPerfectUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = ir_buf.writeInt16(this.nSlowUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

            // Reaching this line means every write succeeded, so ret is TDR_NO_ERROR.
            return ret;
        }

        /// <summary>
        /// Reads one record from the first size bytes of buf. usedSize is set whether or not
        /// reading succeeded, so after an error it shows how far the reader got before stopping.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buf, int size, ref int usedSize, uint cutVer)
        {
            if (null == buf || 0==buf.GetLength(0) || size > buf.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf localHostBuf = new TdrReadBuf(ref buf, size);

            TdrError.ErrorType ret = unpack(ref localHostBuf, cutVer);

            usedSize = localHostBuf.getUsedSize();

            return ret;
        }

        /// <summary>
        /// Reads the fields in the order pack writes them and checks each string's prefix. Every
        /// read goes straight into this object's fields, so on an error the fields before the
        /// failing one already hold new values and the rest keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf ir_buf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || ResGameQteFunction.CURRVERSION < cutVer)
            {
                cutVer = ResGameQteFunction.CURRVERSION;
            }
        	
 			if (ResGameQteFunction.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = ir_buf.readUInt32(ref this.dwQteID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt8(ref this.bQteType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			// The prefix counts the text plus its terminator, so a valid value lies from 1 to 256
			// and cannot exceed the bytes left in the buffer.
			UInt32 szUIPrefabName_sizeInfo = 0;

			ret = ir_buf.readUInt32(ref szUIPrefabName_sizeInfo);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Checks the declared size against the bytes still left before anything is read. A
			// size of 0 passes this test and the next one, so the 1 > sizeInfo check is the lower
			// bound.
			if (szUIPrefabName_sizeInfo > ir_buf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szUIPrefabName_sizeInfo > this.szUIPrefabName.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			else if (1 > szUIPrefabName_sizeInfo)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// Reads exactly sizeInfo bytes, so the read position lands where pack wrote
			// dwTotalTime.
			ret = ir_buf.readCString(ref this.szUIPrefabName, (int)szUIPrefabName_sizeInfo);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The last byte read must be the terminator. For example, a prefix of 2 with bytes
			// 0x30, 0 passes, while a prefix of 2 with 0x30, 0x31 fails here.
			if (0 != this.szUIPrefabName[szUIPrefabName_sizeInfo - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// Rejects a zero inside the text. A prefix of 4 with bytes 0x61, 0, 0x62, 0 passes the
			// test above, but cstrlen gives 1, and 1 + 1 is not 4, so STR_LEN_CONFLICT is
			// returned.
			if (szUIPrefabName_sizeInfo != TdrTypeUtil.cstrlen(this.szUIPrefabName) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}


			ret = ir_buf.readUInt32(ref this.dwTotalTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			// Goes through the same steps and limits as szUIPrefabName: the prefix must fit in the
			// bytes left, lie from 1 to 256, end on a zero and contain no earlier zero.
			UInt32 szTraceShapeName_sizeInfo = 0;

			ret = ir_buf.readUInt32(ref szTraceShapeName_sizeInfo);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (szTraceShapeName_sizeInfo > ir_buf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szTraceShapeName_sizeInfo > this.szTraceShapeName.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			else if (1 > szTraceShapeName_sizeInfo)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = ir_buf.readCString(ref this.szTraceShapeName, (int)szTraceShapeName_sizeInfo);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (0 != this.szTraceShapeName[szTraceShapeName_sizeInfo - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			if (szTraceShapeName_sizeInfo != TdrTypeUtil.cstrlen(this.szTraceShapeName) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}


			// The remaining fields are taken as read; any value of the right width is accepted
			// without a range check.
			ret = ir_buf.readUInt8(ref this.bSlideDirection);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt32(ref this.dwSlideCoolTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt32(ref this.dwSlideFireTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt32(ref this.dwSlideSafeTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt8(ref this.bSlideNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt8(ref this.bSlidePerfectNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt8(ref this.bClickNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readUInt8(ref this.bClickPerfectNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nFastDownFailTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nFastDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nNormalDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nPerfectDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nSlowDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nPressTotalTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nFastUpFailTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nFastUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nNormalUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nPerfectUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}


			ret = ir_buf.readInt16(ref this.nSlowUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

            return ret;
        }

        /// <summary>
        /// Makes the same argument checks as unpack, and usedSize is likewise set even when load
        /// fails.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buf, int size, ref int usedSize, uint cutVer)
        {
            if (null == buf || 0==buf.GetLength(0) || size > buf.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf localHostBuf = new TdrReadBuf(ref buf, size);
            TdrError.ErrorType ret = load(ref localHostBuf, cutVer);
            usedSize = localHostBuf.getUsedSize();

            return ret;
        }

        /// <summary>
        /// Reads the fixed-width layout, which has no length prefixes and gives each string a full
        /// 256 bytes, so a complete record is 560 bytes. Unlike unpack, it makes no terminator or
        /// length checks on the strings.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf ir_buf, uint cutVer)
        {
            // Endian handling is switched off before the first read. This method does not turn it
            // back on, and ir_buf is passed by ref, so the caller's buffer keeps the setting after
            // load returns.
            ir_buf.disableEndian();

            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || ResGameQteFunction.CURRVERSION < cutVer)
            {
                cutVer = ResGameQteFunction.CURRVERSION;
            }
        	
 			if (ResGameQteFunction.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			ret = ir_buf.readUInt32(ref this.dwQteID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt8(ref this.bQteType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			// The size passed is the array length, not a value from the data, so 256 bytes are
			// consumed even when the text is shorter.
			int szUIPrefabName_size = 256;

			ret = ir_buf.readCString(ref this.szUIPrefabName, szUIPrefabName_size);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt32(ref this.dwTotalTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			int szTraceShapeName_size = 256;

			// Consumes another 256 bytes, so bSlideDirection starts at offset 521 when the record
			// begins at offset 0.
			ret = ir_buf.readCString(ref this.szTraceShapeName, szTraceShapeName_size);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt8(ref this.bSlideDirection);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt32(ref this.dwSlideCoolTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt32(ref this.dwSlideFireTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt32(ref this.dwSlideSafeTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt8(ref this.bSlideNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt8(ref this.bSlidePerfectNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt8(ref this.bClickNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readUInt8(ref this.bClickPerfectNumPerSec);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nFastDownFailTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nFastDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nNormalDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nPerfectDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nSlowDownTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nPressTotalTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nFastUpFailTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nFastUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nNormalUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nPerfectUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				
			ret = ir_buf.readInt16(ref this.nSlowUpTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
				

            return ret;
        }
        
        
        
        /// <summary>
        /// Renders into a fresh TdrVisualBuf and copies its text to visualInfo. The copy happens
        /// even after an error, in which case visualInfo holds the lines printed before the failing
        /// field.
        /// </summary>
        public  TdrError.ErrorType visualize(ref String visualInfo, int indent, char sep)
        {
            TdrVisualBuf visualBuf = new TdrVisualBuf();

            TdrError.ErrorType ret = visualize(ref visualBuf, indent, sep);

            visualInfo = visualBuf.getVisualBuf();
            return ret;
        }

        /// <summary>
        /// Prints one labelled entry per field in pack order. The 4-byte and 2-byte fields use
        /// decimal, the one-byte fields use two hex digits, and the string arrays go through
        /// printString.
        /// </summary>
        public TdrError.ErrorType visualize(ref TdrVisualBuf visualBuf, int indent, char sep)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwQteID]", "{0:d}",
                    this.dwQteID);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            // The x2 format pads to two lowercase digits, so 7 prints as 0x07 and 255 as 0xff.
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bQteType]", "0x{0:x2}",
                    this.bQteType);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printString(ref visualBuf, indent, sep, "[szUIPrefabName]", this.szUIPrefabName);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwTotalTime]", "{0:d}",
                    this.dwTotalTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printString(ref visualBuf, indent, sep, "[szTraceShapeName]", this.szTraceShapeName);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bSlideDirection]", "0x{0:x2}",
                    this.bSlideDirection);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwSlideCoolTime]", "{0:d}",
                    this.dwSlideCoolTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwSlideFireTime]", "{0:d}",
                    this.dwSlideFireTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[dwSlideSafeTime]", "{0:d}",
                    this.dwSlideSafeTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bSlideNumPerSec]", "0x{0:x2}",
                    this.bSlideNumPerSec);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bSlidePerfectNumPerSec]", "0x{0:x2}",
                    this.bSlidePerfectNumPerSec);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bClickNumPerSec]", "0x{0:x2}",
                    this.bClickNumPerSec);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[bClickPerfectNumPerSec]", "0x{0:x2}",
                    this.bClickPerfectNumPerSec);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nFastDownFailTime]", "{0:d}",
                    this.nFastDownFailTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nFastDownTime]", "{0:d}",
                    this.nFastDownTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nNormalDownTime]", "{0:d}",
                    this.nNormalDownTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nPerfectDownTime]", "{0:d}",
                    this.nPerfectDownTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nSlowDownTime]", "{0:d}",
                    this.nSlowDownTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nPressTotalTime]", "{0:d}",
                    this.nPressTotalTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nFastUpFailTime]", "{0:d}",
                    this.nFastUpFailTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nFastUpTime]", "{0:d}",
                    this.nFastUpTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nNormalUpTime]", "{0:d}",
                    this.nNormalUpTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nPerfectUpTime]", "{0:d}",
                    this.nPerfectUpTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
            ret = TdrBufUtil.printVariable(ref visualBuf, indent, sep, "[nSlowUpTime]", "{0:d}",
                    this.nSlowUpTime);
			
			if( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

            return ret;
        }
		

        /// <summary>
        /// Wraps the first size bytes in a TdrReadBuf and passes on the reader overload's result
        /// unchanged.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buf, int size, ref uint sizeInfo)
        {
            if (0==buf.GetLength(0) || size > buf.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf hostBuf = new TdrReadBuf(ref buf, size);

            TdrError.ErrorType ret = getSizeInfo(hostBuf, ref sizeInfo);

            return ret;
        }

        /// <summary>
        /// Reads nothing from ir_buf. It returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call and
        /// leaves sizeInfo unchanged, so a caller cannot get a record length from this type this
        /// way.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf ir_buf, ref uint sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

    }
}
