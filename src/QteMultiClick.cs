/*
 * Runs a tap-count QTE. A circle shrinks from full size to zero over responseTime while each
 * mouse-button press raises the count shown in num. When the time is up, SendreEvent grades the
 * count against the QTE's two thresholds, reports through QteMgr.SendResult and hides the panel.
 */
using UnityEngine;

class QteMultiClick : BaseUI
{
    public UILabel num;
    int m_count;
    public Transform circle;
    private float m_addScale;
    Vector3 m_scale = new Vector3(1f,1f,1f);
    private bool m_start;
    private float m_duration;
    private SuitGameQteFunction m_qte;
    private DAction<SuitGameQteFunction, EQTEResultType> m_callback;

    void Awake()
    {
        m_count = 0;
    }

    public void StartQte(SuitGameQteFunction qte, DAction<SuitGameQteFunction, EQTEResultType> endCallback)
    {
        m_qte = qte;
        m_callback = endCallback;
        Reset();

        m_duration = qte.responseTime / 1000f;
        // Scale lost per second, so the circle reaches zero as the time runs out. Example:
        // responseTime 2000 gives 2 s and 0.5 per second.
        m_addScale = 1 / m_duration;
        m_start = true;
    }

    public void EndQte()
    {
        m_start = false;
        // Clearing the count here and in Reset keeps a reused panel from carrying taps into the
        // next QTE.
        m_count = 0;
        WindowMgr.instance.Hide(this);
    }

    private void SendreEvent()
    {
        // clickNumPerSec and clickPerfectNumPerSec are tap-count thresholds: fewer than clickNumPerSec fails, fewer than
        // clickPerfectNumPerSec gives FIRE, and anything above gives COOL.
        if (m_count < m_qte.clickNumPerSec)
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FAIL);
        }
        else if (m_count < m_qte.clickPerfectNumPerSec)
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
        m_count = 0;
        m_scale.x = 1;
        m_scale.y = 1;
        circle.localScale = m_scale;
        num.text = "0";
    }

    void Update()
    {
        if (m_start)
        {
            m_scale.x -= m_addScale * Time.deltaTime;
            m_scale.y -= m_addScale * Time.deltaTime;
            circle.localScale = m_scale;
            m_duration -= Time.deltaTime;
            if (m_duration <= 0)
            {
                SendreEvent();
            }

            // GetMouseButtonDown is true only in the frame the button goes down, so a held button
            // counts once.
            if (Input.GetMouseButtonDown(0))
            {
                ++m_count;
                num.text = m_count.ToString();
            }
        }
    }

    public override string GetName()
    {
        return "PanelQteMultiClick";
    }
}
