/*
 * Runs a trace QTE: shows one character taken from the QTE's traceShapeName, moves a hand circle
 * under the held pointer, and ends on the first recognized gesture or when responseTime runs out.
 * A gesture whose name has the same fifth character counts as COOL; any other gesture, or a
 * timeout, counts as FAIL. Both outcomes go through QteMgr.SendResult, and then EndQte hides the
 * panel.
 */
using UnityEngine;

class QteComplex : BaseUI
{
    public UILabel char_text;
    public GameObject handcircle;  
    public Camera uiCamera;
    private bool m_start;
    private float m_duration;
    private SuitGameQteFunction m_qte;
    private DAction<SuitGameQteFunction, EQTEResultType> m_callback;

    void Awake()
    {
        if (null == char_text)
        {
            Log.LogError("QteComplex::Awake->charText is null");
        }
    }

    void Start()
    {
        // Replaces any value set in the inspector with the camera of the object tagged "uiCamera";
        // the pointer mapping in Update depends on it.
        uiCamera = GameObject.FindGameObjectWithTag("uiCamera").GetComponent<Camera>();
    }

    public void StartQte(SuitGameQteFunction qte, DAction<SuitGameQteFunction, EQTEResultType> endCallback)
    {
        m_qte = qte;
        m_callback = endCallback;
        Reset();

        // responseTime is in milliseconds; for example 3000 gives 3 seconds.
        m_duration = qte.responseTime / 1000f;
        m_start = true;
        // The fifth character of traceShapeName is the gesture key, so traceShapeName needs at least five
        // characters.
        char_text.text = m_qte.traceShapeName.Substring(4, 1);
    }

    public void EndQte()
    {
        m_start = false;
        WindowMgr.instance.Hide(this);
    }

    private void SendreEvent(bool isSuccess)
    {
        if (isSuccess)
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.COOL);
        }
        else
        {
            QteMgr.SendResult(m_callback, m_qte, EQTEResultType.FAIL);
        }
        EndQte();
    }

    void Reset()
    {
    }

    void Update()
    {
        if (m_start)
        {
            m_duration -= Time.deltaTime;
            if (m_duration <= 0)
            {
                SendreEvent(false);
            }

            if (Input.GetMouseButton(0))
            {
                Vector3 mousePos = Input.mousePosition;
                mousePos = uiCamera.ScreenToWorldPoint(mousePos);
                // Depth is set after the conversion so the circle sits at a fixed z whatever depth
                // ScreenToWorldPoint produced.
                mousePos.z = 10;
                handcircle.transform.position = mousePos;
            }
        }
    }

    void OnCustomGesture(PointCloudGesture gesture)
    {
        // Gestures that arrive while no QTE runs are ignored apart from the log line below; after
        // a result, EndQte clears m_start, so a second gesture sends nothing.
        if (m_start)
        {
            if (m_qte.traceShapeName.Substring(4, 1) == gesture.MatchingGesture.name.Substring(4, 1))
            {
                SendreEvent(true);
            }
            else
            {
                SendreEvent(false);
            }
        }
        Debug.Log("Recognized custom gesture: " + gesture.MatchingGesture.name + ", match score: " + gesture.Score + ", match distance: " + gesture.Distance);
    }

	public override string GetName()
	{
		return "PanelQteComplex";
	}
}
