/*
 * Shows the grade of a finished QTE: ShowResult activates whichever of the four objects matches
 * the grade, from FAIL through COOL, and Update hides the panel two seconds later.
 */
using UnityEngine;

class QteResult : BaseUI
{
    public GameObject result0;
    public GameObject result1;
    public GameObject result2;
    public GameObject result3;
    private float m_continue;

    void Awake()
    {
        if (null == result0)
        {
            Log.LogError("QteResult::Awake->m_re0 is null");
        }
        if (null == result1)
        {
            Log.LogError("QteResult::Awake->m_re1 is null");
        }
        if (null == result2)
        {
            Log.LogError("QteResult::Awake->m_re2 is null");
        }
        if (null == result3)
        {
            Log.LogError("QteResult::Awake->m_re3 is null");
        }
    }
    public void ShowResult(EQTEResultType type)
    {
        Debug.Log("ShowResult::::::::::::" + type);
        // Seconds the panel stays up; a new result restarts the count.
        m_continue = 2;
        // All four are cleared first so only the new grade shows; a grade outside the four cases
        // leaves none visible.
        result0.SetActive(false);
        result1.SetActive(false);
        result2.SetActive(false);
        result3.SetActive(false);
        switch(type)
        {
            case EQTEResultType.FAIL:
            {
                result0.SetActive(true);
                break;
            }
            case EQTEResultType.SAFE:
            {
                result1.SetActive(true);
                break;
            }
            case EQTEResultType.FIRE:
            {
                result2.SetActive(true);
                break;
            }
            case EQTEResultType.COOL:
            {
                result3.SetActive(true);
                break;
            }        
        }
    }

    void Update()
    {
        // m_continue starts at 0, so if Update runs before any ShowResult, the panel hides at
        // once.
        m_continue -= Time.deltaTime;
        if(m_continue <= 0)
        {
            WindowMgr.instance.Hide(this);
        }
    }

    public override string GetName()
    {
        return "PanelQteResult";
    }
}
