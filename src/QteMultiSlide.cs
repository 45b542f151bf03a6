/*
 * Runs a back-and-forth QTE: while the button is held, each reversal of drag direction adds one to
 * the count shown in num. When responseTime runs out, SendreEvent grades the count against
 * slideNumPerSec and slidePerfectNumPerSec. Fewer than the first fails, fewer than the second
 * gives FIRE, and the rest give COOL.
 */
using UnityEngine;

class QteMultiSlide : BaseUI
{
    public UILabel num;
    private bool m_start;
    private float m_duration;
    private int m_count;
    private Vector2 m_lastPos;
    private Vector2 m_lastVec;
    private SuitGameQteFunction m_qte;
    private DAction<SuitGameQteFunction, EQTEResultType> m_callback;

    void Awake()
    {
        if (null == num)
        {
            Log.LogError("QteMultiSlide::Awake->numText is null");
        }
        m_count = 0;
    }

    public void StartQte(SuitGameQteFunction qte, DAction<SuitGameQteFunction, EQTEResultType> endCallback)
    {
        m_qte = qte;
        m_callback = endCallback;
        Reset(); 

        m_duration = qte.responseTime / 1000f;
        m_start = true;
    }

    public void EndQte()
    {
        m_start = false;
        m_count = 0;
        WindowMgr.instance.Hide(this);
    }

    private void SendreEvent()
    {
        if (m_count < m_qte.slideNumPerSec)
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FAIL);
        }
        else if (m_count < m_qte.slidePerfectNumPerSec)
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FIRE);
        }
        else
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.COOL);
        }
        EndQte();
    }

    void Reset()
    {
        m_lastPos = Vector2.zero;
        m_lastVec = Vector2.zero;
        num.text = "0";
    }

    void Update()
    {
        if (m_start)
        { 
            m_duration -= Time.deltaTime;

            if (Input.GetMouseButtonDown(0))
            {
                // Starting from the press point keeps the first drag vector of a stroke from
                // spanning the jump from where the previous stroke ended.
                m_lastPos = Input.mousePosition;
            }
            if (Input.GetMouseButton(0))
            {
                Vector2 currentPos = Input.mousePosition;
                Vector2 currentVec = new Vector2(currentPos.x - m_lastPos.x, currentPos.y - m_lastPos.y);
                // A negative dot product means the new movement points more than 90 degrees away
                // from the last nonzero one. Example: a move of (10, 0) followed by (-8, 0) gives
                // -80 and counts one. The first move after Reset has a zero last vector, so its
                // dot is 0 and it is not counted.
                if(Vector2.Dot(m_lastVec, currentVec) < 0 && currentVec!= Vector2.zero)
                {
                    m_count++;
                    num.text = m_count.ToString();
                }
                // Frames without movement keep the last vector and position, so a pause mid-stroke
                // does not hide a reversal.
                if (currentVec != Vector2.zero)
                {
                    m_lastVec = currentVec;
                    m_lastPos = currentPos;
                }
            }
            // Checked after the input, so movement in the timeout frame still counts.
            if (m_duration <= 0)
            {
                SendreEvent();
            }
        }
    }

    public override string GetName()
    {
        return "PanelQteMultiSlide";
    }
}
