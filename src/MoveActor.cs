/*
 * Obstacle that drives itself with its rigidbody once Move is called, and on a matching trigger
 * damages the hero like a barrier but without a camera shake.
 */
using UnityEngine;

public abstract class MoveActor : AObstacle
{
    public ActorTrigger m_TriggerType;					//触发器类型
    bool isMove = false;
    public float m_fSpeed = 5f;							//移动速度

    protected MoveActor()
    { }
    public override void RestPosition()
    {
        isMove = false;
        rigidbody.velocity = Vector3.zero;
        transform.position = CachedTransform.position;
    }
    public override EObstacleType GetObstacleType()
    {
        return EObstacleType.moveActor;
    }

    public override void OnTrigger(ActorTrigger trigger)
    {
        if (m_TriggerType == trigger)
        {
            TakeDamage(EReduceHPReason.crashBarrier);
        }
    }

    public void Start()
    {
        isMove = false;
    }

    public void Update()
    {
        if (isMove)
        {
            // Velocity is set again every frame, pointing backward along the actor's forward axis
            // and scaled by the time-scale factor for one second.
            rigidbody.velocity = transform.forward * (m_fSpeed) * (-1) * GameCtrl.Instance.FixByTimeScale(1f);
        }
    }
    public void Move()
    {
        isMove = true;

    }

    public void Stop()
    {
        rigidbody.velocity = Vector3.zero;
        isMove = false;
    }
}
