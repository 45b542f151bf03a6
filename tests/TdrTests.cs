/*
 * Packs, unpacks and loads generated TDR records to pin down their byte layouts and error codes.
 * pack and unpack use big-endian order and send each string as a 4-byte length, counting its
 * terminator, followed by its bytes. load reads host order and takes each string as a fixed
 * 256-byte field. PackBoss builds the shared sample, a boss with ID 7, which the string tests then
 * corrupt byte by byte.
 */
using System.Text;
using star_def;
using tsf4g_tdr_csharp;
using Xunit;

// The TDR rules the tables and the network rest on, through the generated records themselves.
public class TdrTests
{
    /// <summary>
    /// Returns only the used bytes: the 4-byte ID at 0..3, the prefab's length at 4..7, then its
    /// text and terminator from 8 on.
    /// </summary>
    static byte[] PackBoss(string prefab)
    {
        ResGameBoss boss = new ResGameBoss();
        boss.dwBossID = 7;
        Encoding.ASCII.GetBytes(prefab).CopyTo(boss.szBossPrefab, 0);
        byte[] buf = new byte[600];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, boss.pack(ref buf, buf.Length, ref used, 0));
        return buf[..used];
    }

    [Fact]
    public void Pack_IsBigEndian_Load_IsHostOrder()
    {
        ResGlobalInfo info = new ResGlobalInfo { nId = 0x0102, iValue = 0x03040506 };
        byte[] buf = new byte[6];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, info.pack(ref buf, buf.Length, ref used, 0));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, buf);

        ResGlobalInfo unpacked = new ResGlobalInfo();
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, unpacked.unpack(ref buf, buf.Length, ref used, 0));
        Assert.Equal(0x03040506, unpacked.iValue);

        byte[] file = { 2, 1, 6, 5, 4, 3 };
        ResGlobalInfo loaded = new ResGlobalInfo();
        // The same values stored low byte first; used ends at 6, not 12, so load sets it to the
        // bytes read rather than adding to what unpack left.
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, loaded.load(ref file, file.Length, ref used, 0));
        Assert.Equal(0x0102, loaded.nId);
        Assert.Equal(0x03040506, loaded.iValue);
        Assert.Equal(6, used);
    }

    [Fact]
    public void PackedString_IsLengthPrefixedAndTerminated_LoadedString_IsFixed256Bytes()
    {
        byte[] packed = PackBoss("abc");
        Assert.Equal(new byte[] { 0, 0, 0, 4, (byte)'a', (byte)'b', (byte)'c', 0 }, packed[4..12]);
        ResGameBoss back = new ResGameBoss();
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, back.unpack(ref packed, packed.Length, ref used, 0));
        Assert.Equal("abc", Encoding.ASCII.GetString(back.szBossPrefab, 0, TdrTypeUtil.cstrlen(back.szBossPrefab)));
        Assert.Equal(packed.Length, used);

        // 276 bytes: the ID at 0, the 256-byte prefab field at 4..259 holding just "x", and
        // dwBeginQteTeamID read as 9 from the little-endian bytes at 260.
        byte[] file = new byte[276];
        file[0] = 7;
        file[4] = (byte)'x';
        file[260] = 9;
        ResGameBoss loaded = new ResGameBoss();
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, loaded.load(ref file, file.Length, ref used, 0));
        Assert.Equal(1, TdrTypeUtil.cstrlen(loaded.szBossPrefab));
        Assert.Equal(9u, loaded.dwBeginQteTeamID);
        Assert.Equal(276, used);
    }

    [Theory]
    [InlineData(0u, 'b', '\0', TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL)]
    [InlineData(257u, 'b', '\0', TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG)]
    [InlineData(4u, 'b', 'd', TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT)]    // last counted byte not 0
    [InlineData(4u, '\0', '\0', TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT)] // a 0 inside the text
    [InlineData(400u, 'b', '\0', TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ)] // more than is left
    [InlineData(0x80000000u, 'b', '\0', TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ)] // top bit set
    public void Unpack_ChecksTheStringLength(uint length, char second, char last, TdrError.ErrorType expected)
    {
        byte[] packed = PackBoss("abc");
        // The 300 spare bytes leave room for a 257-byte string, so that case reaches the size
        // check instead of failing as a short read.
        byte[] buf = new byte[packed.Length + 300];
        packed.CopyTo(buf, 0);
        // Overwrites the length big-endian; with "abc" the text is bytes 8..10 and the terminator
        // byte 11, so a length of 4 counts exactly through byte 11.
        buf[4] = (byte)(length >> 24); buf[5] = (byte)(length >> 16); buf[6] = (byte)(length >> 8); buf[7] = (byte)length;
        buf[9] = (byte)second;
        buf[11] = (byte)last;
        ResGameBoss boss = new ResGameBoss();
        int used = 0;
        Assert.Equal(expected, boss.unpack(ref buf, buf.Length, ref used, 0));
    }

    [Fact]
    public void ErrorCodeUnpack_RefusesALengthWithItsTopBitSet()
    {
        // A 4-byte field holding 1, then a string length of 0x80000000, then the two bytes "0" and
        // 0.
        byte[] buf = { 0, 0, 0, 1, 0x80, 0, 0, 0, (byte)'0', 0 };
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, new ResErrorCodeInfo().unpack(ref buf, buf.Length, ref used, 0));
    }

    [Fact]
    public void Construct_SetsTheDefaultNameOverALongerOne()
    {
        ResGameBossQte qte = new ResGameBossQte();
        Encoding.ASCII.GetBytes("boss_die").CopyTo(qte.szKillBossAnimName, 0);
        // construct writes the default "0" and its terminator, so the rest of "boss_die" after it
        // is cut off.
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, qte.construct());
        Assert.Equal("0", Encoding.ASCII.GetString(qte.szKillBossAnimName, 0, TdrTypeUtil.cstrlen(qte.szKillBossAnimName)));
    }

    [Fact]
    public void Pack_RefusesAStringThatFillsItsField()
    {
        ResGameBoss boss = new ResGameBoss();
        // Setting every byte leaves no room for a terminator.
        for (int i = 0; i < boss.szBossPrefab.Length; i++) boss.szBossPrefab[i] = (byte)'a';
        byte[] buf = new byte[600];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG, boss.pack(ref buf, buf.Length, ref used, 0));
    }

    [Fact]
    public void ShortBuffer_GivesShortBufForReadOrWrite()
    {
        byte[] packed = PackBoss("abc");
        ResGameBoss boss = new ResGameBoss();
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, boss.unpack(ref packed, packed.Length - 2, ref used, 0));
        // packed is far shorter than the 276 bytes load needs for a boss.
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, boss.load(ref packed, packed.Length, ref used, 0));

        byte[] small = new byte[10];
        // Ten bytes hold the ID and the length but not the three characters and terminator after
        // them.
        Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE, boss.pack(ref small, small.Length, ref used, 0));
    }

    [Fact]
    public void HeartbeatMessages_RoundTrip()
    {
        CSMsgC beat = new CSMsgC { nCmd = 21 };
        beat.stCData.chHeartBeat = 1;
        byte[] buf = new byte[16];
        int used = 0;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, beat.pack(ref buf, buf.Length, ref used, 0));
        // A 2-byte command of 21 followed by the 1-byte heartbeat flag.
        Assert.Equal(new byte[] { 0, 21, 1 }, buf[..used]);
        CSMsgC beatBack = new CSMsgC();
        // used is passed as the size, so only the 3 bytes just packed are read.
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, beatBack.unpack(ref buf, used, ref used, 0));
        Assert.Equal(21, beatBack.nCmd);
        Assert.Equal(1, beatBack.stCData.chHeartBeat);

        CSMsgS reply = new CSMsgS { nEno = 0, nCmd = 21 };
        reply.stSData.iSvrTime = 123456;
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, reply.pack(ref buf, buf.Length, ref used, 0));
        // used is set to 8 rather than added to the 3 left by the previous pack.
        Assert.Equal(8, used);
        CSMsgS replyBack = new CSMsgS();
        Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, replyBack.unpack(ref buf, used, ref used, 0));
        Assert.Equal(21, replyBack.nCmd);
        Assert.Equal(123456, replyBack.stSData.iSvrTime);
    }
}
