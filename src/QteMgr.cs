using UnityEngine;

public class QteMgr 
{
    static int s_eQteType;

    /// <summary>
    /// Closes any QTE still open before showing the new panel, so only one QTE panel is active at a
    /// time.
    /// </summary>
    public static void QTEStart(SuitGameQteFunction qte,DAction<SuitGameQteFunction,EQTEResultType> endCallback)
    {
        GameProfiller.Instance.QteToRecordList(qte);
        QTEOver();
        // Types with no case show nothing, but they are still stored as the current type.
        switch((star_def.QTE_TYPE)qte.eqqType)
        {
            case star_def.QTE_TYPE.QTE_SLIDE:
            {
                QteSlide slideQte = WindowMgr.Instance.Show("PanelQteSlide") as QteSlide;
                if (slideQte)
                {
                    slideQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_CLICK:
            {
                QteClick clickQte = WindowMgr.Instance.Show("PanelQteClick") as QteClick;
                if (clickQte)
                {
                    clickQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_PRESS:
            {
                QtePress pressQte = WindowMgr.Instance.Show("PanelQtePress") as QtePress;
                if (pressQte)
                {
                    pressQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_CLICK:
            {
                QteMultiClick multiClickQte = WindowMgr.Instance.Show("PanelQteMultiClick") as QteMultiClick;
                if (multiClickQte)
                {
                    multiClickQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_SLIDE:
            {
                QteMultiSlide multiSlideQte = WindowMgr.Instance.Show("PanelQteMultiSlide") as QteMultiSlide;
                if (multiSlideQte)
                {
                    multiSlideQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_TRACE:
            {
                QteComplex complexQte = WindowMgr.Instance.Show("PanelQteComplex") as QteComplex; 
                if (complexQte)
                {
                    complexQte.StartQte(qte, endCallback);
                }
                break;
            }
        }
        // The type is stored only after the panel starts, so QTEOver can later find the panel to
        // close.
        s_eQteType = qte.eqqType;
    }

    /// <summary>
    /// Ends and destroys the panel of the last started type, then clears the type. With type 0
    /// nothing is closed, unless 0 is one of the QTE types.
    /// </summary>
    public static void QTEOver()
    {
        switch((star_def.QTE_TYPE)s_eQteType)
        {
            case star_def.QTE_TYPE.QTE_SLIDE:
            {
                QteSlide qte = WindowMgr.Instance.GetWindow("PanelQteSlide") as QteSlide;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.Instance.DestroyWindow("PanelQteSlide");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_CLICK:
            {
                QteClick qte = WindowMgr.Instance.GetWindow("PanelQteClick") as QteClick;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.Instance.DestroyWindow("PanelQteClick");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_PRESS:
            {
                QtePress qte = WindowMgr.Instance.GetWindow("PanelQtePress") as QtePress;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.Instance.DestroyWindow("PanelQtePress");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_CLICK:
            {
                QteMultiClick qte = WindowMgr.Instance.GetWindow("PanelQteMultiClick") as QteMultiClick;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.Instance.DestroyWindow("PanelQteMultiClick");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_SLIDE:
            {
                QteMultiSlide qte = WindowMgr.Instance.GetWindow("PanelQteMultiSlide") as QteMultiSlide;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.Instance.DestroyWindow("PanelQteMultiSlide");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_TRACE:
            {
                QteComplex qte = WindowMgr.Instance.GetWindow("PanelQteComplex") as QteComplex;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.Instance.DestroyWindow("PanelQteComplex");
                }
                break;
            }
        }
        Reset();
    }

    static void Reset()
    {
        s_eQteType = 0;
    }

    /// <summary>
    /// The result is recorded, then the caller is notified, then the type is cleared. This runs
    /// before the panel's own EndQte, so a later QTEOver will not destroy that panel, which is only
    /// hidden.
    /// </summary>
    public static void SendResult(DAction<SuitGameQteFunction, EQTEResultType> callback, SuitGameQteFunction suit, EQTEResultType type)
    {
        GameProfiller.Instance.QteResultToRecordList(type);
        callback(suit, type);
        Reset();
        // The result panel hides itself after two seconds.
        QteResult result = WindowMgr.Instance.Show("PanelQteResult") as QteResult;
        if (result)
        {
            result.ShowResult(type);
        }        
    }
}
