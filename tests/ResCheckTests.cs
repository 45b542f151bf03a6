/*
 * Feeds rif rows (a quoted name, a quoted MD5, a size and a core flag) to ResCheckProfile and
 * checks which rows it keeps and which inputs make it fail.
 */
using System.Text;
using Xunit;

public class ResCheckTests
{
    /// <summary>
    /// Encodes the rows as UTF-8, the byte form that FromBuffer and InnerRFileFromBuffer take.
    /// </summary>
    static byte[] Rif(string rows)
    {
        return Encoding.UTF8.GetBytes(rows);
    }

    [Fact]
    public void Rif_GivesVersionDateAndCoreAndOtherEntries()
    {
        ResCheckProfile profile = new ResCheckProfile();
        bool ok = profile.FromBuffer(Rif(
            "\"resource_version\" \"20150301\" 0 0\r\n" +
            "\"created_date\" \"2015-03-01\" 0 0\r\n" +
            "\"a.res\" \"0CC175B9C0F1B6A831C399E269772661\" 1 1\r\n" +
            "\"b.c.res\" \"92EB5FFEE6AE2FEC3AD71C777531578F\" 20 0\r\n"));

        Assert.True(ok);
        Assert.Equal("20150301", AppMgr.s_LatestResVer);
        Assert.Equal("2015-03-01", profile.created_date);
        ResCheckEntry core = Assert.Single(profile.m_coreRes).Value;
        // The ttl name swaps the res extension, so a.res gives a.ttl; the first number is kept as
        // res_size.
        Assert.Equal(("a.res", "a.ttl", "0CC175B9C0F1B6A831C399E269772661", 1), (core.res_name, core.ttl_name, core.rightMd5, core.res_size));
        // Only the last extension changes, so b.c.res gives b.c.ttl; its flag 0 keeps it out of
        // m_coreRes but not out of m_entries.
        Assert.Equal("b.c.ttl", profile.m_entries["b.c.res"].ttl_name);
        Assert.Same(core, profile.GetEntry("a.res"));
    }

    [Fact]
    public void Rif_WithANameOutsideTheResourceFolderOrABadSizeIsRejected()
    {
        ResCheckProfile profile = new ResCheckProfile();
        Assert.False(profile.FromBuffer(Rif("\"a.res\" \"0CC175B9C0F1B6A831C399E269772661\" 1 1\r\n\"../b.res\" \"0CC175B9C0F1B6A831C399E269772661\" 1 1\r\n")));
        // A rejected buffer leaves no core entry behind, not even the valid a.res row that came
        // before the bad one.
        Assert.Empty(profile.m_coreRes);
        Assert.False(profile.FromBuffer(Rif("\"a.res\" \"0CC175B9C0F1B6A831C399E269772661\" big 1\r\n")));
        // A row with only three fields fails the inner r-file parse.
        Assert.False(profile.InnerRFileFromBuffer(Rif("\"a.res\" \"0CC175B9C0F1B6A831C399E269772661\" 1\r\n")));
    }
}
