using System.Threading;

/// <summary>
/// A worker thread: Run starts Main on it, Main loops until SetTerminateFlag is called, and
/// WaitTermination waits for it to end.
/// </summary>
public class BasicThread
{
    protected Thread m_thread;
    private volatile bool m_terminateFlag = false;

    public BasicThread()
    {
        m_thread = new Thread(Main);
        m_thread.IsBackground = true;
    }

    public void Run()
    {
        m_thread.Start();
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
        if (m_thread.IsAlive)
        {
            m_thread.Join();
        }
    }

    protected virtual void Main()
    {
    }
}
