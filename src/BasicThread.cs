using System.Threading;

/// <summary>
/// A worker thread: Run starts Main on it, Main loops until SetTerminateFlag is called, and
/// WaitTermination waits for it to end.
/// </summary>
public class BasicThread
{
    protected Thread samplethread;
    private volatile bool m_terminateFlag = false;

    public BasicThread()
    {
        samplethread = new Thread(Main);
        samplethread.IsBackground = true;
    }

    public void Run()
    {
        samplethread.Start();
    }

    public void SetTerminateFlag()
    {
        m_terminateFlag = true;
    }

    public bool IsTerminateFlagSet()
    {
        return m_terminateFlag;
    }

    /// <summary>
    /// Returns at once for a thread that was never started or has already ended.
    /// </summary>
    public void WaitTermination()
    {
        if (samplethread.IsAlive)
        {
            samplethread.Join();
        }
    }

    protected virtual void Main()
    {
    }
}
