/*
 * Holds a config path plus IncubatorConfig entries, both as a flat list and as lists keyed by a
 * group byte. The nested IncubatorData turns one entry into a compact byte record and back. Encode
 * sizes its buffer with TotalDataBytesLen and then writes fields in the order Decode reads them,
 * so the three methods must change together. The pose block is written only when createType
 * differs from DefaultCreateType. The length-prefixed extra payload is written only when extraFlag
 * is 1, so a short record is four bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ActorConfig
{
    public static byte[] FileTag = new byte[] {0x61, 0x63, 0x31, 0x30};
    /// <summary>
    /// Marks the short form: a record whose createType equals this value carries no position or
    /// rotation bytes.
    /// </summary>
    public static short DefaultCreateType = 0;
    public string configPath;

    /// <summary>
    /// Layout in bytes: typeId (1), createType (2), seven doubles (56) only for a non-default
    /// createType, extraFlag (1), then a 4-byte length and that many bytes only when extraFlag is
    /// 1.
    /// </summary>
    public class IncubatorData
    {
        public byte typeId;
        public Vector3 position;
        public Quaternion rotation;
        public byte extraFlag;
        public byte[] extraData;
        /// <summary>
        /// Starts at DefaultCreateType, so a fresh record encodes without a pose until createType
        /// is changed.
        /// </summary>
        public short createType = DefaultCreateType;

        public bool HasExtraData
        {
            get { return extraFlag == 1; }
            set { extraFlag = value ? (byte)1 : (byte)0; }
        }

        public byte[] ExtraData
        {
            get { return extraData; }
            // A null or empty array clears the flag but leaves extraData as it was; Encode and
            // TotalDataBytesLen then leave out the payload because the flag is 0.
            set
            {
                if (value != null && value.Length > 0)
                {
                    HasExtraData = true;
                    extraData = value;
                }
                else
                {
                    HasExtraData = false;
                }
            }
        }

        /// <summary>
        /// Reads one record starting at off, in BitConverter's machine byte order, and reports
        /// nothing about bytes used; TotalDataBytesLen after decoding gives that count. In the
        /// short form, position and rotation keep their earlier values.
        /// </summary>
        public void Decode(Byte[] pdata, int off)
        {
            int pl = off;
            typeId = pdata[pl]; pl += 1;
            createType = BitConverter.ToInt16(pdata, pl); pl += 2;

            if (createType != DefaultCreateType)
            {
                double wpx = BitConverter.ToDouble(pdata, pl); pl += 8;
                double wpy = BitConverter.ToDouble(pdata, pl); pl += 8;
                double wpz = BitConverter.ToDouble(pdata, pl); pl += 8;
                // Doubles are narrowed to float here and Encode widens them again, so a float
                // value survives a round trip unchanged.
                position = new Vector3((float)wpx, (float)wpy, (float)wpz);
                double wdx = BitConverter.ToDouble(pdata, pl); pl += 8;
                double wdy = BitConverter.ToDouble(pdata, pl); pl += 8;
                double wdz = BitConverter.ToDouble(pdata, pl); pl += 8;
                double wdw = BitConverter.ToDouble(pdata, pl); pl += 8;
                rotation =
                    new Quaternion((float)wdx, (float)wdy, (float)wdz, (float)wdw);
            }

            extraFlag = pdata[pl]; pl += 1;
            // With flag 1 and a stored length of 0, ExtraData is not assigned, and extraData keeps
            // what it held before.
            if (extraFlag == 1)
            {
                int len = BitConverter.ToInt32(pdata, pl); pl += 4;
                if (len > 0)
                {
                    Byte[] b = new byte[len];
                    Array.Copy(pdata, pl, b, 0, len);
                    ExtraData = b;

                    pl += len;
                }
            }
        }

        /// <summary>
        /// The buffer is sized first, so every write below must match a term in TotalDataBytesLen
        /// or the offsets overrun or leave trailing zeros.
        /// </summary>
        public byte[] Encode()
        {
            Byte[] data = new byte[TotalDataBytesLen()];
            int off = 0;
            data[off] = typeId; off += 1;
            Byte[] b = BitConverter.GetBytes(createType);
            Array.Copy(b, 0, data, off, 2); off += 2;
            if (createType != DefaultCreateType)
            {
                b = BitConverter.GetBytes((double)position.x);
                Array.Copy(b, 0, data, off, 8); off += 8;
                b = BitConverter.GetBytes((double)position.y);
                Array.Copy(b, 0, data, off, 8); off += 8;
                b = BitConverter.GetBytes((double)position.z);
                Array.Copy(b, 0, data, off, 8); off += 8;
                b = BitConverter.GetBytes((double)rotation.x);
                Array.Copy(b, 0, data, off, 8); off += 8;
                b = BitConverter.GetBytes((double)rotation.y);
                Array.Copy(b, 0, data, off, 8); off += 8;
                b = BitConverter.GetBytes((double)rotation.z);
                Array.Copy(b, 0, data, off, 8); off += 8;
                b = BitConverter.GetBytes((double)rotation.w);
                Array.Copy(b, 0, data, off, 8); off += 8;
            }

            data[off] = extraFlag; off += 1;
            if (extraFlag == 1)
            {
                b = BitConverter.GetBytes(extraData.Length);
                Array.Copy(b, 0, data, off, 4); off += 4;
                if (extraData.Length > 0)
                {
                    Array.Copy(extraData, 0, data, off, extraData.Length);
                    off += extraData.Length;
                }
            }

            return data;
        }

        /// <summary>
        /// Example: createType 0 with no payload gives 3 + 1 = 4 bytes; createType 1 with a 10-byte
        /// payload gives 3 + 56 + 1 + 4 + 10 = 74.
        /// </summary>
        public int TotalDataBytesLen()
        {
            int ret = 3;
            if (createType != DefaultCreateType)
            {
                ret += 8 * 3 + 8 * 4;
            }

            ret++;
            if (HasExtraData && null != extraData)
            {
                ret += 4 + extraData.Length;
            }

            return ret;
        }
    }

    /// <summary>
    /// Entries in insertion order; incubatorsByGroup holds lists of the same type keyed by a group
    /// byte.
    /// </summary>
    public System.Collections.Generic.List<IncubatorConfig> incubators = new System.Collections.Generic.List<IncubatorConfig>();
    public System.Collections.Generic.Dictionary<byte, System.Collections.Generic.List<IncubatorConfig>> incubatorsByGroup = new System.Collections.Generic.Dictionary<byte, System.Collections.Generic.List<IncubatorConfig>>();
    /// <summary>
    /// One placed entry: its own pose and group plus the IncubatorData records it carries.
    /// </summary>
    public class IncubatorConfig { 
        public IncubatorData[] datas;
        public Vector3 position;
        public Quaternion rotation;
        public byte group;
        public IncubatorConfig(IncubatorData[] incubatorDatas, Vector3 pos, Quaternion rot, byte groupId)
        {
            datas = incubatorDatas;
            position = pos;
            rotation = rot;
            group = groupId;
        }
    }

    /// <summary>
    /// Only stores the path; nothing is read here, and both collections start empty.
    /// </summary>
    public ActorConfig(string path)
    {
        configPath = path;
    }
}
