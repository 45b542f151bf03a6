/*
 * Base for level actors, built on StateMachine: subclasses report an actor type and may react to
 * triggers, fill from a config, reset position or decode custom data. It also tracks lifetime:
 * IsSurvival adds elapsed time and compares it to destroyTime, and OnSurvialOver destroys the
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// 所有关卡里JRActor的基类
/// </summary>
public abstract class JRActor : StateMachine, ISurvialObject
{
	private float m_fDestroyTimeCount;
    public float destroyTime = 60f;	//消除时间
    private Transform m_trans;

    protected JRActor()
    {

    }

    public abstract EActorType GetActorType();

    public virtual void OnTrigger( ActorTrigger trigger )
    {

    }

    public virtual void Fill(ActorConfig actorConfig)
    {

    }

    public virtual void UnFill()
    {

    }

    public virtual bool IsSurvival(float deltaTime)
	{
		// A negative destroyTime means the actor never expires; e.g. with 60, survival ends once
		// accumulated time reaches 60 seconds.
		if (destroyTime < 0.0f)
		{
			return true;
		}

		m_fDestroyTimeCount += deltaTime;

		return m_fDestroyTimeCount < destroyTime;
	}

	public virtual void ResetSurvival()
	{
		m_fDestroyTimeCount = 0.0f;
	}

	public virtual void OnSurvialOver()
	{
		Object.Destroy( gameObject );
	}

    /// <summary>  
    /// 做此缓存 以提取  
    /// </summary>  
    public Transform CachedTransform
    {
        get
        {
            if (m_trans == null)
            {
                m_trans = this.transform;
            }
            return m_trans;
        }
    }

    public virtual void RestPosition()
    {

    }

    public virtual void DecodeCustomData(byte[] byteData)
    {

    }
}
