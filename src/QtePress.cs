/*
 * Runs a press-and-hold QTE in two phases. In the press phase the hand circle shrinks over
 * responseTime minus pressDuraTime. A timeout there calls SendreEvent with no time left. A press
 * is graded by PressDownResult against the down windows and starts the hold phase. The hold phase
 * slides rect across 260 units over pressDuraTime, and a release or timeout calls SendreEvent.
 * SendreEvent grades the hold length against the up windows and reports the lower of the two
 * grades by integer value through QteMgr.SendResult.
 */
using UnityEngine;

class QtePress : BaseUI
{
    public Transform rect;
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

    public UISprite pressPerfectStart;
    public UISprite pressSafeStart;
    public UISprite pressFireStart;
    public UISprite pressCoolStart;
    public UISprite pressFireEnd;
    public UISprite pressSafeEnd;

    private Vector3 m_rectPos;
    private float m_rectAddVec;
    private bool m_rectStart;
    private float m_duration;
 	private EQTEResultType m_PressResult;
    private SuitGameQteFunction m_qte;
    private DAction<SuitGameQteFunction, EQTEResultType> m_callback;

    void Awake()
    {
        // The rect starts at x = -130 and moves right by 260 over the hold, ending near x = 130.
        m_rectPos = new Vector3(-130, 10f, 0);
        m_circleDefaultSize = 1;
        m_circleScale = new Vector3(m_circleDefaultSize, m_circleDefaultSize, 1);
    }

    public void StartQte(SuitGameQteFunction qte, DAction<SuitGameQteFunction, EQTEResultType> endCallback)
	{
        m_qte = qte;
        m_callback = endCallback;
        Reset();

        // Units per second, with pressDuraTime in milliseconds. Example: a 1000 ms hold gives 260
        // units per second.
        m_rectAddVec = 260 / (qte.pressDuraTime / 1000f);
        // Each marker's fill is the start of its up window as a fraction of the hold. Example:
        // fastUpFailTime 200 of a 1000 ms hold gives 0.2.
        pressPerfectStart.fillAmount = (float)m_qte.fastUpFailTime / (float)qte.pressDuraTime;
        pressSafeStart.fillAmount = (float)m_qte.fastUpTime / (float)qte.pressDuraTime;
        pressFireStart.fillAmount = (float)m_qte.normalUpTime / (float)qte.pressDuraTime;
        pressCoolStart.fillAmount = (float)m_qte.perfectUpTime / (float)qte.pressDuraTime;
        pressFireEnd.fillAmount = (float)m_qte.slowUpTime / (float)qte.pressDuraTime;
        pressSafeEnd.fillAmount = 1;

        // Press-phase length in seconds. Example: responseTime 3000 and pressDuraTime 1000 give 2
        // s, so the circle loses 0.5 of its scale per second.
        m_duration = (qte.responseTime - qte.pressDuraTime) / 1000f;

        m_addVec = m_circleDefaultSize / m_duration;
        float pressPhaseTime = qte.responseTime - qte.pressDuraTime;
        float qte_0 = 1.0f;
        // Rings are scaled against the press phase only, since the down windows are measured from
        // its start.
        float qte_1 = 1.0f - m_qte.fastDownFailTime / pressPhaseTime;
        float qte_2 = 1.0f - m_qte.fastDownTime / pressPhaseTime;
        float qte_3 = 1.0f - m_qte.normalDownTime / pressPhaseTime;
        float qte_4 = 1.0f - m_qte.perfectDownTime / pressPhaseTime;
        float qte_5 = 1.0f - m_qte.slowDownTime / pressPhaseTime;

        qte0.localScale = new Vector3(qte_0, qte_0, 1);
        qte1.localScale = new Vector3(qte_1, qte_1, 1);
        qte2.localScale = new Vector3(qte_2, qte_2, 1);
        qte3.localScale = new Vector3(qte_3, qte_3, 1);
        qte4.localScale = new Vector3(qte_4, qte_4, 1);
        qte5.localScale = new Vector3(qte_5, qte_5, 1);
        m_start = true;
	}

