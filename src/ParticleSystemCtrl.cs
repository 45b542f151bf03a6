/*
 * Each time the object is enabled, it schedules EffectEnd after duration seconds, which
 * deactivates the object. Deactivating it by any route calls delegateEffectEnd.
 */
using UnityEngine;

public class ParticleSystemCtrl : MonoBehaviour
{
    public float duration ;
    public DAction<ParticleSystemCtrl> delegateEffectEnd;
    
    void OnEnable()
    {
        Invoke("EffectEnd", duration);
    }


    void OnDisable()
    {
        if (delegateEffectEnd!=null)
		{
			delegateEffectEnd(this);
		}
    }

    public bool IsPlaying()
    {
        return this.gameObject.activeSelf;
    }

    public void Play()
    {
        this.gameObject.SetActive(true);
        
    }

    void EffectEnd()
    {
        this.gameObject.SetActive(false);
    }
    
}
