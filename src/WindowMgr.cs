/*
 * Holds every known window in a name-keyed cache. The two panels set in the inspector are
 * registered in Start, which then shows the loading panel. Show loads any other name from the
 * "UI/<name>" resource on first use. It parents the window under this object with a z offset from
 * WindowDef, caches it inactive, and then runs Refresh, activation and OnShow in that order. Hide
 * deactivates before OnHide, and DestroyWindow hides, drops the cache entry and destroys the
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

	
public class WindowMgr : MonoBehaviour
{
    #region const/var
    private static WindowMgr me = null;

    /// <summary>
    /// Created in Awake, so Start and Show may rely on it.
    /// </summary>
    private Dictionary<string, BaseUI> mListExistWindow = null;

    private UIRoot mRoot = null;

    public PanelGameMenuCtrl pgm;
    public PanelShangDianMenuCtrl psd;

    #endregion const/var

    #region structure_and_property
    private Transform _themTransform = null;
    /// <summary>
    /// Caches the component's transform on first access.
    /// </summary>
    public Transform themTransform
    {
        get
        {
            if (_themTransform == null)
            {
                _themTransform = transform;
            }
            return _themTransform;
        }
    }
    #endregion structure_and_property

    public void Awake()
    {
        me = this;

        mListExistWindow = new Dictionary<string, BaseUI>();
        mRoot = GetComponent<UIRoot>();
        if (null == mRoot)
        {
            Log.LogError("WindowMgr::Awake->Get UIRoot Component fail!");
        }

        if (null == pgm)
        {
            Log.LogError("WindowMgr::Awake->Get pgm Component fail!");
        }
    }

    
    /// <summary>
    /// 调整UI的比例
    /// </summary>
    static void AdaptiveUI()
    {
        int standardWidth = 960;
        int standardHeight = 640;
        UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot>();
        if (uiRoot != null)
        {
            // Compares height/width to 640/960; a taller screen such as 1024x768 (0.75 against
            // about 0.667) gets manualHeight round(960/1024*768) = 720, otherwise 640.
            if (System.Convert.ToSingle(Screen.height) / Screen.width > System.Convert.ToSingle(standardHeight) / standardWidth)
            {
                uiRoot.manualHeight = Mathf.RoundToInt(System.Convert.ToSingle(standardWidth) / Screen.width * Screen.height);
            }
                
            else
            {
                uiRoot.manualHeight = standardHeight;
            }
        }
    }

    #region normal_method

    // Use this for initialization with time period
    void Start()
    {
        // Keys are case-sensitive and must match the names later passed to Show and GetWindow;
        // Dictionary.Add throws if a name is already present.
        mListExistWindow.Add("PanelGameMenu", pgm);
        mListExistWindow.Add("PanelshangdianMenu", psd);
        Show("PanelLoading");
    }

    static public bool isValid { get { return (null != me); } }

    static public WindowMgr instance { get { return me; } }

    public BaseUI Show(string name)
    {
        BaseUI target = null; 
        // A cached window is only re-shown, never reloaded.
        if (!mListExistWindow.TryGetValue(name, out target))
        {
            target = ComUtil.LoadInstanceComponent<BaseUI>("UI/" + name, true);
            if (null != target)
            {
                target.mTransform.parent = this.themTransform;
                target.mTransform.localPosition = new Vector3(0f, 0f, WindowDef.GetZPosition(name));
                target.mTransform.localRotation = Quaternion.identity;
                target.mTransform.localScale = Vector3.one;
                // Kept inactive until Refresh has run below.
                target.gameObject.SetActive(false);
                mListExistWindow.Add(name, target);
            }
            else
            {
                // A failed load is not cached, so the next Show for the name tries to load it
                // again.
                Log.LogError("BaseUI::Show->Load UI Fail. name=" + name);
            }
        }

        if (null == target)
        {
            return null;
        }
        target.Refresh();
        target.gameObject.SetActive(true);
        target.OnShow();
        return target;
    }
    
    public void Hide(string name)
    {
        Hide(GetWindow(name));
    }
    
    public void Hide(BaseUI target)
    {
        if (null != target)
        {
            target.gameObject.SetActive(false);
            target.OnHide();
        }
    }
    
    public BaseUI GetWindow(string name)
    {
        // Guards the dictionary lookup, which would throw on a null key.
        if (null == name || 0 == name.Length)
        {
            return null;
        }

        BaseUI target = null;
        mListExistWindow.TryGetValue(name, out target);

        return target;
    }

    public void RefreshWindow(string name)
    {
        BaseUI target = GetWindow(name);
        // Windows that are hidden are not refreshed; Show refreshes them when they appear.
        if (null != target && target.gameObject.activeSelf)
        {
            target.Refresh();
        }
    }

    public void DestroyWindow(string name)
    {
        BaseUI target = GetWindow(name);
        if (null != target)
        {
            Hide(target);
            // After this a later Show for the same name loads a fresh instance.
            mListExistWindow.Remove(name);
            UnityEngine.Object.Destroy(target.gameObject);
        }
    }
    #endregion normal_method
}