    public void EndQte()
    {
        m_rectStart = false;
        WindowMgr.instance.Hide(this);
    }

    private void SendreEvent()
    {
        EQTEResultType result;
        // Milliseconds held: the hold length minus what is left. Example: a release with 0.4 s
        // left of a 1000 ms hold gives 600.
        float count = m_qte.pressDuraTime - m_duration * 1000;
        // No time left means the timer ran out, which is graded FAIL before any window is checked.
        if (m_duration <= 0)
        {
            result = EQTEResultType.FAIL;
        }
        else if (count < m_qte.fastUpFailTime)
        {
            result = EQTEResultType.FAIL;
        }
        else if (count < m_qte.fastUpTime)
        {
            result = EQTEResultType.SAFE;
        }
        else if (count < m_qte.normalUpTime)
        {
            result = EQTEResultType.FIRE;
        }
        else if (count < m_qte.perfectUpTime)
        {
            result = EQTEResultType.COOL;
        }
        else if (count < m_qte.slowUpTime)
        {
            result = EQTEResultType.FIRE;
        }
        else
        {
            // The safe-end stretch, from slowUpTime to the end of the hold.
            result = EQTEResultType.SAFE;
        }
        // Of the press grade and the release grade, the one with the lower integer value is
        // reported.
        QteMgr.SendResult(m_callback, m_qte, (EQTEResultType)Mathf.Min((int)m_PressResult, (int)result));
        EndQte();
    }

    private void PressDownResult()
    {
        // Milliseconds elapsed in the press phase. Example: responseTime 3000, pressDuraTime 1000
        // and 1.5 s left give 500.
        float count = m_qte.responseTime - m_qte.pressDuraTime - m_duration * 1000;
        if (count < m_qte.fastDownFailTime)
        {
            m_PressResult = EQTEResultType.FAIL;
        }
        else if (count < m_qte.fastDownTime)
        {
            m_PressResult = EQTEResultType.SAFE;
        }
        else if (count < m_qte.normalDownTime)
        {
            m_PressResult = EQTEResultType.FIRE;
        }
        else if (count < m_qte.perfectDownTime)
        {
            m_PressResult = EQTEResultType.COOL;
        }
        else if (count < m_qte.slowDownTime)
        {
            m_PressResult = EQTEResultType.FIRE;
        }
        else
        {
            m_PressResult = EQTEResultType.FAIL;
        }
    }

    void Reset()
    {
        m_rectPos.x = -130;
        rect.localPosition = m_rectPos;

        m_circleScale.x = m_circleDefaultSize;
        m_circleScale.y = m_circleDefaultSize;
        handCircle.localScale = m_circleScale;

    }
    

    void Update()
    {
        if (m_start)
        {
            m_circleScale.x -= m_addVec * Time.deltaTime;
            m_circleScale.y -= m_addVec * Time.deltaTime;
            handCircle.localScale = m_circleScale;
            m_duration -= Time.deltaTime;
            if (m_duration <= 0)
            {
                SendreEvent();
                // SendreEvent has already hidden the panel; clearing m_start stops further
                // press-phase updates.
                m_start = false;
            }
            else if (Input.GetMouseButtonDown(0))
            {
                PressDownResult();
                // The same timer serves the hold phase, so it is refilled with the hold length
                // here.
                m_duration = m_qte.pressDuraTime / 1000f;
                m_start = false;
                // The hold block below runs in this same Update, so the rect starts moving and the
                // timer counts down in the frame of the press.
                m_rectStart = true;
            }
        }

        if (m_rectStart)
        {
            m_rectPos.x += m_rectAddVec * Time.deltaTime;
            rect.localPosition = m_rectPos;

            m_duration -= Time.deltaTime;
            if (m_duration <= 0 || Input.GetMouseButtonUp(0))
            {
                SendreEvent();
            }
        }
    }

    public override string GetName()
    {
        return "PanelQtePress";
    }
}
