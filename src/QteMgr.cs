/*
 * Starts and stops the QTE panels by type. QTEStart records the QTE in GameProfiller, ends
 * whatever panel the stored type points to, shows the panel for the new qteType through WindowMgr,
 * and hands it the QTE and callback. It then stores the type. QTEOver ends and destroys that panel
 * and clears the stored type. Each panel reports through SendResult, which records the grade,
 * calls the caller's callback and shows PanelQteResult. Only one QTE panel is tracked at a time,
 * in the static s_eQteType.
 */
using UnityEngine;

public class QteMgr 
{
    /// <summary>
    /// Holds the qteType of the panel started last, which QTEOver reads to know which window to
    /// close; Reset sets it to 0.
    /// </summary>
    static int s_eQteType;

    public static void QTEStart(SuitGameQteFunction qte,DAction<SuitGameQteFunction,EQTEResultType> endCallback)
    {
        // GameProfiller.Instance must have woken already, since it is read without a null check.
        GameProfiller.Instance.QteToRecordList(qte);
        // Closing first means a QTE started while another runs replaces it instead of leaving two
        // panels up.
        QTEOver();
        // A qteType that matches no case shows no panel, yet its value is still stored below.
        switch((star_def.QTE_TYPE)qte.qteType)
        {
            case star_def.QTE_TYPE.QTE_SLIDE:
            {
                QteSlide slideQte = WindowMgr.instance.Show("PanelQteSlide") as QteSlide;
                // The as cast gives null when the shown window is not of the expected class, and
                // the Unity bool check then skips StartQte.
                if (slideQte)
                {
                    slideQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_CLICK:
            {
                QteClick clickQte = WindowMgr.instance.Show("PanelQteClick") as QteClick;
                if (clickQte)
                {
                    clickQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_PRESS:
            {
                QtePress pressQte = WindowMgr.instance.Show("PanelQtePress") as QtePress;
                if (pressQte)
                {
                    pressQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_CLICK:
            {
                QteMultiClick multiClickQte = WindowMgr.instance.Show("PanelQteMultiClick") as QteMultiClick;
                if (multiClickQte)
                {
                    multiClickQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_SLIDE:
            {
                QteMultiSlide multiSlideQte = WindowMgr.instance.Show("PanelQteMultiSlide") as QteMultiSlide;
                if (multiSlideQte)
                {
                    multiSlideQte.StartQte(qte, endCallback);
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_TRACE:
            {
                QteComplex complexQte = WindowMgr.instance.Show("PanelQteComplex") as QteComplex; 
                if (complexQte)
                {
                    complexQte.StartQte(qte, endCallback);
                }
                break;
            }
        }
        // Stored after the panel starts, so the QTEOver call at the top of this method saw the
        // previous type.
        s_eQteType = qte.qteType;
    }

    public static void QTEOver()
    {
        switch((star_def.QTE_TYPE)s_eQteType)
        {
            case star_def.QTE_TYPE.QTE_SLIDE:
            {
                // EndQte hides the panel and stops its timer before DestroyWindow removes it; a
                // window that is not found is skipped.
                QteSlide qte = WindowMgr.instance.GetWindow("PanelQteSlide") as QteSlide;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.instance.DestroyWindow("PanelQteSlide");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_CLICK:
            {
                QteClick qte = WindowMgr.instance.GetWindow("PanelQteClick") as QteClick;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.instance.DestroyWindow("PanelQteClick");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_PRESS:
            {
                QtePress qte = WindowMgr.instance.GetWindow("PanelQtePress") as QtePress;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.instance.DestroyWindow("PanelQtePress");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_CLICK:
            {
                QteMultiClick qte = WindowMgr.instance.GetWindow("PanelQteMultiClick") as QteMultiClick;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.instance.DestroyWindow("PanelQteMultiClick");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_MULTI_SLIDE:
            {
                QteMultiSlide qte = WindowMgr.instance.GetWindow("PanelQteMultiSlide") as QteMultiSlide;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.instance.DestroyWindow("PanelQteMultiSlide");
                }
                break;
            }
            case star_def.QTE_TYPE.QTE_TRACE:
            {
                QteComplex qte = WindowMgr.instance.GetWindow("PanelQteComplex") as QteComplex;
                if (qte)
                {
                    qte.EndQte();
                    WindowMgr.instance.DestroyWindow("PanelQteComplex");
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
    /// The result is recorded, then the caller is notified. The type stays set, so a QTE the
    /// callback starts closes this panel through QTEOver and gets a fresh one, which the panel's
    /// own EndQte after this call cannot stop.
    /// </summary>
    public static void SendResult(DAction<SuitGameQteFunction, EQTEResultType> callback, SuitGameQteFunction suit, EQTEResultType type)
    {
        GameProfiller.Instance.QteResultToRecordList(type);
        // Invoked directly, so callback must not be null. The grade is recorded before this call,
        // and the result panel is shown after it.
        callback(suit, type);
        QteResult result = WindowMgr.instance.Show("PanelQteResult") as QteResult;
        if (result)
        {
            result.ShowResult(type);
        }        
    }
}
