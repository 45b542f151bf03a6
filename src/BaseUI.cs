/*
 * Base for UI windows: each subclass returns its window name from GetName and may override the
 * empty OnShow, OnHide and Refresh hooks. mTransform caches transform on first read.
 */
using UnityEngine;

public abstract class BaseUI : MonoBehaviour {
	
    private Transform minetransfom;
    //抽象方法，这个窗口的名称供WindowMgr使用
    public abstract string GetName();
    public Transform mTransform
    {
        get
        {
            if (minetransfom == null)
            {
                minetransfom = this.transform;
            }
            return minetransfom;
        }
    }
    public virtual void OnShow()
    {

    }
    public virtual void OnHide()
    {

    }
    public virtual void Refresh()
    { }
    
}
