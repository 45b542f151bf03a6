/*
 * Base for zombie obstacles that play a random animation and either die or hurt the hero on
 * contact. Start picks one of walk01, walk02 or stand for the Animation component. A matching
 * trigger always shakes the camera; if the hero is sliding, by animation or by state, the zombie
 * dies with a blood effect and goes back to BlockCtrl, otherwise the hero takes crashFences
 * damage.
 */
using UnityEngine;
using System.Collections.Generic;
public abstract class Zombie : AObstacle
{
    public ActorTrigger m_TriggerType;  // 触发器类型
    public Animation OBJCOMPIN;

    protected Zombie()
    {

    }

    public void Awake()
    {
        if (null == OBJCOMPIN)
        {
            Log.LogWarning("ABlock::Awake->objComPIn is null! Block name=" + base.name);
        }
    }

    /// <summary>
    /// 从指定的列表里随机播放动画。
    /// </summary>

    public void Start()
    {
        List<string> animNames = new List<string>();
        animNames.Add("walk01");
        animNames.Add("walk02");
        animNames.Add("stand");
        OBJCOMPIN.Play(RandomUtil.Instance.GetListItemRandom(animNames));
    }

    public override EObstacleType GetObstacleType()
    {
        return EObstacleType.zombie;
    }

    

    public override void OnTrigger(ActorTrigger trigger)
    {
        if (m_TriggerType == trigger)
        {
            ThinksquirrelSoftware.Utilities.CameraShake.instance.DoShake(1, Vector3.one, Vector3.zero, 0.01f, 5, 0.5f, 1f, false);
            Hero hero = GameCtrl.Instance.hero;
            if (null == hero)
            {
                return;
            }
            Debug.Log(hero.GetCurState().GetStateID());
            // Either check suffices, so a slide counts even when only the animation state or only
            // the state machine shows it.
            if (hero.anictrl.aniState == HeroAnimationCtrl.AnimationState.slide || hero.GetCurState().GetStateID() == (int)Hero.HeroStateID.slide)
            {
                Die();
            }
            else
            {

                TakeDamage(EReduceHPReason.crashFences);
            }
        }
    }

    public void Die()
    {
        ParticleSystemCtrl effect = ActorUtil.CreateBloodEffect();
        effect.gameObject.SetActive(true);
        effect.transform.position = this.transform.position;
        BlockCtrl.instance.PutJRActor(this);
    }

} // class Zombie
