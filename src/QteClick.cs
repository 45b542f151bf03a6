using UnityEngine;

class QteClick : BaseUI
{
    public Transform qte0;
    public Transform qte1;
    public Transform qte2;
    public Transform qte3;
    public Transform qte4;
    public Transform qte5;
    public Transform handCircle;
    private Vector3 m_circleScale;
    private float m_addVec; 
    private int m_circleDefaultSize;
    private bool m_start;
    private float m_duration;
    private SuitGameQteFunction m_qte;
    private DAction<SuitGameQteFunction, EQTEResultType> m_callback;

    void Awake()
    {
        m_circleDefaultSize =1;
        m_circleScale = new Vector3(m_circleDefaultSize,m_circleDefaultSize,1);
        handCircle.localScale = m_circleScale;
    }

    public void StartQte(SuitGameQteFunction qte, DAction<SuitGameQteFunction, EQTEResultType> endCallback)
	{
        m_qte = qte;
        m_callback = endCallback;
        Reset();

        m_duration =  qte.responseTime / 1000f;
        // The hand circle shrinks from scale 1 to 0 over the response time.
        m_addVec = m_circleDefaultSize / m_duration;
        m_start = true;

        // Each ring's scale is the fraction of response time left when its window opens, so the
        // shrinking hand circle meets that ring at the matching moment. Example: 2000 ms response
        // with fastDownFailTime at 500 gives 0.75.
        float qte_0 = 1.0f;
        float qte_1 = 1.0f - m_qte.fastDownFailTime / (float)m_qte.responseTime;
        float qte_2 = 1.0f - m_qte.fastDownTime / (float)m_qte.responseTime;
        float qte_3 = 1.0f - m_qte.normalDownTime / (float)m_qte.responseTime;
        float qte_4 = 1.0f - m_qte.perfectDownTime / (float)m_qte.responseTime;
        float qte_5 = 1.0f - m_qte.slowDownTime / (float)m_qte.responseTime;

        qte0.localScale = new Vector3(qte_0, qte_0, 1);
        qte1.localScale = new Vector3(qte_1, qte_1, 1);
        qte2.localScale = new Vector3(qte_2, qte_2, 1);
        qte3.localScale = new Vector3(qte_3, qte_3, 1);
        qte4.localScale = new Vector3(qte_4, qte_4, 1);
        qte5.localScale = new Vector3(qte_5, qte_5, 1);
	}

    public void EndQte()
    {
        m_start = false;
        WindowMgr.instance.Hide(this);
    }

    private void SendreEvent()
    {
        // A timeout always fails, even if a click came on the same frame.
        if (m_duration <= 0)
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FAIL);
        }
        else
        {
            // Elapsed milliseconds since the start. Windows must be ascending (fastDownFailTime <
            // fastDownTime < normalDownTime < perfectDownTime < slowDownTime) for this grading to hold.
            uint mTime = m_qte.responseTime - (uint)(m_duration * 1000);
            // Both too early and too late fail. As the press in QtePress, the grade rises through
            // SAFE and FIRE to COOL between normalDownTime and perfectDownTime, and is FIRE again until slowDownTime.
            if (mTime < m_qte.fastDownFailTime)
            {
                QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FAIL);
            }
            else if (mTime < m_qte.fastDownTime)
            {
                QteMgr.SendResult(m_callback, m_qte, EQTEResultType.SAFE);
            }
            else if (mTime < m_qte.normalDownTime)
            {
                QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FIRE);
            }
            else if (mTime < m_qte.perfectDownTime)
            {
                QteMgr.SendResult(m_callback, m_qte, EQTEResultType.COOL);
            }
            else if (mTime < m_qte.slowDownTime)
            {
                QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FIRE);
            }
            else
            {
                QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FAIL);
            }
        }
        EndQte();
    }

    void Reset()
    {
        m_circleScale.x = m_circleDefaultSize;
        m_circleScale.y = m_circleDefaultSize;
        handCircle.localScale = m_circleScale;
    }

	void Update () 
	{
        if (m_start)
        {
            m_circleScale.x -= m_addVec * Time.deltaTime;
            m_circleScale.y -= m_addVec * Time.deltaTime;
            handCircle.localScale = m_circleScale;
            m_duration -= Time.deltaTime;
            if (m_duration <= 0 || Input.GetMouseButtonDown(0))
            {
                SendreEvent();
            }
        }
	}

    public override string GetName()
    {
        return "PanelQteClick";
    }
}
