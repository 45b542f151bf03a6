/*
 * Checks that the pool hands back an object put into it before calling its factory, and counts the
 * factory calls.
 */
using Xunit;

public class PoolTests
{
    [Fact]
    public void SimpleObjectPool_HandsBackWhatWasPutBeforeMakingNew()
    {
        int made = 0;
        var pool = new SimpleObjectPool<object>(() => { made++; return new object(); });
        var a = pool.GetObject();
        var b = new object();
        pool.PutObject(b);
        Assert.Same(b, pool.GetObject());
        Assert.NotSame(a, pool.GetObject());
        // One call made a, and one made the last object, since the pool was empty again once b was
        // taken back out.
        Assert.Equal(2, made);
    }
}
