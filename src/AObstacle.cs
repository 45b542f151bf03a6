/*
 * Shared base for obstacles: holds the HP loss a collision costs, builds child actors from a
 * config when filled, and applies damage. Fill creates one template GameObject under this actor
 * and parents each incubated actor, taken from BlockCtrl, to it. UnFill destroys that template so
 * a later Fill can rebuild it. TakeDamage always reduces HP; when the player is invincible it also
 * puts a smoke effect on the hero and hands this obstacle back to BlockCtrl.
 */
using UnityEngine;

public abstract class AObstacle : JRActor
{
    public int m_hpReduceVal;                   // 健康值减少值
    private GameObject m_cachedAssetTemplate;               // 加载在此上的资源的模版

    public abstract EObstacleType GetObstacleType();

    protected AObstacle()
    {

    }

    public override void Fill(ActorConfig actorConfig)
    {
        // A template already exists, so repeat fills do nothing until UnFill clears it.
        if (m_cachedAssetTemplate != null)
        {
            return;
        }

        if (actorConfig != null && actorConfig.incubators.Count > 0)
        {
            GameObject goTemplate = new GameObject();
            goTemplate.transform.parent = this.CachedTransform;
            goTemplate.name = ActorUtil.GetActorConfigName();

            JRActor goIncubated = null;
            ActorConfig.IncubatorConfig cfgIncubator = null;
            for (int i = 0, imax = actorConfig.incubators.Count; i < imax; ++i)
            {
                cfgIncubator = actorConfig.incubators[i];
                // Incubators without data are skipped; only the first data entry's typeId chooses
                // the prefab.
                if (cfgIncubator == null || cfgIncubator.datas == null || cfgIncubator.datas.Length <= 0)
                {
                    continue;
                }

                goIncubated = BlockCtrl.instance.GetJRActor(ActorUtil.GetPrefabName((EActorType)cfgIncubator.datas[0].typeId));
                goIncubated.CachedTransform.parent = goTemplate.transform;
                goIncubated.CachedTransform.localPosition = cfgIncubator.position;
                goIncubated.CachedTransform.localRotation = cfgIncubator.rotation;
                goIncubated.RestPosition();
            }

            m_cachedAssetTemplate = goTemplate;
        }
    }

    public override void UnFill()
    {
        if (m_cachedAssetTemplate != null)
        {
            Object.Destroy(m_cachedAssetTemplate.gameObject);
            m_cachedAssetTemplate = null;
        }
    }


    public void TakeDamage(EReduceHPReason reason)
    {

        GameInfoData.instance.ReduceHP((uint)m_hpReduceVal, reason);
        if (PlayerFlag.instance.isInvincible())
        {
            Debug.Log("effect");
            GameObject gsParticle = ComUtil.LoadInstance<GameObject>("Effects/smoke02");
            ComUtil.AddGameObjectTo(gsParticle.transform, GameCtrl.Instance.hero.transform);
            BlockCtrl.instance.PutJRActor(this);
        }
    }
}
