/*
 * Keeps a timeline of QTE and input records, each stamped with a game clock that Update advances
 * by Time.deltaTime only while the started flag is set. StartGameTime zeroes the clock and clears
 * the list, so a run begins empty. The three ...ToRecordList methods each wrap a value in its
 * record subclass and pass it through AddRecordItem for the stamp. Awake publishes the single
 * instance through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecBase
{
    public float time;
}

public class RecInput : RecBase
{
    public InputCtrl.InputType op;
}

public class RecQte : RecBase
{
    public SuitGameQteFunction qte;
}

public class RecQteResult : RecBase
{
    public EQTEResultType type;
}

public class GameProfiller : MonoBehaviour
{
    /// <summary>
    /// Created lazily by AddRecordItem, so it can be null until the first record; ClearRecordList
    /// allows for that.
    /// </summary>
    public List<RecBase> RecordList;
    private float m_gameTime = 0.0f;
    private bool m_startGameTime = false;

    private static GameProfiller s_instance = null;

    public static void OnResetRaceDistance(){
    }
    
    public static void OnAccumRaceDistance(){
    }

    public static void OnReplenishHeroFlyDuration(){
    }

    public static void OnDecHeroFlyDuration(){
    }

    public static void OnResetFlyDuration(){
    }

    public void ClearRecordList(){
        if(RecordList != null){
            RecordList.Clear();
        }
    }

    public void AddRecordItem(RecBase r){
        if(RecordList == null){
            RecordList = new List<RecBase>();
        }
        // Stamped with the clock at the moment of insertion, not with any time carried by the
        // event.
        r.time = this.CurGameTime;
        this.RecordList.Add(r);
    }

    public void QteToRecordList(SuitGameQteFunction e){
        RecQte raw = new RecQte();
        raw.qte = e;
        AddRecordItem(raw);
    }

    public void QteResultToRecordList(EQTEResultType e){
        RecQteResult raw = new RecQteResult();
        raw.type = e;
        AddRecordItem(raw);
    }

    public void inpuCtrlToRecordList(InputCtrl.InputType e){
        RecInput raw = new RecInput();
        raw.op = e;
        AddRecordItem(raw);
    }

    public float CurGameTime{
        get { return m_gameTime; }
    }

    public void StartGameTime()
    {
        m_startGameTime = true;
        m_gameTime = 0f;
        ClearRecordList();
    }

    public void PauseGameTime(bool bPause)
    {
        // Passing false sets the same flag StartGameTime sets, so it resumes counting without
        // zeroing the clock or clearing records.
        m_startGameTime = !bPause;
    }

    public void ResetGameTime()
    {
        m_gameTime = 0f;
    }

    public void AddGameTime(float fGameTime)
    {
        m_gameTime += fGameTime;
    }

    public static GameProfiller Instance
    {
        get { return s_instance; }
    }

    public void Awake()
    {
        // The last GameProfiller to wake becomes Instance; QteMgr reads it without a null check.
        s_instance = this;
    }

    // Update is called once per frame
    void Update ()
    {
        if (m_startGameTime)
        {
            AddGameTime(Time.deltaTime);
        }
    }
}
